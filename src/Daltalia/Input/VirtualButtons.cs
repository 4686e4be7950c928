/*
 * Polls Unity virtual buttons by name and dispatches Down, Hold and Up events to subscribers. Each
 * target has one state mask and is listed under the button names it subscribed to, with a priority
 * from the priority manager. Update walks every subscribed button, queries Unity for each state
 * and passes matching events to that button's targets until one marks the event handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Misc;

namespace Daltalia.Input
{
    public static class VirtualButtons
    {
        public interface EventTarget : InputEventTarget
        {
            void HandleEvent(Event ev);
        }

        [Flags]
        public enum ButtonState
        {
            Down = 1 << 0,
            Hold = 1 << 1,
            Up = 1 << 2,
            /// <summary>
            /// Mask covering every state, as used by VirtualButtonsBindManager.
            /// </summary>
            All = Down | Hold | Up
        }

        public class Event : InputEventBase
        {
            private readonly string buttonName;
            private readonly ButtonState buttonState;

            public Event(string buttonName, ButtonState buttonState)
            {
                this.buttonName = buttonName;
                this.buttonState = buttonState;
            }

            public string ButtonName
            {
                get { return buttonName; }
            }

            public ButtonState ButtonState
            {
                get { return buttonState; }
            }
        }

        public class SubSystem : InputSubSystem
        {
            /// <summary>
            /// One mask per target, shared by all of its buttons; subscribing again to any button
            /// replaces the mask for all of them.
            /// </summary>
            private readonly Dictionary<EventTarget, ButtonState> subscribedHandlersMask = new Dictionary<EventTarget, ButtonState>();

            private readonly InputEventHandlersDictionary<string, EventTarget> subscribedVirtualKeys =
                new InputEventHandlersDictionary<string, EventTarget>();

            [Inject]
            private readonly HandlersPriorityManager priorityManager;

            public void Subscribe(EventTarget target, string virtualButtonName, ButtonState mask)
            {
                var priority = priorityManager.GetHandlerPriority<Event>(target);
                subscribedHandlersMask[target] = mask;
                subscribedVirtualKeys.Subscribe(target, virtualButtonName, priority);
            }

            public void Unsubscribe(EventTarget target, string virtualButtonName)
            {
                subscribedVirtualKeys.Unsubscribe(target, virtualButtonName);
                // The mask is kept while the target still listens to another button and is dropped
                // only with its last one.
                if (!subscribedVirtualKeys.Values.Any(targets => targets.Contains(target)))
                    subscribedHandlersMask.Remove(target);
            }

            public void Unsubscribe(EventTarget target)
            {
                subscribedVirtualKeys.Unsubscribe(target);
                subscribedHandlersMask.Remove(target);
            }

            private void CallEvent(IEnumerable<EventTarget> targets, string virtualButtonName, ButtonState eventType)
            {
                // One event is shared by all targets, so once any target marks it handled the
                // remaining ones are skipped.
                var ev = new Event(virtualButtonName, eventType);
                foreach (var target in targets)
                {
                    ButtonState subscribedHandlerMask;
                    // Targets without a recorded mask are skipped, and so are those whose mask
                    // lacks this state; for example, a Down-only mask (1) ignores Hold (2).
                    if (!subscribedHandlersMask.TryGetValue(target, out subscribedHandlerMask))
                        continue;
                    if ((eventType & subscribedHandlerMask) == 0)
                        continue;

                    target.HandleEvent(ev);
                    if (ev.IsHandled)
                        break;
                }
            }

            #region Implementation of InputSubSystem

            void InputSubSystem.Unsubscribe(InputEventTarget target)
            {
                var virtualButtonsTarget = target as EventTarget;
                if (virtualButtonsTarget != null)
                    Unsubscribe(virtualButtonsTarget);
            }

            void InputSubSystem.Update()
            {
                // Processing is bracketed by these calls in try/finally, so EndEventsProcessing
                // runs even when a handler throws.
                subscribedVirtualKeys.BeginEventProcessing();
                try
                {
                    foreach (var kv in subscribedVirtualKeys)
                    {
                        var virtualKey = kv.Key;
                        // The three checks are independent: in the frame a button is pressed, both
                        // a Down and a Hold event are sent, in that order.
                        if (UnityEngine.Input.GetButtonDown(virtualKey))
                            CallEvent(kv.Value, virtualKey, ButtonState.Down);
                        if (UnityEngine.Input.GetButton(virtualKey))
                            CallEvent(kv.Value, virtualKey, ButtonState.Hold);
                        if (UnityEngine.Input.GetButtonUp(virtualKey))
                            CallEvent(kv.Value, virtualKey, ButtonState.Up);
                    }
                }
                finally
                {
                    subscribedVirtualKeys.EndEventsProcessing();
                }
            }

            #endregion
        }
    }
}
