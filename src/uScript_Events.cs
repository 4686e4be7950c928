/*
 * Turns input into graph events. One node subscribes itself to the input system and filters mouse
 * events by a chosen event type and button. One relays the cursor locker's state changes as
 * separate locked and unlocked events. One polls the mouse position every frame and reports each
 * move. The mouse button node stays subscribed until Deactivate, and the cursor node's
 * subscription follows the component's enabled state.
 */
using Daltalia;
using Daltalia.DependencyInjection;
using Daltalia.Cameras;
using UnityEngine.UI;
using System;
using Daltalia.Input;
using UnityEngine;
using Daltalia.ApplicationStates;
using Daltalia.ContentStates;
using static Daltalia.Input.Mouse;

[NodePath("Events/Input System")]
[FriendlyName("Mouse Button Event","")]
public class uScriptAct_InputSystemMouseButtonEvent : uScriptLogicInject , Daltalia.Input.Mouse.EventTarget
{
	public enum EventType
	{
		MouseDown, 
		MouseUp, 
		MouseHold
	}
	public enum Button
	{
		Left, 
		Right, 
		Mid
	}
	[Inject]
	private readonly Daltalia.Input.InputSystem inputSystem;
	public uScriptAct_InputSystemMouseButtonEvent()
	{
	}

	private EventType eventType;
	private Button button;
	private bool subscribed;
	
	/// <summary>
	/// Each call replaces the filter, even while already subscribed, but the subscribed flag keeps
	/// the node from registering with the input system twice.
	/// </summary>
	public void Activate(EventType eventType, Button button)
	{
		this.eventType = eventType;
		this.button = button;

		if (subscribed)
			return;

		subscribed = true;

		inputSystem.Subscribe(this);
	}

	/// <summary>
	/// The arguments are ignored; any call made while subscribed removes the node from the input
	/// system.
	/// </summary>
	public void Deactivate(EventType eventType, Button button)
	{
		if (!subscribed)
			return;

		subscribed = false;

		inputSystem.Unsubscribe(this);
	}

	/// <summary>
	/// An event passes only if it matches both the stored event type and the stored button; for
	/// example, MouseUp with Right fires only for a right-button release.
	/// </summary>
	void Daltalia.Input.Mouse.EventTarget.HandleEvent(Daltalia.Input.Mouse.Event ev)
	{
		switch (eventType)
		{
			case EventType.MouseDown:
				if (ev.EventType != Daltalia.Input.Mouse.EventType.MouseButtonDown)
					return;
				break;
			case EventType.MouseUp:
				if (ev.EventType != Daltalia.Input.Mouse.EventType.MouseButtonUp)
					return;
				break;
			case EventType.MouseHold:
				if (ev.EventType != Daltalia.Input.Mouse.EventType.MouseButtonHold)
					return;
				break;
		}

		switch (button)
		{
			case Button.Left:
				if (ev.EventFromButton != Daltalia.Input.Mouse.Button.Left)
					return;
				break;
			case Button.Right:
				if (ev.EventFromButton != Daltalia.Input.Mouse.Button.Right)
					return;
				break;
			case Button.Mid:
				if (ev.EventFromButton != Daltalia.Input.Mouse.Button.Mid)
					return;
				break;
		}

		// The null-conditional call skips raising when nothing has subscribed to OnEvent.
		OnEvent?.Invoke(this, EventArgs.Empty);
	}

	public event Action<object, EventArgs> OnEvent;
}

[NodePath("Events/Input")]
[FriendlyName("Cursor Locker Event","")]
public class uScript_CursorLockerEvent : uScriptEventInject 
{
	[Inject]
	private readonly CursorLocker cursorLocker;
	public uScript_CursorLockerEvent()
	{
	}


	/// <summary>
	/// Starting the events with empty handlers lets them be raised without null checks.
	/// </summary>
	public event EventHandler CursorLocked = (a, b) => { };
	public event EventHandler CursorUnlocked = (a, b) => { };

	/// <summary>
	/// Subscribing on enable and removing the handler on disable keeps a disabled component from
	/// receiving state changes.
	/// </summary>
	void OnEnable()
	{
		cursorLocker.CursorStateChanged += CursorLockerOnCursorStateChanged;
	}

	void OnDisable()
	{
		cursorLocker.CursorStateChanged -= CursorLockerOnCursorStateChanged;
	}

	void CursorLockerOnCursorStateChanged(bool state)
	{
		if (state)
			CursorLocked(this, EventArgs.Empty);
		else
			CursorUnlocked(this, EventArgs.Empty);
	}
}

[NodePath("Events/Input")]
[FriendlyName("Mouse Move Event", "")]
public class uScript_MouseMoveEvent : uScriptEvent 
{
	public uScript_MouseMoveEvent()
	{
	}

	/// <summary>
	/// Starts at zero, so the first frame with the pointer anywhere but the origin raises a move
	/// from (0,0).
	/// </summary>
	private Vector2 mousePosition = Vector2.zero;
	
	public event EventHandler<MouseMoveEventArgs> OnMouseMove = (a, b) => { };

	private bool subscribed;

	/// <summary>
	/// Polls the pointer each frame instead of subscribing to the input system.
	/// </summary>
	private void Update()
	{
		Vector2 newMousePosition = UnityEngine.Input.mousePosition;

		if (newMousePosition == mousePosition)
			return;

		// Raised before the stored position is updated, so the event args carry the previous
		// frame's position as OldPosition.
		OnMouseMove(this, new MouseMoveEventArgs(mousePosition, newMousePosition));

		mousePosition = newMousePosition;
	}

	public class MouseMoveEventArgs : EventArgs
	{
		public MouseMoveEventArgs(Vector2 oldPosition, Vector2 newPosition)
		{
			OldPosition = oldPosition;
			NewPosition = newPosition;
		}

		public Vector2 OldPosition { get; private set; }
		public Vector2 NewPosition { get; private set; }
	}
}
