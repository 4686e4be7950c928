/*
 * Switches the weapon view between the normal and the x-ray look. Awake fills unset camera and
 * movement objects through ObjectsFinder, attaches an XRaysHelper to every renderer under this
 * object, and caches each camera's "Plane" child and both Camera components, then applies the
 * normal look. X-ray mode swaps materials through the helpers, swaps the active movement object,
 * hides the planes and paints both camera backgrounds with ColorToSet; SetNormal reverses each
 * step.
 */
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class InfoModeXRaysToggle : MonoBehaviour
	{
		private GameObject OrbitViewCameraObject;
		private GameObject FlyCameraObject;
		public Color ColorToSet;
		public GameObject NormalMovement;
		public GameObject XRaysMovement;

		private Camera[] cam;
		private Color originalColor;
		private Transform[] p;

		private System.Collections.Generic.List<XRaysHelper> helpers = new System.Collections.Generic.List<XRaysHelper> ();

		void Awake ()
		{
			if (OrbitViewCameraObject == null) {
				OrbitViewCameraObject = ObjectsFinder.FindOrbitViewCameraObject ();
			}
			if (FlyCameraObject == null) {
				FlyCameraObject = ObjectsFinder.FindFlyCameraObject ();
			}
			if (NormalMovement == null) {
				NormalMovement = ObjectsFinder.FindMovementCamera();
			}
			if (XRaysMovement == null) {
				XRaysMovement = ObjectsFinder.FindXrayMovementObject();
			}

			AddHelpers ();
			p = new Transform[2];
			p [0] = OrbitViewCameraObject.transform.FindChild ("Plane");
			p [1] = FlyCameraObject.transform.FindChild ("Plane");
			cam = new Camera[2];
			cam [0] = FlyCameraObject.GetComponent<Camera> ();
			cam [1] = OrbitViewCameraObject.GetComponent<Camera> ();
			// Only the fly camera's colour is stored, and SetNormal restores it to both cameras.
			originalColor = cam [0].backgroundColor;
			SetNormal ();
		}

		void AddHelpers ()
		{
			var temp = GetComponentsInChildren<Renderer> ();
			foreach (var i in temp) {
				// Each helper records its renderer's current materials as the normal set in its
				// own Awake.
				var helper = i.gameObject.AddComponent<XRaysHelper> ();
				helpers.Add (helper);
			}
		}

		public void SetXRay ()
		{
			foreach (var i in helpers) {
				i.SwitchToXRay ();
			}
			NormalMovement.SetActive (false);
			XRaysMovement.SetActive (true);

			foreach (var i in p) {
				i.gameObject.SetActive (false);
			}
			for (int i = 0; i < cam.Length; i++) {
				cam [i].backgroundColor = ColorToSet;
			}
		}

		public void SetNormal ()
		{
			foreach (var i in helpers) {
				i.SwitchToNormal ();
			}
			NormalMovement.SetActive (true);
			XRaysMovement.SetActive (false);

			foreach (var i in p) {
				i.gameObject.SetActive (true);
			}
			for (int i = 0; i < cam.Length; i++) {
				cam [i].backgroundColor = originalColor;
			}
		}
	}
}
