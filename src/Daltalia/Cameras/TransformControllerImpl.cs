/*
 * Moves a camera rig directly with no smoothing. Position changes move the root transform,
 * rotation changes go to the camera transform, and the logical pose always equals the real one.
 * Init must run before use.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
 	public class TransformControllerImpl : TransformController
	{
		public static readonly string Tag = "default";
		Transform rootTransform;
		Transform cameraTransform;

		/// <summary>
		/// Logical and real values read the same transform, so filters and mechanics see no lag.
		/// </summary>
		public Vector3 LogicalPosition
		{
			get { return cameraTransform.position; }
		}

		public Quaternion LogicalRotation
		{
			get { return cameraTransform.rotation; }
		}

		public Vector3 RealPosition
		{
			get { return cameraTransform.position; }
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
			// Pre-multiplying applies delta in world space, while RotateLocal post-multiplies to
			// apply it in the camera's own axes.
			cameraTransform.rotation = delta*cameraTransform.rotation;
		}

		public void RotateLocal(Quaternion delta)
		{
			cameraTransform.rotation = cameraTransform.rotation * delta;
		}

		public void InstantTransform(Vector3 position, Quaternion rotation)
		{
			// The root is placed so that root plus the camera's local offset lands on position.
			// This relies on Init having cleared the root rotation.
			rootTransform.position = position - cameraTransform.localPosition;
			cameraTransform.rotation = rotation;
		}

		[InjectMethod]
		void Init([Inject("controlledTransform")] GameObject gameObject)
		{
			rootTransform = gameObject.transform;

			var cameras = rootTransform.GetComponentsInChildren<Camera>(true);
			cameraTransform = cameras.Length > 0 ? cameras[0].transform : rootTransform;

			// The root rotation is reset while the camera keeps its world rotation, so later moves
			// of the root do not turn the view.
			var rot = cameraTransform.rotation;
			rootTransform.rotation = Quaternion.identity;
			cameraTransform.rotation = rot;
		}
	}
}
