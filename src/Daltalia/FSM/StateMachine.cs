/*
 * Runs a hierarchical state machine whose root holder owns the active states, which are created
 * from InitState attributes on the machine and on each state. Events are queued and drained by
 * ProcessEvent; a nested ProcessEvent call only enqueues, so the outermost call delivers
 * everything in order. Transit exits the substates at the target's position under the target's
 * context and saves what it exited as history. It then recreates the target, reusing a remembered
 * instance when one matches. Events a state defers wait in a separate queue and are re-queued
 * after each transit; exceptions become HandlerException events, and an unhandled one terminates
 * the machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Daltalia.FSM
{
	public class StateMachine : IContext
	{
		/// <summary>
		/// Exit snapshots taken by TransitTo; one is consumed when a later transit targets a type
		/// that its State is an instance of.
		/// </summary>
		private readonly List<HistoryItem> history = new List<HistoryItem>();
		private readonly StateHolder root = new StateHolder(null);
		private readonly Queue<Event> eventQueue = new Queue<Event>();
		private readonly Queue<Event> deferedEventQueue = new Queue<Event>();
		private readonly Queue<Action> asyncQueue = new Queue<Action>();

		private CreateStateStrategy createStateStrategy;

		/// <summary>
		/// terminated starts true, so SendEvent drops any event sent before Initialize.
		/// </summary>
		private bool
			recurciveTransitCheck,
			stateGuard,
			terminated = true,
			processEvents;

		public bool Terminated 
		{
			get { return terminated; }
		}

		public IEnumerable<State> ActiveStates
		{
			get { return root.ActiveStates; }
		}

		public StateMachine()
		{
			createStateStrategy = new CreateStateStrategyDefault();
		}

		public void SetCreateStateStrategy(CreateStateStrategy createStateStrategy)
		{
			this.createStateStrategy = createStateStrategy;
		}

		public T GetActiveState<T>() where T : State
		{
			return ActiveStates.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The machine is the outermost context, so it has no enclosing one.
		/// </summary>
		public IContext GetContext()
		{
			return null;
		}

		public StateMachine GetOutermostContext()
		{
			return this;
		}

		public void Initialize()
		{
			if (LogEvent != null)
			{
				LogEvent("Initialize " + this);
			}
			
			terminated = false;
			OnInitialize();

			// Top-level states come from InitState attributes on the concrete machine type;
			// positions with no attribute hold null and are skipped.
			var types = GetInitStates(GetType());
			var history = new HistoryItem();
			foreach (var t in types)
			{
				if (t != null)
					CreateState(root, history, t, null);
			}
		}

        public void Terminate()
        {
            // Further calls do nothing once the machine is terminated.
            if (Terminated)
                return;

            terminated = true;
            if (LogEvent != null)
            {
                LogEvent("Terminate " + this);
            }
            

            OnTerminate();
            foreach (var historyItem in history)
            {
                historyItem.Clear();
            }
            history.Clear();

            // Root states are released before the holder list is cleared, and queued and deferred
            // events are dropped, so none of them reach a state after termination.
            root.Release();
            root.Substates.Clear();
            eventQueue.Clear();
            deferedEventQueue.Clear();
        }

		public event Action<string> LogEvent;

		public void PostEvent(Event ev)
		{
			eventQueue.Enqueue(ev);
		}

		public void ProcessEvent(Event ev)
		{
			PostEvent(ev);
			// A call made while events are already being drained only enqueues; the outer loop
			// reaches the event later.
			if (processEvents) return;
			processEvents = true;
			try
			{
				ProcessQueuedEvents();
				ProcessAsyncQueue();
			}
			finally
			{
				// Reset in finally so an exception from a handler does not leave later calls stuck
				// in enqueue-only mode.
				processEvents = false;
			}
		}

		public ReactionResult Transit(System.Type stateType, object startParams)
		{
			// A transit started from inside another transit is refused and logged rather than
			// nested.
			if (recurciveTransitCheck)
			{
				Debug.LogError("Recursive transit to " + stateType.FullName);
				return ReactionResult.DiscardEvent;
			}
			try
			{
				recurciveTransitCheck = true;
				TransitTo(stateType, startParams);
			}
			finally
			{
				recurciveTransitCheck = false;
			}

			// After the state change, deferred events go back to the main queue so the new states
			// get a chance to handle them.
			while (deferedEventQueue.Count > 0)
			{
				eventQueue.Enqueue(deferedEventQueue.Dequeue());
			}

			// Always DiscardEvent, whether or not the transit succeeded, because TransitTo reports
			// failures through OnException.
			return ReactionResult.DiscardEvent;
		}

		public ReactionResult Transit<T>(object startParams) where T : State
		{
			return Transit(typeof(T), startParams);
		}

		public virtual void OnException(string metod, Exception exception)
		{
			// The failure becomes an event so that states can react to it; if no state consumes
			// it, HandleUnconsumedEvent terminates the machine.
			ProcessEvent(new State.HandlerException(metod, exception));
		}

		protected virtual void OnInitialize()
		{ }

		protected virtual void OnTerminate()
		{ }

		protected virtual void HandleUnconsumedEvent(Event ev)
		{
			var exEvent = ev as State.HandlerException;
			if (exEvent != null)
			{
                Debug.LogError(string.Format("Exception in {0}:{1} {2}\n{3}", this, exEvent.Metod, exEvent.Exception, exEvent.Exception.StackTrace));
				Terminate();
				return;
			}

			// Any other event that no state consumed is only logged.
			if (LogEvent != null)
			{
				LogEvent("UnconsumedEvent " + ev);
			}
		}

		private void ProcessQueuedEvents()
		{
			while (eventQueue.Count > 0)
			{
				var ev = eventQueue.Dequeue();
				SendEvent(ev);
			}
		}

		private void ProcessAsyncQueue()
		{
			while (asyncQueue.Count > 0)
			{
				var task = asyncQueue.Dequeue();
				task();
			}
		}

		private void SendEvent(Event ev)
		{
			if (Terminated)
			{
				if (LogEvent != null)
				{
					LogEvent(string.Format("SendEvent {0} failed, sm is terminated now", ev));
				}
				return;
			}

			if (LogEvent != null)
			{
				LogEvent("SendEvent " + ev);
			}
			
			var result = root.SendEvent(ev);
			// DeferEvent parks the event until the next Transit re-queues it; ForwardEvent from
			// the root means no state consumed it.
			if (result == ReactionResult.DeferEvent)
			{
				deferedEventQueue.Enqueue(ev);
			}

			if (result != ReactionResult.ForwardEvent)
			{
				return;
			}


			HandleUnconsumedEvent(ev);
		}

		private void TransitTo(System.Type type, object startParams)
		{
			try
			{
				if (!typeof(State).IsAssignableFrom(type))
				{
					throw new TransitException(string.Format("Type '{0}' not a State type", type.Name));
				}

				// If an active holder of the target type already exists, the transit does nothing,
				// and its start params are ignored.
				if (root.FindContext(type) != null)
				{
					return; // translation from the current state to the current state
				}

				// The new state is placed under the active holder of its declared context type, at
				// its declared position.
				var contextType = State.GetStateContext(type);
				var holder = root.FindContext(contextType);
				if (holder == null)
				{
					throw new TransitException(
						string.Format("Cannot find context {0} for state {1}", contextType.Name, type.Name));
				}


				// Exiting runs under GuardExecute, so a nested exit is refused; the exited subtree
				// is kept as history only when the snapshot is not empty.
				GuardExecute(() =>
				{
					HistoryItem exitHistory = new HistoryItem();
					holder.SubstateExit(ref exitHistory, State.GetStatePosition(type));
					if (!exitHistory.Empty)
					{
						history.Add(exitHistory);
					}
				});

				var historyItem = new HistoryItem();
				// The first history entry whose State is an instance of the target type is taken
				// and removed; the break right after Remove keeps the enumerator from advancing
				// over the changed list.
				foreach (var item in history)
				{
					if (!type.IsInstanceOfType(item.State))
					{
						continue;
					}
					history.Remove(item);
					historyItem = item;
					break;
				}

				CreateState(holder, historyItem, type, startParams);

				// Outside ProcessEvent nothing else would drain the queue, so events posted during
				// the new states' Enter are delivered here; the recursion flag is cleared first so
				// that those events may trigger transits of their own.
				if (!processEvents)
				{
					recurciveTransitCheck = false;
					ProcessQueuedEvents();
				}
			}
			catch (Exception ex)
			{
				OnException("TransitTo", ex);
			}
		}

		/// <summary>
		/// Builds a list indexed by state position. For example, InitState attributes for positions
		/// 0 and 2 give [A, null, C]; a later attribute for the same position overwrites an earlier
		/// one.
		/// </summary>
		private List<System.Type> GetInitStates(System.Type type)
		{
			object[] attrs = type.GetCustomAttributes(typeof(InitState), false);
			var inits = new List<System.Type>();

			foreach (InitState attr in attrs)
			{
				var stateType = attr.StateType;
				var index = State.GetStatePosition(stateType);
				while (index >= inits.Count)
				{
					inits.Add(null);
				}
				inits[index] = stateType;
			}
			
			return inits;
		}
		
		private void CreateState(StateHolder holder, HistoryItem history, System.Type type, object startParams)
		{
			// A state remembered in history is reused as is; only new instances go through the
			// strategy and get subscribed to the machine's current LogEvent handlers.
			State state = history.Get(type);
			
			if (state == null)
			{
				state = createStateStrategy.CreateState(type);
   				state.LogEvent += LogEvent;
			}
			
			try
			{
				// StartParams is set by reflection through a public property of that name; any
				// failure, including a missing property, becomes a SetStartParamsException
				// carrying the original message.
				if (startParams != null)
				{
					var prop = state.GetType().GetProperty("StartParams");
					if (prop == null)
					{
						throw new ArgumentException("Must has pablic property StartParams");
					}
					prop.SetValue(state, startParams, null);
				}
			}
			catch (Exception ex)
			{
				throw new SetStartParamsException(string.Format("Can't set start params to state {0} : {1}", state, ex.Message));
			}

			var substate = holder.AddState(state, State.GetStatePosition(type));
			// States at root level get the machine as their context; nested states get their
			// parent state.
			if (holder.State == null)
			{
				state.Enter(this);
			}
			else
			{
				state.Enter(holder.State);
			}

			// Initial substates are built recursively; at each position, the instance that history
			// recorded for this type is preferred over the InitState default.
			var init = GetInitStates(state.GetType());
			for (int i = 0; i < init.Count; i++)
			{
				var initType = init[i];
				if (initType == null)
				{
					continue;
				}

				var h = history.Get(type, i);
				CreateState(substate, history, h != null ? h.GetType() : initType, null);
			}
		}

		private void GuardExecute(Action del)
		{
			// A nested call is logged and skipped, not queued.
			if (stateGuard)
			{
				Debug.LogError("Guard check fail");
				return;
			}

			stateGuard = true;
			try
			{
				del();
			}
			finally
			{
				stateGuard = false;
			}
		}
	}
}
