/*
 * Turns Unity mouse polling into mouse events for subscribed targets. Each update,
 * SubSystem.UpdateMouse reads the position, the three buttons and the scroll wheel, compares them
 * with the state kept from the previous update and emits move, wheel, hold, down and up events in
 * that order. Every event goes through CallMouseHandler, which offers it to subscribers, held in a
 * list keyed by the priority manager's value, until one marks it handled. The blocked flag
 * suppresses most events but still lets drags continue and releases be reported.
 */
using System;
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Misc;

namespace Daltalia.Input
{
    public static class Mouse
    {
        public interface EventTarget : InputEventTarget
        {
            void HandleEvent(Mouse.Event ev);
        }

        public class Event : InputEventBase
        {
            private readonly Button eventFromButton;
            private readonly EventType eventType;
            private readonly Vector2 position;
            private readonly Button pressedButtons;
            private readonly float scrollPos;

            /// <summary>
            /// Wheel event: it has no source button, and the scroll value is the wheel axis reading
            /// that triggered it.
            /// </summary>
            public Event(Vector2 position, float scrollPos, Button pressedButtons)
            {
                this.position = position;
                this.scrollPos = scrollPos;
                this.pressedButtons = pressedButtons;
                eventFromButton = Button.None;
                eventType = EventType.MouseWheel;
            }

            /// <summary>
            /// Move event: it has no source button, and the scroll value is left at 0.
            /// </summary>
            public Event(Vector2 position, Button pressedButtons)
            {
                eventType = EventType.MouseMove;
                eventFromButton = Button.None;
                this.position = position;
                this.pressedButtons = pressedButtons;
            }

            public Event(EventType eventType, Vector2 position, Button eventFromButton, Button pressedButtons)
            {
                this.eventType = eventType;
                this.eventFromButton = eventFromButton;
                this.position = position;
                this.pressedButtons = pressedButtons;
            }

            public Button EventFromButton
            {
                get { return eventFromButton; }
            }

            public EventType EventType
            {
                get { return eventType; }
            }

            public Vector2 Position
            {
                get { return position; }
            }

            public Button PressedButtons
            {
                get { return pressedButtons; }
            }

            public float ScrollPos
            {
                get { return scrollPos; }
            }
        }

        public class SubSystem : InputSubSystem
        {
            private const string mouseScrollWheelAxisName = "Mouse ScrollWheel";

            private readonly CustomSortedList<EventTarget, int> subscribedMouse = new CustomSortedList<EventTarget, int>();

            [Inject]
            private readonly HandlersPriorityManager priorityManager;
            /// <summary>
            /// Button bitmask as last reported; the down and up loops update it one bit at a time
            /// as they emit events.
            /// </summary>
            private int mouseButtons;
            private Vector2 mousePos = Vector2.zero;
            private float mouseScroll;

            public void Subscribe(EventTarget target)
            {
                var priority = priorityManager.GetHandlerPriority<Event>(target);
                subscribedMouse.Add(target, priority);
            }

            public void Unsubscribe(EventTarget target)
            {
                subscribedMouse.RemoveItem(target);
            }

