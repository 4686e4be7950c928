/*
 * Turns walk or fly input values into yaw, clamped pitch and speed changes on a
 * TransformController, and leaves the actual moves to subclasses. The pitch is tracked in
 * upDownAngle so vertical rotation can be held within the configured limits. It is reseeded
 * whenever a controller is assigned or the camera teleports. Speed starts at the configured
 * default and steps within its min/max range. MoveFast temporarily pins the speed to the maximum
 * and restores the earlier value afterwards. Controller must be set, and Init must have run,
 * before any rotate or speed call.
 */
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;
using UnityEngine;

namespace Daltalia.Cameras
{
	[ActionHandler]
	public abstract class InteractiveCameraMechanicImpl : InteractiveCameraMechanic
	{
		protected TransformController controller;
		private Settings settings;
		protected float currentSpeed;
		private float upDownAngle;
		private float backupSpeed;
		/// <summary>
		/// True while MoveFast holds the speed at maximum; backupSpeed holds the value to restore.
		/// </summary>
		private bool movingFast;

		#region Public API

		public TransformController Controller {
			set {
				controller = value;
				// Seed the pitch from the controller's current rotation so later clamping starts
				// from the real orientation.
				upDownAngle = CameraHelpers.Pitch(controller.LogicalRotation);
			}
		}

		#endregion

		[System.Serializable]
		public class Settings : CameraSettings
		{
			[System.Serializable]
			public class Rotation
			{
				[System.Serializable]
				public class Sensitivity
				{
					public float horisontal = 2.0f;
					public float vertical = 2.0f;
				}
				[System.Serializable]
				public class MinMax
				{
					public int min = -60;
					public int max = 60;
				}

				public Sensitivity sensitivity = new Sensitivity();
				public MinMax verticalLimits = new MinMax();
			}

			[System.Serializable]
			public class Movement
			{
				[System.Serializable]
				public class Speed
				{
					public float minimal = 1.0f;
					public float maximal = 100.0f;
					public float byDefault = 25.0f;
					public float changeStep = 2.0f;
				}

				public Speed speed = new Speed();
			}

			public Rotation rotation = new Rotation();
			public Movement movement = new Movement();
		}

		public abstract void MoveForwardBack(float value);

		public abstract void MoveLeftRight(float value);

		[InjectMethod]
		private void Init(Settings settings)
		{
			this.settings = settings;
			currentSpeed = settings.movement.speed.byDefault;
		}

		public void OnTeleport(Vector3 position, Quaternion rotation)
		{
			// Resync the tracked pitch after a teleport, or the next vertical rotation would clamp
			// against a stale angle.
			upDownAngle = CameraHelpers.Pitch(rotation);
		}

		public void RotateLeftRight(float value)
		{
			controller.Rotate(Quaternion.AngleAxis(settings.rotation.sensitivity.horisontal * value, Vector3.up));
		}

		public void RotateUpDown(float value)
		{
			// Example: vertical sensitivity 2, value 10 and a pitch of 50 give 70, which clamps to
			// the max of 60.
			float newAngle = Mathf.Clamp(
				settings.rotation.sensitivity.vertical * value + upDownAngle,
				settings.rotation.verticalLimits.min,
				settings.rotation.verticalLimits.max
			);

			// Only the clamped change is applied: 60 - 50 = 10 degrees in the example, and 0 once
			// the limit is reached.
			float angleDelta = newAngle - upDownAngle;
			upDownAngle += angleDelta;
			// Pitch turns about the local left axis so it follows the camera's current yaw.
			controller.RotateLocal(Quaternion.AngleAxis(angleDelta, Vector3.left));
		}

		public void ChangeMoveSpeed(float value)
		{
			// Speed steps are ignored while moving fast, so the value restored afterwards is
			// unchanged.
			if (!movingFast) {
				// Only the sign of value counts, and Mathf.Sign(0) is 1. Example: 25 with step 2
				// becomes 27, and at 100 it stays clamped at the maximum.
				currentSpeed = Mathf.Clamp(
					currentSpeed + Mathf.Sign(value) * settings.movement.speed.changeStep,
					settings.movement.speed.minimal,
					settings.movement.speed.maximal
				);
			}
		}

		public void MoveFast(bool state)
		{
			// Repeated true calls don't overwrite the backup, because movingFast is already set.
			if (state && !movingFast) {
				backupSpeed = currentSpeed;
				currentSpeed = settings.movement.speed.maximal;
			}
			else if (!state && movingFast) {
				currentSpeed = backupSpeed;
			}
			movingFast = state;
		}
	}
}
