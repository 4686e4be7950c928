/*
 * Orbit camera that, on each teleport, puts the orbit target 0.01 units ahead of the new position
 * along the new facing.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public class PanoramicCamera : OrbitViewCamera
	{
		protected override void Awake()
		{
			base.Awake();

			OnTeleport += OnTeleportHandler;
		}

		void OnTeleportHandler(Vector3 position, Quaternion rotation)
		{
			Target = position + rotation * Vector3.forward * 0.01f;
		}
	}
}
