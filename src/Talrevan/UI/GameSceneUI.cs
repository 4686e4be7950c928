/*
 * Forwards the help button to ActionStarter.Instance.HelpClick and sends a help analytics event
 * tagged with the weapon id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Talrevan.UI
{
	public class GameSceneUI : MonoBehaviour
	{
		public void HelpClick()
		{
			StateSystem.ActionStarter.Instance.HelpClick();

			UASendEvent.SendEvent("WeaponEventCommon", new Dictionary<string, object>(){{"help", UAWeaponID.Instance.id}});
		}
	}
}
