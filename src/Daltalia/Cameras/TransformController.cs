/*
 * Controllers move and rotate a transform, exposing both a logical pose and a real pose, and
 * InstantTransform sets a pose outright. Filters wrap another controller set through
 * UnderlyingController, and the orbit filter adds a target point.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public interface TransformController
	{
		Vector3 LogicalPosition { get; }
		Quaternion LogicalRotation { get; }
		Vector3 RealPosition { get; }
		Quaternion RealRotation { get; }

		void Move(Vector3 delta);
		void Rotate(Quaternion delta);
		void RotateLocal(Quaternion delta);
		void InstantTransform(Vector3 position, Quaternion rotation);
	}

	public interface TransformControllerFilter : TransformController
	{
		TransformController UnderlyingController { set; }
	}

	public interface OrbitViewTransformFilter : TransformControllerFilter
	{
		Vector3 Target { get; set; }
	}
}
