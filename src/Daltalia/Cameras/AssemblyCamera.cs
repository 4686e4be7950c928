/*
 * Orbit-view camera whose injected mechanic is swapped for AssemblyCameraMechanic by the module's
 * type-context override.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public class AssemblyCamera : OrbitViewCamera
	{
		protected override void Awake()
		{
			base.Awake();
			OnTeleport += OnTeleportHandler;
		}

		private void OnTeleportHandler(Vector3 position, Quaternion rotation)
		{
		}
	}
}
