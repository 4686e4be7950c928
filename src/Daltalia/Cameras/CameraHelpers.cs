/*
 * Extracts heading and elevation angles in degrees from a rotation, using the direction the
 * forward axis points to.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public class CameraHelpers
	{
		public static readonly float epsilon = 1e-5f;

		public static float Yaw(Quaternion rotation)
		{
			Vector3 vec = rotation * Vector3.forward;
			float x = vec.x;
			float z = vec.z;
			float result = 0;
			float length = Mathf.Sqrt(x * x + z * z);
			// The heading from +Z is signed by x. For example, forward (1,0,0) gives acos(0)=90°,
			// and (0,0,-1) gives 180°. A near-vertical forward vector has length ≤ epsilon and
			// yields 0.
			if (length > epsilon)
				result = Mathf.Sign(x) * Mathf.Acos(z / length) * Mathf.Rad2Deg;
			return result;
		}

		public static float Pitch(Quaternion rotation)
		{
			Vector3 vec = rotation * Vector3.forward;
			vec.Normalize();
			float x = vec.x;
			float z = vec.z;
			float y = vec.y;
			float length = Mathf.Sqrt(x*x + z*z);
			// The horizontal length of the unit forward vector is cos(pitch). Level gives
			// acos(1)=0, and straight up gives 90° signed by y.
			float result = Mathf.Sign(y)*Mathf.Acos(length)*Mathf.Rad2Deg;
			return result;
		}
	}
}
