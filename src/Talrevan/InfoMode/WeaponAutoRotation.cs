/*
 * Toggles a continuous spin of the state machine's object around its own position, about this
 * object's up axis, at RotationSpeed degrees per second (25 by default). Turning it on sends a
 * "WeaponEventCommon" event with "autoRotation"; turning it off sends nothing.
 */
using Talrevan.Controllers;
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class WeaponAutoRotation : MonoBehaviour {
		private Transform toRotate;
		private CameraAnchorController Controller;
		public float RotationSpeed = 25.0f;
		private bool isRotating;

		void Start() {
			toRotate = InfoModeStateMachine.Instance.transform;
			Controller = CameraAnchorController.Instance;
		}

		public void OnClick() {
			isRotating = !isRotating;

			if (isRotating) {
				UASendEvent.SendEvent("WeaponEventCommon", new System.Collections.Generic.Dictionary<string, object> () {
					{ "autoRotation", UAWeaponID.Instance.id }
				});
			}
		}

		void Update() {
			if (isRotating) {
				Rotate();
			}
		}

		void Rotate() {
			toRotate.RotateAround (toRotate.transform.position, transform.up, RotationSpeed * Time.deltaTime);
		}

	}
}
