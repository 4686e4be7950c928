/*
 * Checks how the input system dispatches events: events from the mouse, keyboard, axes, virtual
 * buttons and touches reach subscribed targets in the order of the handler priority table and stop
 * at the first target that marks them handled. Probe subclasses log each delivery as the event
 * kind plus the first letter of their class into a shared list, and Kind joins the entries of one
 * kind in arrival order. Most tests build their own UnityContainer with NewContainer, which a
 * Frames component updates every frame, and set device state through InputHost before
 * EngineHost.RunFrame. Other tests cover the saved priority file and its refresher, the
 * touch-blocks-mouse filter, JSON bindings that call Pilot's action handlers, and subscription
 * edge cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;
using Daltalia.Input;
using UnityEngine;
using Xunit;
using Touch = UnityEngine.Touch;

namespace Game.Tests.Input
{
    // Logs every input event it gets as kind + tag ("MF": mouse event to First), runs OnEvent, marks it handled if Handles.
    public class Probe : Mouse.EventTarget, Keyboard.EventTarget, Axis.EventTarget, VirtualButtons.EventTarget, Touches.EventTarget
    {
        /// <summary>
        /// Shared by all probes in a test, so it records the delivery order across targets.
        /// </summary>
        public List<string> Log;
        public bool Handles;
        public Action<InputEventBase> OnEvent;
        /// <summary>
        /// Names of the mouse event types received, used by the test that expects Down, Hold and
        /// Up.
        /// </summary>
        public readonly List<string> MouseEvents = new List<string>();

        void Got(InputEventBase ev, string kind)
        {
            // GetType().Name[0] is the first letter of the concrete subclass, F, S or T, so the
            // entry for a key event to Second is "KS".
            Log.Add(kind + GetType().Name[0]);
            if (OnEvent != null) OnEvent(ev);
            // Marking the event handled stops it from reaching targets of lower priority.
            if (Handles) ev.MarkHandled();
        }

        public void HandleEvent(Mouse.Event ev) { MouseEvents.Add(ev.EventType.ToString()); Got(ev, "M"); }
        public void HandleEvent(Keyboard.Event ev) { Got(ev, "K"); }
        public void HandleEvent(Axis.Event ev) { Got(ev, "A"); }
        public void HandleEvent(VirtualButtons.Event ev) { Got(ev, "V"); }
        public void HandleEvent(Touches.Event ev) { Got(ev, "T"); }
    }

    /// <summary>
    /// Separate types so each has its own row in the priority table.
    /// </summary>
    public class First : Probe { }
    public class Second : Probe { }
    public class Third : Probe { }

    // The actions the binding files of BindingsInvokeTheirActions join to an axis, a virtual button and touches.
    public class Pilot
    {
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// The value is logged multiplied by 10, so an axis value of 0.5 appears as "Move 5".
        /// </summary>
        [ActionHandler] public void Move(float value) { Calls.Add("Move " + value * 10); }
        [ActionHandler] public void Fast(bool on) { Calls.Add("Fast " + on); }
        [ActionHandler] public void Touched(Touches.Touch touch) { Calls.Add("Touched " + touch.FingerId); }
        [ActionHandler] public void Tapped(Touches.Touch touch) { Calls.Add("Tapped " + touch.FingerId); }
    }

    // Runs a container's UpdateManager each frame, as RootContext does for the program's container.
    public class Frames : MonoBehaviour
    {
        public UnityContainer Container;
        /// <summary>
        /// Passes this component to the container's Update each frame, so the container's input
        /// runs inside EngineHost frames.
        /// </summary>
        void Update() { Container.Update(this); }
    }

    public class InputSystemTests : IDisposable
    {
        /// <summary>
        /// Every event type a Probe handles; Rank sets one priority per type.
        /// </summary>
        static readonly Type[] EventTypes = { typeof(Mouse.Event), typeof(Keyboard.Event), typeof(Axis.Event), typeof(VirtualButtons.Event), typeof(Touches.Event) };
        readonly List<string> log = new List<string>();
        UnityContainer container;

        public void Dispose() { EngineHost.Reset(); }

        /// <summary>
        /// Resolves from the given container or, if none is given, from the one NewContainer built
        /// last.
        /// </summary>
        T Get<T>(UnityContainer from = null) { return (T) (from ?? container).Resolve(typeof(T)); }

        UnityContainer NewContainer()
        {
            // Replaces the test's container, initialises it and attaches a Frames object so the
            // container is updated every frame.
            container = new UnityContainer();
            container.Init();
            new GameObject("frames").AddComponent<Frames>().Container = container;
            return container;
        }

        /// <summary>
        /// Joins the log entries of one kind in arrival order, for example KS then KF give "KSKF".
        /// </summary>
        string Kind(char kind) { return string.Concat(log.Where(entry => entry[0] == kind)); }

        static Touch Finger(int id, TouchPhase phase) { return new Touch { fingerId = id, position = new Vector2(5, 5), phase = phase }; }

        /// <summary>
        /// Gives order[i] priority i for every event type; as the tests show, a lower number is
        /// dispatched first, so the first type listed comes first.
        /// </summary>
        static void Rank(HandlersPriorityManagerExtended table, params Type[] order)
        {
            foreach (var eventType in EventTypes)
                for (var i = 0; i < order.Length; i++)
                    table.SetPriority(order[i], eventType, i);
        }

        [Fact]
        public void EventsOfEveryDeviceReachSubscribersInPriorityOrderAndStopOnceHandled()
        {
            typeof(RootContext).GetField("container", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);   // a fresh start
            new GameObject("root").AddComponent<RootContext>();   // the program's container, updated each frame by RootContext
            var input = Get<InputSystem>(RootContext.GetContainer());
            var table = Get<HandlersPriorityManagerExtended>(RootContext.GetContainer());
            Rank(table, typeof(Second), typeof(First));
            table.SetPriority(typeof(First), typeof(Axis.Event), 0);   // axes the other way round: virtual buttons must not follow them
            table.SetPriority(typeof(Second), typeof(Axis.Event), 1);
            // Both probes write to the same log, so the order between them can be read from it.
            var probes = new Probe[] { new First { Log = log }, new Second { Log = log } };
            foreach (var probe in probes)
            {
                // Each probe subscribes to the mouse, the Space key, the Horizontal axis, every
                // state of Jump, and touches.
                input.Subscribe((Mouse.EventTarget) probe);
                input.Subscribe(probe, KeyCode.Space);
                input.Subscribe(probe, "Horizontal");
                input.Subscribe(probe, "Jump", VirtualButtons.ButtonState.All);
                input.Subscribe((Touches.EventTarget) probe);
            }
            try
            {
                InputHost.SetMousePosition(new Vector3(10, 10, 0));
                InputHost.SetMouseButton(0, true);
                InputHost.SetKey(KeyCode.Space, true);
                InputHost.SetAxis("Horizontal", 1);
                InputHost.SetButton("Jump", true);
                // Every device is active in the same frame, so one frame yields events of all five
                // kinds.
                InputHost.SetTouches(Finger(0, TouchPhase.Began));
                EngineHost.RunFrame();
                Assert.Equal(new[] { "MSMFMSMF", "KSKF", "AFAS", "VSVFVSVF", "TSTF" }, "MKAVT".Select(Kind));   // move+down, down, value, down+hold, began

                log.Clear();
                // Second now handles every event it receives. Where it comes first, First gets
                // nothing; on the axis First comes first, so both still receive it.
                probes[1].Handles = true;
                InputHost.SetTouches(Finger(0, TouchPhase.Moved));
                EngineHost.RunFrame();
                Assert.Equal(new[] { "MS", "KS", "AFAS", "VS", "TS" }, "MKAVT".Select(Kind));   // holds and a move: Second takes them
            }
            finally
            {
                // Unsubscribed in finally because these probes sit on RootContext's container
                // rather than on one from NewContainer.
                foreach (var probe in probes)
                    input.UnsubscribeAll(probe);
            }
        }

        [Fact]
        public void SubscribingAndUnsubscribingDuringDispatch()
        {
            NewContainer();
            var input = Get<InputSystem>();
            Rank(Get<HandlersPriorityManagerExtended>(), typeof(First), typeof(Second), typeof(Third));
            Probe first = new First { Log = log }, second = new Second { Log = log }, third = new Third { Log = log };
            var once = true;
            // First drops its own touch subscription when a touch arrives, and the first time
            // Space arrives it swaps Second for Third.
            first.OnEvent = ev =>
            {
                if (ev is Touches.Event)
                    input.Unsubscribe((Touches.EventTarget) first);   // the next target still gets this touch
                else if (ev is Keyboard.Event && once)
                {
                    once = false;
                    input.Unsubscribe(second, KeyCode.Space);   // both take effect once this key's dispatch is over
                    input.Subscribe(third, KeyCode.Space);
                }
            };
            foreach (var probe in new[] { first, second, third })
                input.Subscribe((Touches.EventTarget) probe);
            input.Subscribe(first, KeyCode.Space);
            input.Subscribe(second, KeyCode.Space);

            InputHost.SetKey(KeyCode.Space, true);
            InputHost.SetTouches(Finger(0, TouchPhase.Began));
            EngineHost.RunFrames(2);
            // The key is held in both frames, so frame one still goes to First and Second, and
            // frame two goes to First and Third.
            Assert.Equal("KFKS" + "KFKT", Kind('K'));
            // In frame one the touch reaches all three targets. Because First unsubscribed during
            // that dispatch, frame two's touch reaches only Second and Third.
            Assert.Equal("TFTSTT" + "TSTT", Kind('T'));
        }

        [Fact]
        public void PriorityTableLoadsChangesSavesAndTheRefresherAddsNewHandlerTypes()
        {
            // Filling the build data folder lets ($builddata) resolve; the priority file is read
            // first and written back in finally, because Save overwrites it.
            Localization.BuildDataFolder.Fill();
            var file = Daltalia.IO.Path.ConvertPath("($builddata)/InputPriority.json");
            var shipped = File.ReadAllText(file);
            try
            {
                NewContainer();
                var table = Get<HandlersPriorityManagerExtended>();
                Assert.Same(table, Get<HandlersPriorityManager>());   // one table for the subsystems and the refresher
                // As loaded from the file, the filter has priority 1 for mouse events.
                Assert.Equal(1, table.GetPriority(typeof(TouchBlockMouseFilterImplementation), typeof(Mouse.Event)));

                table.RemovePriority(typeof(TouchBlockMouseFilterImplementation), typeof(Mouse.Event));
                table.SetPriority(typeof(string), typeof(Mouse.Event), 7);   // no handler of that event there: stale
                // Save followed by ReLoad goes through the file: the removed entry stays gone and
                // the added one keeps priority 7.
                table.Save();
                ((HandlersPriorityManagerExtendedImpl) table).ReLoad();
                Assert.False(table.IsRegistered(typeof(TouchBlockMouseFilterImplementation), typeof(Mouse.Event)));
                Assert.Equal(7, table.GetPriority(typeof(string), typeof(Mouse.Event)));

                // The count is taken before Refresh. Refresh drops the string entry and gives the
                // filter a priority of at least count − 1, and it registers Third for virtual
                // buttons.
                var count = table.GetAllPriorityes().Count();
                Get<InputHandlersRefresher>().Refresh();
                Assert.False(table.IsRegistered(typeof(string), typeof(Mouse.Event)));
                Assert.True(table.GetPriority(typeof(TouchBlockMouseFilterImplementation), typeof(Mouse.Event)) >= count - 1);
                Assert.True(table.IsRegistered(typeof(Third), typeof(VirtualButtons.Event)));   // inherited from Probe

                // A new container reads the table again and agrees with this one on Third's touch
                // priority.
                var saved = Get<HandlersPriorityManager>(NewContainer());
                Assert.Equal(table.GetPriority(typeof(Third), typeof(Touches.Event)), saved.GetPriority(typeof(Third), typeof(Touches.Event)));
            }
            finally
            {
                File.WriteAllText(file, shipped);
            }
        }

        [Fact]
        public void TouchBlockMouseFilterSwallowsMouseEventsForTwoFramesAfterTheLastTouch()
        {
            NewContainer();
            var filter = Get<TouchBlockMouseFilter>();
            var table = Get<HandlersPriorityManagerExtended>();
            // At priority 0 the filter runs before First, at priority 1, so a swallowed mouse
            // event never reaches First.
            table.SetPriority(typeof(TouchBlockMouseFilterImplementation), typeof(Mouse.Event), 0);
            table.SetPriority(typeof(First), typeof(Mouse.Event), 1);
            filter.Active = true;
            Get<InputSystem>().Subscribe((Mouse.EventTarget) new First { Log = log });

            var frames = new List<int>();
            for (var frame = 0; frame < 5; frame++)
            {
                // Frame 0 begins a touch, frame 1 ends it, and later frames have none. The mouse
                // moves every frame, so each frame has a mouse move to count.
                InputHost.SetTouches(frame == 0 ? new[] { Finger(3, TouchPhase.Began) } : frame == 1 ? new[] { Finger(3, TouchPhase.Ended) } : null);
                InputHost.SetMousePosition(new Vector3(frame + 1, 0, 0));
                log.Clear();
                EngineHost.RunFrame();
                frames.Add(log.Count);
            }
            Assert.Equal(new[] { 0, 0, 0, 1, 1 }, frames);   // held, ended, one more frame, then mouse moves pass

            // Once switched off, the filter lets the mouse move through even while a touch has
            // just begun.
            filter.Active = false;
            InputHost.SetTouches(Finger(4, TouchPhase.Began));
            InputHost.SetMousePosition(new Vector3(9, 0, 0));
            log.Clear();
            EngineHost.RunFrame();
            Assert.Single(log);
        }

        [Fact]
        public void BindingsInvokeTheirActionsThroughTheActionsSystem()
        {
            var group = Daltalia.IO.Path.ConvertPath("($builddata)/TypedSerialization/InputTests");
            Directory.CreateDirectory(group);
            // The typeName is Pilot's full name qualified with the Game.Tests assembly, so each
            // binding resolves to Pilot's handlers.
            var type = "\"typeName\": \"" + typeof(Pilot).FullName + ", Game.Tests\"";
            File.WriteAllText(group + "/AxisActionBinding.json", "[{" + type + ", \"actionName\": \"Move\", \"axisName\": \"Horizontal\", \"sendEachFrame\": true, \"priority\": 0}]");
            File.WriteAllText(group + "/VirtualButtonActionBinding.json", "[{" + type + ", \"actionName\": \"Fast\", \"buttonName\": \"Jump\", \"eventType\": \"UpDown\", \"priority\": 0}]");
            // A second raw-touch binding with the same priority is refused with a warning.
            File.WriteAllText(group + "/RawTouchActionBinding.json", "[{" + type + ", \"actionName\": \"Touched\", \"priority\": 5}, {" + type + ", \"actionName\": \"Tapped\", \"priority\": 5}]");
            try
            {
                NewContainer();
                var pilot = new Pilot();
                Get<ActionsManager>().Subscribe(pilot);

                InputHost.SetAxis("Horizontal", 0.5f);
                InputHost.SetButton("Jump", true);
                InputHost.SetTouches(Finger(2, TouchPhase.Began));
                EngineHost.RunFrame();
                // Sorted so the order between bindings does not matter. The first frame gives Fast
                // True, Move 5 (0.5 × 10) and Touched 2, and no Tapped.
                Assert.Equal(new[] { "Fast True", "Move 5", "Touched 2" }, pilot.Calls.OrderBy(call => call));

                pilot.Calls.Clear();
                // In the second frame, releasing Jump gives Fast False. An axis at 0 gives no Move
                // despite sendEachFrame, and no touches give no call.
                InputHost.SetAxis("Horizontal", 0);
                InputHost.SetButton("Jump", false);
                InputHost.SetTouches();
                EngineHost.RunFrame();
                Assert.Equal(new[] { "Fast False" }, pilot.Calls);
            }
            finally
            {
                Directory.Delete(group, true);
            }
        }

        [Fact]
        public void MouseButtonHeldBeforeTheFirstUpdateStillGivesDownHoldUp()
        {
            InputHost.SetMouseButton(0, true);
            EngineHost.RunFrames(2);   // pressed before the input system runs
            // The container is created while the button is already down, so its first frame must
            // still begin with MouseButtonDown.
            NewContainer();
            var probe = new First { Log = log };
            Get<InputSystem>().Subscribe((Mouse.EventTarget) probe);
            EngineHost.RunFrame();
            InputHost.SetMouseButton(0, false);
            EngineHost.RunFrame();
            Assert.Equal(new[] { "MouseButtonDown", "MouseButtonHold", "MouseButtonUp" }, probe.MouseEvents);
        }

        [Fact]
        public void AVirtualButtonStillReachesATargetThatLeftAnotherButton()
        {
            NewContainer();
            var probe = new First { Log = log };
            var input = (InputSystemImpl) Get<InputSystem>();
            input.Subscribe(probe, "Jump", VirtualButtons.ButtonState.Down);
            input.Subscribe(probe, "Fire", VirtualButtons.ButtonState.Down);
            // Leaving Fire must leave the Jump subscription in place, so the Jump press reaches
            // First once.
            input.Unsubscribe((VirtualButtons.EventTarget) probe, "Fire");
            InputHost.SetButton("Jump", true);
            EngineHost.RunFrame();
            Assert.Equal("VF", Kind('V'));
        }
    }
}