            public void UpdateMouse(bool blocked)
            {
                // These locals shadow the fields, so the locals hold this frame's readings and the
                // fields hold the previous state until they are updated below.
                var mousePos = (Vector2) UnityEngine.Input.mousePosition;

                // Builds the current mask from the Button flags; for example, Left and Mid held
                // gives 1 | 4 = 5.
                var mouseButtons = (UnityEngine.Input.GetMouseButton(0) ? (int) Button.Left : 0) |
                                   (UnityEngine.Input.GetMouseButton(1) ? (int) Button.Right : 0) |
                                   (UnityEngine.Input.GetMouseButton(2) ? (int) Button.Mid : 0);
                // While blocked, moves are still reported if any button was down at the last
                // update, so an ongoing drag keeps receiving positions; the move carries the
                // previous button mask.
                if (!blocked || this.mouseButtons != 0)
                {
                    if (this.mousePos != mousePos)
                    {
                        this.mousePos = mousePos;
                        CallMouseHandler(new Event(this.mousePos, (Button) this.mouseButtons));
                    }
                }

                if (!blocked)
                {
                    // The event fires whenever the reading differs from the last update, including
                    // when it returns to 0.
                    var mouseScroll = UnityEngine.Input.GetAxis(mouseScrollWheelAxisName);
                    if (this.mouseScroll != mouseScroll)
                    {
                        this.mouseScroll = mouseScroll;
                        CallMouseHandler(new Event(this.mousePos, this.mouseScroll, (Button) this.mouseButtons));
                    }

                    // Hold events go to buttons that were down in the previous state, before this
                    // frame's presses are merged in, so a new press gets Down this frame and Hold
                    // from the next.
                    if (this.mouseButtons != 0)
                    {
                        var mouseButtonsMask = 1;
                        for (var butIndex = 0; butIndex < 3; butIndex++, mouseButtonsMask <<= 1)
                        {
                            if ((this.mouseButtons & mouseButtonsMask) == 0)
                                continue;
                            CallMouseHandler(new Event(EventType.MouseButtonHold, this.mousePos, (Button) mouseButtonsMask, (Button) mouseButtons));
                        }
                    }

                    if (this.mouseButtons != mouseButtons)
                    {
                        // Example: previous mask Left (1), now Right (2), XOR is 3; Left is
                        // skipped here because it is not held now, while Right is added to the
                        // field and gets a Down event.
                        var downDirtyButtons = (this.mouseButtons ^ mouseButtons);
                        var mouseButtonsMask = 1;
                        for (var butIndex = 0; butIndex < 3; butIndex++, mouseButtonsMask <<= 1)
                        {
                            if ((downDirtyButtons & mouseButtonsMask) == 0)
                                continue;
                            if ((mouseButtons & mouseButtonsMask) == 0)
                                continue;
                            this.mouseButtons |= mouseButtonsMask;
                            CallMouseHandler(new Event(EventType.MouseButtonDown, this.mousePos, (Button) mouseButtonsMask, (Button) mouseButtons));
                        }
                    }
                }


                // Runs even when blocked, so a button recorded as down is still reported released.
                // Continuing the example, field 3 against current 2 leaves Left, which is cleared
                // and gets an Up event.
                if (this.mouseButtons != mouseButtons)
                {
                    var upDirtyButtons = (this.mouseButtons ^ mouseButtons);
                    var mouseButtonsMask = 1;
                    for (var butIndex = 0; butIndex < 3; butIndex++, mouseButtonsMask <<= 1)
                    {
                        if ((upDirtyButtons & mouseButtonsMask) == 0)
                            continue;
                        if ((mouseButtons & mouseButtonsMask) != 0)
                            continue;
                        this.mouseButtons &= ~mouseButtonsMask;
                        CallMouseHandler(new Event(EventType.MouseButtonUp, this.mousePos, (Button) mouseButtonsMask, (Button) mouseButtons));
                    }
                }
            }

            private void CallMouseHandler(Mouse.Event ev)
            {
                // Iterates a copy, so handlers may subscribe or unsubscribe during dispatch; the
                // first handler that marks the event handled stops the rest.
                foreach (var handler in subscribedMouse.ToArray())
                {
                    handler.HandleEvent(ev);
                    if (ev.IsHandled)
                        break;
                }
            }

            #region Implementation of InputSubSystem

            void InputSubSystem.Unsubscribe(InputEventTarget target)
            {
                var mouseEventTarget = target as EventTarget;
                if (mouseEventTarget != null)
                    Unsubscribe(mouseEventTarget);
            }

            /// <summary>
            /// The routine update never runs blocked; blocked mode needs a direct call to
            /// UpdateMouse(true).
            /// </summary>
            void InputSubSystem.Update()
            {
                UpdateMouse(false);
            }

            #endregion
        }


        /// <summary>
        /// Bit values match the masks built in UpdateMouse and walked by its loops, which cover
        /// exactly these three bits.
        /// </summary>
        [Flags]
        public enum Button
        {
            None = 0,
            Left = 1 << 0,
            Right = 1 << 1,
            Mid = 1 << 2
        }

        [Flags]
        public enum EventType
        {
            MouseButtonDown = 1 << 0,
            MouseButtonHold = 1 << 1,
            MouseButtonUp = 1 << 2,
            MouseMove = 1 << 3,
            MouseWheel = 1 << 4
        }
    }
}
