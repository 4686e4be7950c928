/*
 * Orbits a controller around a target point by turning zoom and rotate input into deltas of
 * distance, vertical angle and horizontal angle. Each operation reads the current values back from
 * the controller's logical position and clamps them through ValidateConstraints. It then either
 * moves by the difference or places the camera instantly on the orbit. Distance limits and zoom
 * sensitivity come from ExternalSettings when it is set, otherwise from the injected settings.
 * Angle limits and rotate sensitivities always come from settings. The controller must be assigned
 * before Target or any input handler is used.
 */
using System;
using UnityEngine;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	[ActionHandler]
	public class OrbitViewCameraMechanicImplementation : OrbitViewCameraMechanic
	{
		[Serializable]
		public class Settings : CameraSettings
		{
			public float yMinLimit;
			public float zoomSencitivity = 10.0f;
			public float defaultDistance = 50.0f;
			public float minDistance = 1.0f;
			public float maxDistance = 100.0f;
			public float horizontalSencitivity = 2.0f;
			public float verticalSencitivity = 2.0f;
			public float yMaxLimit = 80.0f;
		}

		[Inject]
		private readonly Settings settings;

		protected Vector3 target;
		protected TransformController controller;

		private bool initialized;

		public OrbitViewCameraMechanicImplementation()
		{
		}
		
		/// <summary>
		/// Once a target has been set, assigning a new controller snaps it straight onto the
		/// constrained orbit.
		/// </summary>
		TransformController CameraMechanic.Controller {
			set {
				controller = value;
				if (initialized)
				{
					Reset();
				}
			}
		}

		public virtual Vector3 Target
		{
			get { return target; }
			set
			{
				if (!initialized)
				{
					// First target: keep the current pose and mark the mechanic initialized. The
					// Reset below then snaps the camera onto the orbit.
					controller.InstantTransform(controller.LogicalPosition, controller.LogicalRotation);
					initialized = true;
				}
				else 
				{
					// Later targets carry the camera along, keeping its offset from the old
					// target. Example: with the camera at (0,0,-10), moving the target from the
					// origin to (5,0,0) moves the camera to (5,0,-10).
					controller.InstantTransform(value + (controller.LogicalPosition - target), Quaternion.identity);					
				}
				target = value;
				Reset();
			}
		}

		public OrbitViewExternalSettings ExternalSettings { get; set; }

		private float ZoomSencitivity
		{
			get { return ExternalSettings != null ? ExternalSettings.zoomSencitivity : settings.zoomSencitivity; }
		}

		public float MinDistance
		{
			get { return ExternalSettings != null ? ExternalSettings.minDistance : settings.minDistance; }
		}

		public float MaxDistance
		{
			get { return ExternalSettings != null ? ExternalSettings.maxDistance : settings.maxDistance; }
		}

		/// <summary>
		/// Distance is recomputed from the controller's position on each read rather than stored.
		/// </summary>
		public float Distance
		{
			get {
				OrientationData orientationData = GetStateFromController();
				if (orientationData == null)
				{
					Debug.LogError("Current state is null");
					return 0f;
				}
				return orientationData.distance;
			}
			set
			{
				SetDistance(value);
			}
		}

		[ActionHandler]
		public void MoveForwardBack(float value)
		{
			// A positive value zooms in. Example: value 1 with sensitivity 10 asks for 10 units
			// closer, which ApplyDelta then limits to MinDistance.
			ApplyDelta(new OrientationData
			{
				distance = -value*ZoomSencitivity
			});
		}

		[ActionHandler]
		public void RotateLeftRight(float value)
		{
			ApplyDelta(new OrientationData
			{
				hAngle = -value*settings.horizontalSencitivity,
			});
		}

		[ActionHandler]
		public void RotateUpDown(float value)
		{
			ApplyDelta(new OrientationData
			{
				vAngle = -value*settings.verticalSencitivity
			});
		}

		private void SetDistance(float distance)
		{
			// A negative request falls back to defaultDistance, which is still clamped by
			// ValidateConstraints below.
			if (distance < 0)
			{
				distance = settings.defaultDistance;
				Debug.LogError("An attempt to set negative distance to orbit view camera. Will set default distance.");
			}
			var newd = GetStateFromController();
			newd.distance = distance;
			var nOrbit = ValidateConstraints(newd);
			// The position is rebuilt from the clamped angles and distance rather than moved by a
			// delta.
			controller.InstantTransform(Target + GetDirection(nOrbit) * nOrbit.distance, Quaternion.identity);
		}

		/// <summary>
		/// Clamps the given object in place and returns that same object, so the caller's instance
		/// changes too.
		/// </summary>
		private OrientationData ValidateConstraints(OrientationData orientationData)
		{
			orientationData.distance = Mathf.Clamp(orientationData.distance, MinDistance, MaxDistance);
			orientationData.vAngle =  Mathf.Clamp(orientationData.vAngle, settings.yMinLimit, settings.yMaxLimit);
			// Floor of 0.01 keeps the camera off the target even when MinDistance is zero or
			// negative.
			if (orientationData.distance < 0.01f) {
				orientationData.distance = 0.01f;
			}
			return orientationData;
		}

		private OrientationData GetStateFromController()
		{
			// Example: target at the origin and camera at (0,0,-10) give distance 10, vAngle 0 and
			// hAngle atan2(1,0) - 90 = 0. A camera straight above gives vAngle 90, so positive
			// vAngle means above the target.
			var direction = Target - controller.LogicalPosition;
			var data = new OrientationData();

			data.distance = direction.magnitude;
			// If the camera sits on the target, Normalize yields a zero vector, giving distance 0,
			// vAngle 0 and hAngle -90.
			direction.Normalize();

			data.vAngle = -Mathf.Asin(direction.y) * Mathf.Rad2Deg;
			data.hAngle = Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg - 90;

			return data;
		}

		private void Reset()
		{
			// Snaps the camera onto the nearest valid orbit point for the current target.
			var corrected = ValidateConstraints(GetStateFromController());
			controller.InstantTransform(Target + GetDirection(corrected) * corrected.distance, Quaternion.identity);
		}

		private void ApplyDelta(OrientationData delta)
		{
			var state = GetStateFromController();
			// The delta is trimmed so the result stays in limits. Example: vAngle 75 plus 10 with
			// max 80 becomes a delta of 5. state + delta is a new object, so state itself is not
			// clamped.
			delta = ValidateConstraints(state+delta)-state;
			
			var direction = controller.LogicalPosition - Target;

			// The horizontal axis perpendicular to the current offset, about which the vertical
			// angle turns.
			Vector3 rotationAxis = Vector3.Cross(direction, Vector3.up).normalized;

			// Yaw about world up by the negated hAngle, combined with pitch about the horizontal
			// axis.
			var rotateAroundTarget = Quaternion.AngleAxis(-delta.hAngle, Vector3.up) *
									 Quaternion.AngleAxis(delta.vAngle, rotationAxis);

			Vector3 modified = rotateAroundTarget * direction;
			// Move by the rotational change of the offset plus the radial change along the old
			// offset direction. A negative distance delta moves toward the target.
			controller.Move(modified - direction + direction.normalized * delta.distance);
		}

		private Vector3 GetDirection(OrientationData orientationData)
		{
			// Inverse of GetStateFromController: scale equals cos(vAngle), so the result is a unit
			// vector. Example: angles (0,0) give (0,0,-1).
			float sinVAngle = Mathf.Sin(orientationData.vAngle * Mathf.Deg2Rad);
			float scale = Mathf.Sqrt(1.0f - sinVAngle * sinVAngle);
			float hAngleRads = orientationData.hAngle * Mathf.Deg2Rad;
			return new Vector3(Mathf.Sin(hAngleRads) * scale, sinVAngle, -Mathf.Cos(hAngleRads) * scale);
		}

		/// <summary>
		/// Reference type, so clamping one instance is visible through every variable that holds
		/// it.
		/// </summary>
		private class OrientationData
		{
			public float distance;
			public float vAngle;
			public float hAngle;

			/// <summary>
			/// Component-wise sum, used to form the requested state before clamping.
			/// </summary>
			public static OrientationData operator +(OrientationData a, OrientationData b)
			{
				return new OrientationData
					{
						distance = a.distance + b.distance,
						hAngle = a.hAngle + b.hAngle,
						vAngle = a.vAngle + b.vAngle
					};
			}

			/// <summary>
			/// Component-wise difference, used to recover the allowed delta after clamping.
			/// </summary>
			public static OrientationData operator -(OrientationData a, OrientationData b)
			{
				return new OrientationData
				{
					distance = a.distance - b.distance,
					hAngle = a.hAngle - b.hAngle,
					vAngle = a.vAngle - b.vAngle
				};
			}
		}
	}
}
