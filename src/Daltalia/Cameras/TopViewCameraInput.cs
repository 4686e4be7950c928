/*
 * Top-view input is a mouse event target to which move, button-down and button-up handlers are
 * added, each taking a Vector2. RemoveAllHandlers drops them all.
 */
using System;
using UnityEngine;
using Daltalia.Input;

namespace Daltalia.Cameras
{
	public interface TopViewCameraInput : Mouse.EventTarget
	{
		void AddMouseMoveHandler(Action<Vector2> handler);
		void AddMouseButtonDownHandler(Action<Vector2> handler);
		void AddMouseButtonUpHandler(Action<Vector2> handler);
		void RemoveAllHandlers();
	}
}
