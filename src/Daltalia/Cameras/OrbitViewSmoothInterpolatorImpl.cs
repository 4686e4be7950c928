/*
 * Smooths an orbit camera by blending the angle and the distance around Target separately instead
 * of along a straight line.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public class OrbitViewSmoothInterpolatorImpl : SmoothInterpolatorDefaultImpl, OrbitViewSmoothInterpolator
	{
		public Vector3 Target { get; set; }

		public override Quaternion Interpolate(TransformController controller, out Vector3 position)
		{
			Quaternion rr = Quaternion.LookRotation(Target - controller.RealPosition);
			Quaternion lr = Quaternion.LookRotation(Target - controller.LogicalPosition);
			
			// Blend from the look rotation at the real position toward the one at the logical
			// position. A RotationSmooth of 1 gives a factor of 0 and leaves the rotation at the
			// real one.
			Quaternion interpolatedRotation = Quaternion.Slerp(rr, lr, TimeMultiplier * (1f - settings.RotationSmooth));

			var rd = (controller.RealPosition - Target).magnitude;
			var ld = (controller.LogicalPosition - Target).magnitude;
			// Place the camera behind the blended rotation at the blended distance from Target, so
			// the path curves around it.
			position = Target + interpolatedRotation * Vector3.back * Mathf.Lerp(rd, ld, TimeMultiplier * (1f - settings.PositionSmooth));
			return interpolatedRotation;
		}
	}
}
