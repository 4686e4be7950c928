/*
 * Filter in front of a transform controller that keeps the camera aimed at Target. Changing Target
 * or moving applies the local rotation that turns the old look-at direction into the new one.
 * Instant transforms replace the requested rotation with a look-at rotation toward Target.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public class OrbitViewTransformFilterImpl : TransformControllerFilterImpl, OrbitViewTransformFilter
	{
		private Vector3 target;
		public Vector3 Target {
			get { return target; }
			set {
				// Target here still returns the old value, because the field is assigned only on
				// the next line.
				Quaternion oldRotation = Quaternion.LookRotation(Target - UnderlyingController.LogicalPosition);
				target = value;
				Quaternion newRotation = Quaternion.LookRotation(Target - UnderlyingController.LogicalPosition);
				// Inverse(old) * new is the local-space turn from the old aim to the new aim.
				UnderlyingController.RotateLocal(Quaternion.Inverse(oldRotation) * newRotation);
			}
		}

		override public void Move(Vector3 delta) {
			Quaternion oldRotation = Quaternion.LookRotation(Target - UnderlyingController.LogicalPosition);
			base.Move(delta);
			Quaternion newRotation = Quaternion.LookRotation(Target - UnderlyingController.LogicalPosition);
			UnderlyingController.RotateLocal(Quaternion.Inverse(oldRotation) * newRotation);
		}

		override public void InstantTransform(Vector3 position, Quaternion rotation) {
			Vector3 direction = Target - position;
			// When the position coincides with Target, the direction has no length, so the current
			// rotation is kept.
			Quaternion rot = direction.magnitude > Mathf.Epsilon ? Quaternion.LookRotation(direction) : UnderlyingController.LogicalRotation;
			UnderlyingController.InstantTransform(position, rot);
		}
	}
}
