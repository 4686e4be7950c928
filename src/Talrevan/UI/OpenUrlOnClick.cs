/*
 * Opens Url through Application.OpenURL on click and sends a showInfo menu event with the current
 * weapon id.
 */
using System.Collections.Generic;
using UnityEngine;
using Talrevan.Achievements;
using UnityEngine.UI;

namespace Talrevan.UI
{
	public class OpenUrlOnClick : Clickable
	{
		public string Url;

		override public void OnClick()
		{
			base.OnClick();
			OpenUrl();
		}

		void OpenUrl()
		{
			Application.OpenURL(Url);
			UASendEvent.SendEvent("WeaponMenuEvent", new Dictionary<string, object>(){{"showInfo", UAWeaponID.Instance.id}});
		}
	}
}
