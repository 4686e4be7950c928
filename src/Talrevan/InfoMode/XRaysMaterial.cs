/*
 * Holds the shared x-ray material arrays, reachable through the static Instance set in Awake.
 */
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class XRaysMaterial : MonoBehaviour {
		public static XRaysMaterial Instance;
		public Material[] XRayInnerMaterial;
		public Material[] XRayOuterMaterial;

		void Awake() {
			Instance = this;
		}
	}
}
