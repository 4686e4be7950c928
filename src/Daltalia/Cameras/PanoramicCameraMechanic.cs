/*
 * Orbit mechanic whose target change resets the rotation and stores the point without moving or
 * clamping.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public class PanoramicCameraMechanic : OrbitViewCameraMechanicImplementation
	{
		public override Vector3 Target
		{
			get { return base.Target; }
			set
			{
				controller.InstantTransform(controller.LogicalPosition, Quaternion.identity);
				target = value;
			}
		}
	}
}
