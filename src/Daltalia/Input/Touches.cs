/*
 * Collects touches from one or more sources each frame and dispatches them as events.
 * TouchesManagerImpl asks each injected sub-manager, such as UnityTouchesManagerImpl, to refresh,
 * then gathers their touches into one list. SubSystem.Update calls the touches manager's Update
 * and offers every touch to subscribers, each of which may be limited to one finger id. Each touch
 * goes down the subscriber list separately, and a handler that marks its event handled stops
 * delivery of that touch only.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Misc;
using Touch = Daltalia.Input.Touches.Touch;

namespace Daltalia.Input
{
    public static partial class Touches
    {
        public interface EventTarget : InputEventTarget
        {
            void HandleEvent(Event ev);
        }

        public enum Phase
        {
            Began,
            Moved,
            Stationary,
            Ended,
            Canceled
        }

        public interface TouchesManagerData
        {
            IEnumerable<Touch> FrameTouches { get; }
        }

        public interface TouchesManagerBase : TouchesManagerData
        {
            void Update();
        }

        public class UnityTouchesManagerImpl : TouchesSubManager
        {
            /// <summary>
            /// Rebuilt from scratch on each Update; FrameTouches exposes this same list, so callers
            /// see it change on the next update.
            /// </summary>
            private readonly List<Touch> currentTouches = new List<Touch>();

            #region Implementation of TouchesManagerBase

            public IEnumerable<Touch> FrameTouches
            {
                get { return currentTouches; }
            }

            public void Update()
            {
                currentTouches.Clear();
                // Reads the Unity touch array by index and copies each touch into a read-only
                // Touch with the translated phase.
                for (var index = 0; index < UnityEngine.Input.touchCount; index++)
                {
                    var touch = UnityEngine.Input.touches[index];
                    var ourPhase = EncodePhase(touch.phase);
                    currentTouches.Add(new Touch(touch.fingerId, touch.position, touch.deltaPosition, touch.deltaTime, touch.tapCount, ourPhase));
                }
            }

            #endregion

            private static Phase EncodePhase(TouchPhase touchPhase)
            {
                switch (touchPhase)
                {
                    case TouchPhase.Began:
                        return Phase.Began;
                    case TouchPhase.Moved:
                        return Phase.Moved;
                    case TouchPhase.Stationary:
                        return Phase.Stationary;
                    case TouchPhase.Ended:
                        return Phase.Ended;
                    case TouchPhase.Canceled:
                        return Phase.Canceled;
                    // Any phase outside the five mapped values is treated as Canceled.
                    default:
                        return Phase.Canceled;
                }
            }
        }

        public class TouchesManagerImpl : TouchesManager
        {
            /// <summary>
            /// Defaults to an empty array, so with no registered sub-managers Update yields no
            /// touches.
            /// </summary>
            [Inject]
            private readonly TouchesSubManager[] subManagers = new TouchesSubManager[0];

            private readonly List<Touch> currentTouches = new List<Touch>();

            #region Implementation of TouchesManagerBase

            public IEnumerable<Touch> FrameTouches
            {
                get { return currentTouches; }
            }

            public void Update()
            {
                // Sub-managers update in array order and their touches are appended in that same
                // order; the combined list is cleared first, so only this frame's touches remain.
                currentTouches.Clear();
                foreach (var subManager in subManagers)
                {
                    subManager.Update();
                    currentTouches.AddRange(subManager.FrameTouches);
                }
            }

            #endregion
        }

        public class Event : InputEventBase
        {
            private readonly Touch touch;

            public Event(Touch touch)
            {
                this.touch = touch;
            }

            public Touch Touch
            {
                get { return touch; }
            }
        }

        public class Touch
        {
            private readonly Vector2 deltaPosition;
            private readonly float deltaTime;
            private readonly int fingerId;
            private readonly Phase phase;
            private readonly Vector2 position;
            private readonly int tapCount;

            public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, float deltaTime, int tapCount, Phase phase)
            {
                this.fingerId = fingerId;
                this.position = position;
                this.deltaPosition = deltaPosition;
                this.deltaTime = deltaTime;
                this.tapCount = tapCount;
                this.phase = phase;
            }

            public Vector2 DeltaPosition
            {
                get { return deltaPosition; }
            }

            public float DeltaTime
            {
                get { return deltaTime; }
            }

            public int FingerId
            {
                get { return fingerId; }
            }

            public Phase Phase
            {
                get { return phase; }
            }

            public Vector2 Position
            {
                get { return position; }
            }

            public int TapCount
            {
                get { return tapCount; }
            }
        }

        [SubSystemPriority(-1)]
        public class SubSystem : InputSubSystem
        {
            /// <summary>
            /// Optional finger filter per target; targets absent from this map receive every touch.
            /// </summary>
            private readonly Dictionary<InputEventTarget, int> fingerIds = new Dictionary<InputEventTarget, int>();
            private readonly CustomSortedList<EventTarget, int> subscribedTouches = new CustomSortedList<EventTarget, int>();

            [Inject]
            private readonly HandlersPriorityManager priorityManager;

            [Inject]
            private readonly TouchesManager touchesManager;

            /// <summary>
            /// Leaves in place any finger filter recorded by an earlier Subscribe call.
            /// </summary>
            public void Subscribe(EventTarget target)
            {
                var priority = priorityManager.GetHandlerPriority<Event>(target);
                subscribedTouches.Add(target, priority);
            }

            public void Subscribe(EventTarget target, int fingerId)
            {
                var priority = priorityManager.GetHandlerPriority<Event>(target);
                subscribedTouches.Add(target, priority);
                // A repeated call replaces the target's previous finger id.
                fingerIds[target] = fingerId;
            }

            public void Unsubscribe(EventTarget target)
            {
                subscribedTouches.RemoveItem(target);
                fingerIds.Remove(target);
            }

            #region Implementation of InputSubSystem

            void InputSubSystem.Unsubscribe(InputEventTarget target)
            {
                var touchesTarget = target as EventTarget;
                if (touchesTarget != null)
                    Unsubscribe(touchesTarget);
            }

            /// <summary>
            /// Touches must be refreshed before FrameTouches is read, because the manager rebuilds
            /// its list in Update.
            /// </summary>
            void InputSubSystem.Update()
            {
                touchesManager.Update();
                var currentTouches = touchesManager.FrameTouches;
                foreach (var touch in currentTouches)
                {
                    // A copy of the subscriber list is iterated, so handlers can unsubscribe while
                    // a touch is being delivered.
                    foreach (var eventTarget in subscribedTouches.ToArray())
                    {
                        int fingerId;
                        if (fingerIds.TryGetValue(eventTarget, out fingerId))
                        {
                            if (touch.FingerId != fingerId)
                                continue;
                        }
                        // Each target gets a fresh event, so handled state never carries over
                        // between targets; a handled event ends delivery of the current touch
                        // only, and the next touch starts again from the first subscriber.
                        var ev = new Touches.Event(touch);
                        eventTarget.HandleEvent(ev);
                        if (ev.IsHandled)
                            break;
                    }
                }
            }

            #endregion
        }
    }
}
