/*
 * Declares the camera mechanics. Each one is handed the TransformController it drives, and the
 * orbit, top-view and interactive kinds add their own controls. Only the interactive mechanic's
 * methods carry ActionHandler, which exposes them as actions that input can invoke.
 */
using UnityEngine;
using Daltalia.ActionsSystem;

namespace Daltalia.Cameras
{
	public interface CameraMechanic
	{
		/// <summary>
		/// Set-only: the mechanic is given its controller, and callers cannot read it back.
		/// </summary>
		TransformController Controller { set; }
	}

	public interface OrbitViewCameraMechanic : CameraMechanic
	{
		Vector3 Target { get; set; }
		OrbitViewExternalSettings ExternalSettings { get; set; }
		float Distance { get; set; }
		float MinDistance { get; }
		float MaxDistance { get; }

		void RotateLeftRight(float value);
	}

	public interface TopViewCameraMechanic : CameraMechanic
	{
		void BeginPan(Vector2 pos);
		void EndPan();
		void ScreenMove(Vector2 pos);
	}

	/// <summary>
	/// Walk or fly mechanic. Its actions are found under this type's name (virtual joystick, bindings).
	/// </summary>
	[ActionHandler]
	public interface InteractiveCameraMechanic : CameraMechanic
	{
		[ActionHandler]
		void MoveForwardBack(float value);
		[ActionHandler]
		void MoveLeftRight(float value);
		[ActionHandler]
		void RotateLeftRight(float value);
		[ActionHandler]
		void RotateUpDown(float value);
		[ActionHandler]
		void ChangeMoveSpeed(float value);
		[ActionHandler]
		void MoveFast(bool state);

		/// <summary>
		/// OnTeleport has no ActionHandler, so it is not exposed as an action.
		/// </summary>
		void OnTeleport(Vector3 position, Quaternion rotation);
	}
}
