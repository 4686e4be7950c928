/*
 * Tests a hierarchical state machine built from nested state classes. Machine starts in Top and
 * its initial child A; B keeps history and has its own initial child; C transits on from an event
 * it posts on entry. Each OnEvent overload handles one event type and returns a reaction: discard,
 * forward to the parent, defer, or transit. Handlers write to the shared static Log, which Create
 * clears after initialization so only the test's own steps are recorded. States are created
 * through the container's CreateStateStrategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daltalia.DependencyInjection;
using Daltalia.FSM;
using Xunit;

namespace Game.Tests.FSM
{
    public class StateMachineTests
    {
        /// <summary>
        /// Shared by every test in the class; handlers append to it and Create clears it.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        public class Ping : Event { }
        public class Later : Event { }
        public class Go : Event { }

        [InitState(typeof(Top))]
        public class Machine : StateMachine { }

        [InitState(typeof(A))]
        public class Top : State<Machine>
        {
            protected override void OnRelease() { Log.Add("release Top"); }
            ReactionResult OnEvent(Ping e) { Log.Add("Top ping"); return DiscardEvent(); }
            /// <summary>
            /// Receives the report when a child's handler throws, as A's Ping handler does; Metod
            /// names the failing handler.
            /// </summary>
            ReactionResult OnEvent(State.HandlerException e) { Log.Add("caught " + e.Metod); return DiscardEvent(); }
        }

        public class A : State<Machine, Top>
        {
            ReactionResult OnEvent(Later e) { Log.Add("A later"); return DiscardEvent(); }
            /// <summary>
            /// Throws so the fault test can check that the failure reaches Top as a
            /// HandlerException instead of escaping ProcessEvent.
            /// </summary>
            ReactionResult OnEvent(Ping e) { throw new InvalidOperationException("boom"); }
        }

        /// <summary>
        /// With SimpleHistory, re-entering B restores its last active child in place of B1, as the
        /// history asserts show.
        /// </summary>
        [SimpleHistory, InitState(typeof(B1))]
        public class B : State<Machine, Top>
        {
            public object StartParams { get; set; }
            protected override void OnRelease() { Log.Add("release B"); }
            ReactionResult OnEvent(Ping e) { Log.Add("B forwards"); return ForwardEvent(); }
            ReactionResult OnEvent(Later e) { return DeferEvent(); }
            ReactionResult OnEvent(Go e) { return Transit<A>(); }
        }

        public class B1 : State<Machine, B> { }

        // Posts an event on entry whose handler transits on.
        public class C : State<Machine, Top>
        {
            protected override void OnEnter() { PostEvent(new Go()); }
            ReactionResult OnEvent(Go e) { return Transit<A>(); }
        }

        [SimpleHistory]
        public class B2 : State<Machine, B>
        {
            protected override void OnRelease() { Log.Add("release B2"); }
        }

        static Machine Create(Action<string> log = null)
        {
            var container = new UnityContainer();
            container.Init();
            var machine = new Machine();
            if (log != null)
                machine.LogEvent += log;
            // The strategy is set before Initialize, which creates the initial states through it.
            machine.SetCreateStateStrategy((CreateStateStrategy) container.Resolve(typeof(CreateStateStrategy)));
            machine.Initialize();
            // Clearing after Initialize drops anything logged while the initial states were
            // entered.
            Log.Clear();
            return machine;
        }

        [Fact]
        public void TransitsWithParamsHandlesEventsAndKeepsHistory()
        {
            var machine = Create();
            Assert.Equal(new[] { typeof(Top), typeof(A) }, machine.ActiveStates.Select(s => s.GetType()));

            machine.Transit<B>("params");
            var b = machine.GetActiveState<B>();
            Assert.Equal("params", b.StartParams);
            // B1 is entered through B's InitState attribute, and its Context is its parent B.
            Assert.Same(b, machine.GetActiveState<B1>().Context);

            machine.ProcessEvent(new Ping());   // innermost first: B forwards, Top handles
            machine.ProcessEvent(new Later());  // B defers it; after the transit A gets it
            machine.ProcessEvent(new Go());
            // Later, deferred while in B, was replayed after the Go transit, so A handled it.
            Assert.Equal(new[] { "B forwards", "Top ping", "A later" }, Log);
            Assert.IsType<A>(machine.ActiveStates.Last());

            machine.Transit<B>(null);
            machine.Transit<B2>(null);
            var b2 = machine.GetActiveState<B2>();
            machine.Transit<A>(null);
            machine.Transit<B>(null);
            // History kept both the B and B2 instances, so B1 was not entered again.
            Assert.Same(b, machine.GetActiveState<B>());
            Assert.Same(b2, machine.GetActiveState<B2>());
            Assert.Null(machine.GetActiveState<B1>());

            machine.Transit<C>(null);   // the event posted on entry is handled once the transit is done
            Assert.IsType<A>(machine.ActiveStates.Last());
        }

        [Fact]
        public void HandlerFaultsAreReportedAndLeaveTheMachineUsable()
        {
            bool fail = true;
            var machine = Create(message =>
            {
                // Throws only on the first exit message, so one transit fails and later ones run
                // normally.
                if (fail && message.StartsWith("Exit "))
                {
                    fail = false;
                    throw new InvalidOperationException("exit log");
                }
            });

            machine.ProcessEvent(new Ping());
            Assert.Contains("caught OnEvent(" + typeof(Ping) + ")", Log);

            machine.Transit<B>(null);   // the exit step throws: reported, the guard is released
            Assert.IsType<A>(machine.ActiveStates.Last());
            machine.Transit<B>(null);
            machine.Transit<B2>(null);
            Assert.IsType<B2>(machine.ActiveStates.Last());

            machine.Transit<A>(null);   // B and B2 go to the history
            Log.Clear();
            // Terminate releases the active states and also the ones held in history.
            machine.Terminate();
            Assert.Contains("release B", Log);
            Assert.Contains("release B2", Log);
            Assert.True(machine.Terminated);
            Assert.Empty(machine.ActiveStates);
            // A terminated machine can be initialized again and starts in Top and A.
            machine.Initialize();
            Assert.Equal(new[] { typeof(Top), typeof(A) }, machine.ActiveStates.Select(s => s.GetType()));
        }
    }
}
