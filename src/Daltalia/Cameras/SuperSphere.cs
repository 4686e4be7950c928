using Daltalia.DependencyInjection;
using UnityEngine;

namespace Daltalia.Cameras
{
	/// <summary>
	/// SuperSphere implementation
	/// "The super sphere" (SS) is a virtual physical boundary
	/// around our camera.
	/// </summary>
	public interface SuperSphere
	{
		/// <summary>
		/// Update super sphere each frame
		/// </summary>
		void Update();

		/// <summary>
		/// Camera.
		/// </summary>
		DaltaliaCamera Camera { set; }
	}


	/// <summary>
	/// SuperSphere settings container and holder.
	/// This instance should be added in the inspector of the camera as
	/// CameraSettingsHolder when you wish to enable SuperSphere
	/// </summary>
	public class SuperSphereSettings : CameraSettingsHolder
	{
		public SuperSphereImpl.Settings superSphereSettings;
		public override CameraSettings GetSettings()
		{
			return superSphereSettings;
		}
	}



	/// <summary>
	/// SuperSphere real implementation
	/// </summary>
	public class SuperSphereImpl : SuperSphere
	{
		/// <summary>
		/// SuperSphere settings that are exposed to the inspector
		/// </summary>
		[System.Serializable]
		public class Settings : CameraSettings
		{
			/// <summary>
			/// Physical sphere radius around camera
			/// Radius and buffer zone are combined to define awareness distance
			/// </summary>
			public float sphereRadius = 5.0f;

			/// <summary>
			/// Buffer zone around physical sphere
			/// Radius and buffer zone are combined to define awareness distance
			/// </summary>
			public float sphereBufferZone = 2.0f;

			/// <summary>
			/// Near clip plane value when camera collides with scene (e.g. enters some geometry)
			/// </summary>
			public float nearClipPlaneWhenCollides = 0.1f;
			
			/// <summary>
			/// Far clip plane value when camera collides with scene (e.g. enters some geometry)
			/// </summary>
			public float farClipPlaneWhenCollides = 1000.0f;

			/// <summary>
			/// Layers to ignore for SS collision checks and interaction.
			/// Use this option to make the SS completely ignore layers which
			/// don't want it to interact with.
			/// </summary>
			public LayerMask ignoredLayers = 0;
		}

		private Settings settings;
		private Camera camera;
		private DaltaliaCamera daltaliaCamera;
		private int superSphereCastMask;

		// Determines how much the SS is colliding with the world. From 0 to 1
		private float penetrationFactor = 0.0f;
		private float nearClipPlane = 0.0f;
		private float farClipPlane = 0.0f;

		/// <summary>
		/// Flag used to check whether we've already modified the clip planes or not
		/// </summary>
		private bool planesOverrided = false;

		[InjectMethod]
		private void Init(Settings settings)
		{
			this.settings = settings;
			
			superSphereCastMask = -1;
			superSphereCastMask = superSphereCastMask & ~(int) settings.ignoredLayers;
		}

		public DaltaliaCamera Camera {
			set
			{
				daltaliaCamera = value;
				camera = daltaliaCamera.FindComponent<Camera>();

				// Ignore camera itself
				superSphereCastMask = superSphereCastMask & ~(1 << camera.gameObject.layer);
			}
		}

        /// <summary>
        /// Update super sphere each frame
        /// </summary>
		public void Update()
		{
			// Check spherical collisions between camera and scene
			if (settings.sphereBufferZone > 0.0)
			{
				Collider[] colliders = Physics.OverlapSphere(daltaliaCamera.Position, settings.sphereRadius + settings.sphereBufferZone, superSphereCastMask);
				if (colliders.Length > 0) {
					float minDistance = float.MaxValue;
					foreach (var collider in colliders)
					{
						Vector3 closestPoint = collider.ClosestPointOnBounds(daltaliaCamera.Position);
						float distance = Vector3.Distance(closestPoint, daltaliaCamera.Position);
						if (distance < minDistance) {
							minDistance = distance;
						}
					}

					penetrationFactor = 1.0f - Mathf.Clamp01((minDistance - settings.sphereRadius) / settings.sphereBufferZone);
				} else {
					penetrationFactor = 0.0f;
				}
			}
			else
			{
				bool sphereCastIntersect = Physics.CheckSphere(daltaliaCamera.Position, settings.sphereRadius, superSphereCastMask);
				penetrationFactor = sphereCastIntersect ? 1.0f : 0.0f;
			}

			if (penetrationFactor > 0)
			{
				// Cache non-sphere settings for safety.
				if (!planesOverrided)
				{
					planesOverrided = true;
					nearClipPlane = camera.nearClipPlane;
					farClipPlane = camera.farClipPlane;
				}
				camera.nearClipPlane = settings.nearClipPlaneWhenCollides * penetrationFactor + nearClipPlane * (1.0f - penetrationFactor);
				camera.farClipPlane = settings.farClipPlaneWhenCollides * penetrationFactor + farClipPlane * (1.0f - penetrationFactor);
			}
			else if (planesOverrided)
			{
				planesOverrided = false;
				camera.nearClipPlane = nearClipPlane;
				camera.farClipPlane = farClipPlane;
			}
		}
	}
}
