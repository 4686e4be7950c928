/*
 * Keeps a logical camera pose, made of the root position plus a fixed offset and a stored
 * rotation, apart from the rendered pose. Move and Rotate change only the logical pose. Each
 * Update asks the interpolator for the next rendered pose and writes it onto the camera transform.
 * The camera position is cached in a field, so moving the root, which drags the child camera, does
 * not change where smoothing starts from. Init must run before any other member is used.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	public class SmoothTransformController : TransformController
	{
		public const string Tag = "smooth";

		Transform rootTransform;
		Transform cameraTransform;

		/// <summary>
		/// Camera offset from the root, captured once after the root's rotation is reset to
		/// identity.
		/// </summary>
		Vector3 localShift;

		Quaternion logicalRotation;
		/// <summary>
		/// Last position written by Update. This field, and not the transform, is the smoothing
		/// start point.
		/// </summary>
		Vector3 cameraPosition;

		public SmoothInterpolator SmoothInterpolator
		{
			get;
			set;
		}

		public Vector3 LogicalPosition
		{
			get { return rootTransform.position + localShift; }
		}

		public Quaternion LogicalRotation
		{
			get { return logicalRotation; }
		}

		public Vector3 RealPosition
		{
			get { return cameraPosition; }
		}

		public Quaternion RealRotation
		{
			get { return cameraTransform.rotation; }
		}

		public void Move(Vector3 delta)
		{
			rootTransform.position += delta;
		}

		public void Rotate(Quaternion delta)
		{
			logicalRotation = delta * logicalRotation;
		}

		public void RotateLocal(Quaternion delta)
		{
			logicalRotation = logicalRotation * delta;
		}

		public void InstantTransform(Vector3 position, Quaternion rotation)
		{
			// Both poses are set equal, so the next Update interpolates between identical
			// endpoints and the camera does not move.
			rootTransform.position = position - localShift;
			cameraPosition = cameraTransform.position = position;
			logicalRotation = cameraTransform.rotation = rotation;
		}

		public void Update()
		{
			// The out argument aliases cameraPosition. An interpolator that reads RealPosition
			// after assigning position would see the new value.
			cameraTransform.rotation = SmoothInterpolator.Interpolate(this, out cameraPosition);
			cameraTransform.position = cameraPosition;
		}

		[InjectMethod]
		void Init([Inject("controlledTransform")] GameObject gameObject)
		{
			rootTransform = gameObject.transform;

			var cameras = rootTransform.GetComponentsInChildren<Camera>(true);
			cameraTransform = cameras.Length > 0 ? cameras[0].transform : rootTransform;

			var rot = cameraTransform.rotation;
			// The root rotation is cleared while the camera keeps its world rotation, so
			// localShift can be added to the root position without rotating it.
			rootTransform.rotation = Quaternion.identity;
			cameraTransform.rotation = rot;

			// All cached values are seeded from the current camera pose, so the first Update
			// starts with no jump.
			localShift = cameraTransform.localPosition;
			cameraPosition = cameraTransform.position;
			logicalRotation = cameraTransform.rotation;
		}

		[System.Serializable]
		public class Settings : CameraSettings
		{
			public float PositionSmooth = 0.7f;
			public float RotationSmooth = 0.7f;
		}
	}
}
