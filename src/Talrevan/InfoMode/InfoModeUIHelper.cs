/*
 * Target for UI buttons that forwards each call to the static InfoModeStateMachine.Instance. For
 * fire, reload, x-ray and switching to automatic it also sends a "WeaponEventCommon" event through
 * UASendEvent, keyed by the action and carrying UAWeaponID.Instance.id. Hold, release and
 * switching to single send nothing. Both singletons must exist before any button is used.
 */
using Talrevan.UI;
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class InfoModeUIHelper : MonoBehaviour
	{
		public void ShootClick()
	    {
	        InfoModeStateMachine.Instance.ShootClick();
			// The event is sent even when the machine ignored the click because it was busy,
			// locked or empty.
			UASendEvent.SendEvent ("WeaponEventCommon", new System.Collections.Generic.Dictionary<string, object> () {
				{ "fire", UAWeaponID.Instance.id }
			});
	    }

		public void ShootHold()
	    {
	        InfoModeStateMachine.Instance.ShootHold();
	    }

		public void ShootRelease()
	    {
	        InfoModeStateMachine.Instance.ShootRelease();
	    }

		public void Reload()
	    {
	        InfoModeStateMachine.Instance.Reload();
			UASendEvent.SendEvent ("WeaponEventCommon", new System.Collections.Generic.Dictionary<string, object> () {
				{ "reload", UAWeaponID.Instance.id }
			});

	    }

		public void ToggleXRays()
	    {
	        InfoModeStateMachine.Instance.ToggleXRays();
			UASendEvent.SendEvent ("WeaponEventCommon", new System.Collections.Generic.Dictionary<string, object> () {
				{ "x-ray", UAWeaponID.Instance.id }
			});
	    }

		public void SetSingleShot()
	    {
	        InfoModeStateMachine.Instance.SetSingleShot();
	    }

		public void SetMultyShot()
	    {
	        InfoModeStateMachine.Instance.SetMultyShot();
			UASendEvent.SendEvent ("WeaponEventCommon", new System.Collections.Generic.Dictionary<string, object> () {
				{ "autoFireMode", UAWeaponID.Instance.id }
			});
	    }
	}
}
