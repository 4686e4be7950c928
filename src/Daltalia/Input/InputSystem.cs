/*
 * Declares the marker interfaces for event targets and events, a base event class that carries a
 * one-way handled flag, and the InputSystem facade. The facade exposes subscribe and unsubscribe
 * calls for axes, keyboard, mouse, touches and virtual buttons, plus a way to remove a target from
 * everything at once.
 */
using Daltalia.DependencyInjection;
using Daltalia.Misc;

namespace Daltalia.Input
{
public interface InputEventTarget { }
public interface InputEvent { }

/// <summary>
/// The flag can only be set, never cleared. Dispatch loops such as Keyboard's stop calling further
/// handlers once IsHandled turns true.
/// </summary>
public abstract class InputEventBase : InputEvent
{
	bool handled;

    protected InputEventBase()
    {
    }

    public bool IsHandled
	{
		get { return handled; }
    }

    public void MarkHandled()
    {
        handled = true;
    }
}

public interface InputSystem
{
	void Subscribe(Axis.EventTarget target, string axisName);
	void Subscribe(Axis.EventTarget target, string axisName, Axis.SendMode sendMode);
	void Unsubscribe(Axis.EventTarget target, string axisName);
	void Unsubscribe(Axis.EventTarget target);

	void Subscribe(Keyboard.EventTarget target);
	void Subscribe(Keyboard.EventTarget target, UnityEngine.KeyCode keyCode);
	void Unsubscribe(Keyboard.EventTarget target, UnityEngine.KeyCode keyCode);
	void Unsubscribe(Keyboard.EventTarget target);

	void Subscribe(Mouse.EventTarget target);
	void Unsubscribe(Mouse.EventTarget target);

	void Subscribe(Touches.EventTarget target);
	void Unsubscribe(Touches.EventTarget target);

	void Subscribe(VirtualButtons.EventTarget target, string virtualButtonName, VirtualButtons.ButtonState mask);

	/// <summary>
	/// Removes the target from every device, whichever subscriptions it holds.
	/// </summary>
	void UnsubscribeAll(InputEventTarget target);
}
}
