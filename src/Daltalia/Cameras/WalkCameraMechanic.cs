/*
 * Walk movement flattens the look direction onto the horizontal plane before moving, so pitching
 * the view never makes these moves climb or sink.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	/// <summary>
	/// Moves along the ground: the look direction without its pitch.
	/// </summary>
	public class WalkCameraMechanic : InteractiveCameraMechanicImpl
	{
		public override void MoveForwardBack(float value)
		{
			MoveHorizontal(controller.LogicalRotation * Vector3.forward, value);
		}

		public override void MoveLeftRight(float value)
		{
			MoveHorizontal(controller.LogicalRotation * Vector3.right, value);
		}

		private void MoveHorizontal(Vector3 direction, float value)
		{
			direction.y = 0;
			// Looking straight up or down leaves a near-zero horizontal vector, and the move is
			// then skipped. E.g. forward (0, 0.6, 0.8) flattens to (0, 0, 0.8), which normalizes
			// to (0, 0, 1).
			if (direction.magnitude < CameraHelpers.epsilon)
				return;
			controller.Move(direction.normalized * (value * currentSpeed * Time.deltaTime));
		}
	}
}
