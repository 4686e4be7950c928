/*
 * Moves the fly camera along its own look axes, pitch included, so moving forward while looking
 * down also descends.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public class FlyCameraMechanic : InteractiveCameraMechanicImpl
	{
		public override void MoveForwardBack(float value)
		{
			// The distance is value × currentSpeed × frame time, e.g. 1 × 5 × 0.02 = 0.1 units
			// this frame.
			controller.Move(controller.LogicalRotation * Vector3.forward * (value * currentSpeed * Time.deltaTime));
		}

		public override void MoveLeftRight(float value)
		{
			controller.Move(controller.LogicalRotation * Vector3.right * (value * currentSpeed * Time.deltaTime));
		}
	}
}
