/*
 * While Active, marks mouse events as handled whenever touch input is in progress or has just
 * ended, so touches are not also seen as mouse input. Each touch event resets a two-update
 * countdown, and Update counts it down only once no fingers are down.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Daltalia.DependencyInjection;

namespace Daltalia.Input
{
    [UsedImplicitly]
    public class TouchBlockMouseFilterImplementation : TouchBlockMouseFilter, Mouse.EventTarget, Touches.EventTarget
    {
        private InputSystem inputSystem;
        private bool active;
        private int blockCounter;
        private readonly List<int> touches = new List<int>();

        /// <summary>
        /// Must run before Active is set to true, because the setter subscribes through
        /// inputSystem.
        /// </summary>
        [InjectMethod]
        void Init(InputSystem inputSystem, UpdateManager updateManager)
        {
            this.inputSystem = inputSystem;
            updateManager.UpdateAdd(Update);
            
        }

        public bool Active
        {
            get { return active; }
            // Setting the same value again returns early, so subscriptions are never doubled or
            // removed twice.
            set
            {
                if (active == value)
                    return;

                active = value;

                if (active)
                {
                    inputSystem.Subscribe((Mouse.EventTarget) this);
                    inputSystem.Subscribe((Touches.EventTarget) this);
                }
                else
                {
                    inputSystem.Unsubscribe((Mouse.EventTarget) this);
                    inputSystem.Unsubscribe((Touches.EventTarget) this);
                }
                
            }
        }

        public void HandleEvent(Touches.Event ev)
        {
            blockCounter = 2;

            if (ev.Touch.Phase == Touches.Phase.Began)
            {
                touches.Add(ev.Touch.FingerId);
            } else if (ev.Touch.Phase == Touches.Phase.Ended || ev.Touch.Phase == Touches.Phase.Canceled)
            {
                touches.Remove(ev.Touch.FingerId);
            }
        }

        public void HandleEvent(Mouse.Event ev)
        {
            if (active && blockCounter > 0)
                ev.MarkHandled();
        }

        /// <summary>
        /// When the last finger ends, the counter is set to 2; the next two updates with no fingers
        /// bring it to 0, after which mouse events pass again.
        /// </summary>
        private void Update()
        {
            if (blockCounter > 0 && touches.Count == 0)
                blockCounter--;

        }
    }
}
