/*
 * Forwards every touch event it receives to the handlers attached to OnTouchEvent, if any.
 */
using System;
using Daltalia.Input;
using static Daltalia.Input.Touches;

public class LowLevelTouchHook : EventTarget
{
    public event Action<Event> OnTouchEvent;

    public void HandleEvent(Event ev)
    {
        var call = OnTouchEvent;
        if (call != null) call(ev);
    }
}
