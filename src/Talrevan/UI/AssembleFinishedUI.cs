/*
 * Shows an assembly-finished panel that hides after five seconds or on a click, and calls
 * DemoClick.Handle first when Restart is set.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.UI
{
	public class AssembleFinishedUI : ClickableInject
	{
		public	bool	Restart = false;
		void OnEnable() {
			StartCoroutine(WaitAndHide());
		}

		IEnumerator WaitAndHide() {
			yield return new WaitForSeconds (5.0f);
			HideNow ();
		}

		public override void OnClick() {
			base.OnClick ();
			HideNow ();
		}

		void HideNow() {
			if(Restart) {
				DemoClick.Handle();
			}
			// Deactivating the object stops the pending coroutine, so a click followed by the
			// timer does not hide the panel twice.
			gameObject.SetActive(false);
		}
	}
}
