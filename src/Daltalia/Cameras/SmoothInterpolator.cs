/*
 * Interpolators return the next rotation and hand back the next position through an out parameter.
 * The orbit variant also holds a target point.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public interface SmoothInterpolator
	{
		Quaternion Interpolate(TransformController controller, out Vector3 position);
	}

	public interface OrbitViewSmoothInterpolator : SmoothInterpolator
	{
		Vector3 Target { get; set; }
	}
}
