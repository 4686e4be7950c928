/*
 * Default smoothing step that moves the real camera pose a fraction of the way toward the logical
 * pose each frame. The fraction grows with frame time and shrinks as the smooth settings rise.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	public class SmoothInterpolatorDefaultImpl : SmoothInterpolator
	{
		const float SmoothDelta = 0.02f;

		[Inject]
		protected readonly SmoothTransformController.Settings settings;

		protected float TimeMultiplier
		{
			// Frame time is scaled against 0.02 s. For example, 0.01 s gives 0.5, and then a
			// smooth value of 0.7 gives a Lerp factor of 0.5×0.3=0.15. Frames of 0.02 s or longer
			// clamp to 1.
			get { return Mathf.Clamp01(Time.deltaTime/SmoothDelta); }
		}

		public virtual Quaternion Interpolate(TransformController controller, out Vector3 position)
		{
			var timeMul = TimeMultiplier;
			position = Vector3.Lerp(controller.RealPosition, controller.LogicalPosition, timeMul * (1 - settings.PositionSmooth));
			return Quaternion.Slerp(controller.RealRotation, controller.LogicalRotation, timeMul * (1 - settings.RotationSmooth));
		}
	}
}
