/*
 * Like XRaysHelper but it needs no caller and ignores tags. It subscribes to the static
 * OnXRayToggled, applies the outer x-ray materials when x-ray turns on, restores its captured
 * materials when it turns off, and unsubscribes on destroy.
 */
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class XRaysPrefabHelper : MonoBehaviour {
		private Renderer rend;
		private Material[] oldMaterial;
		const string InnerXrayTagName = "InnerXRay1";
		const string OuterXrayTagName = "OuterXRay";

        void Awake() {
            InitNow();
		}

		private void InitNow() {
			rend = gameObject.GetComponent<Renderer>();
			if (rend != null) {
				oldMaterial = rend.materials;
			}

            // An object created while x-ray is already on keeps its normal materials until the
            // next toggle.
            InfoModeStateMachine.OnXRayToggled += SwitchNow;
		}

			
        private void OnDestroy()
        {
            InfoModeStateMachine.OnXRayToggled -= SwitchNow;
        }

		public void SwitchNow(bool isXRay) {
			if (isXRay) {
				if (rend != null) {
					rend.materials = XRaysMaterial.Instance.XRayOuterMaterial;
				}
			} else {
				SwitchToNormal();
			}
		}

		public void SwitchToNormal() {
			if (rend != null) {
				rend.materials = oldMaterial;
			}
		}
	}
}
