/*
 * Filters input-system mouse events down to the left button and forwards positions to callbacks
 * for button down, button up and moves while it is held. It subscribes to InputSystem when the
 * first handler is added and unsubscribes when all handlers are cleared. The Subscribed setter
 * ignores repeated values, so it never subscribes twice in a row.
 */
using Daltalia.DependencyInjection;
using System;
using UnityEngine;
using Daltalia.Input;
using static Daltalia.Input.Mouse;
using EventTarget = Daltalia.Input.Mouse.EventTarget;
using Event = Daltalia.Input.Mouse.Event;
using EventType = Daltalia.Input.Mouse.EventType;

namespace Daltalia.Cameras
{
	public class TopViewCameraInputImpl : TopViewCameraInput
	{
		[Inject]
		private readonly InputSystem inputSystem;
		private bool subscribed = false;

		private Action<Vector2> mouseMoveHandler;
		private Action<Vector2> mouseButtonDownHandler;
		private Action<Vector2> mouseButtonUpHandler;

		private bool Subscribed {
			set {
				// Re-adding handlers while already subscribed must not register with the input
				// system again.
				if (subscribed == value)
				{
					return;
				}
				subscribed = value;
				if (subscribed)
				{
					inputSystem.Subscribe(this);
				}
				else
				{
					inputSystem.Unsubscribe(this);
				}
			}
		}

		public void HandleEvent(Event ev)
		{
			switch (ev.EventType)
			{
				case EventType.MouseButtonDown:
					// Down and up events test EventFromButton, so other buttons changing state are
					// ignored.
					if ((ev.EventFromButton & Button.Left) != 0 && mouseButtonDownHandler != null)
					{
						mouseButtonDownHandler.Invoke(ev.Position);
					}
					break;
				case EventType.MouseButtonUp:
					if ((ev.EventFromButton & Button.Left) != 0 && mouseButtonUpHandler != null)
					{
						mouseButtonUpHandler.Invoke(ev.Position);
					}
					break;
				case EventType.MouseMove:
					// Moves test PressedButtons instead, so they reach the handler only while left
					// is held, as in a drag.
					if ((ev.PressedButtons & Button.Left) > 0 && mouseMoveHandler != null)
					{
						mouseMoveHandler.Invoke(ev.Position);
					}
					break;
			}
		}

		public void AddMouseMoveHandler(Action<Vector2> handler)
		{
			// Delegates combine, so adding the same handler twice makes it run twice per event.
			mouseMoveHandler += handler;
			Subscribed = true;
		}

		public void AddMouseButtonDownHandler(Action<Vector2> handler)
		{
			mouseButtonDownHandler += handler;
			Subscribed = true;
		}

		public void AddMouseButtonUpHandler(Action<Vector2> handler)
		{
			mouseButtonUpHandler += handler;
			Subscribed = true;
		}

		public void RemoveAllHandlers() {
			// Unsubscribes first and then drops all three handlers, so later events reach nothing
			// until handlers are added again.
			Subscribed = false;
			mouseMoveHandler = null;
			mouseButtonDownHandler = null;
			mouseButtonUpHandler = null;
		}
	}
}
