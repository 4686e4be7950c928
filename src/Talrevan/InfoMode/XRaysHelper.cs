/*
 * Swaps one renderer's materials for the shared x-ray sets by tag: "InnerXRay1" gets the inner
 * set, "OuterXRay" the outer set, and any other tag keeps its materials. The original array is
 * captured in Awake and restored by SwitchToNormal.
 */
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class XRaysHelper : MonoBehaviour {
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
		}

        public void SwitchToXRay() {
			if (gameObject.tag == InnerXrayTagName) {
				rend.materials = XRaysMaterial.Instance.XRayInnerMaterial;
			}
			if (gameObject.tag == OuterXrayTagName) {
				rend.materials = XRaysMaterial.Instance.XRayOuterMaterial;
			}
		}

		public void SwitchToNormal() {
			rend.materials = oldMaterial;
		}
	}
}
