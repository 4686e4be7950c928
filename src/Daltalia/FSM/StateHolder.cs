/*
 * Tree node of active states. Each holder has its own state, which may be null, and children
 * indexed by Parallel slot, with null for empty slots. Events go to the deepest states first and
 * bubble up while results are ForwardEvent. Exit walks children before the parent, releasing
 * states or moving those marked SimpleHistory into a HistoryItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Daltalia.FSM
{
  public class StateHolder
  {
    public readonly State State;
    const BindingFlags EventBindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    /// <summary>
    /// Indexed by slot. Gaps are null and must be skipped by every walk.
    /// </summary>
    public List<StateHolder> Substates = new List<StateHolder>();

    public StateHolder(State state)
    {
      State = state;
    }

    /// <summary>
    /// Buffers reused by every SendEvent call, so no arrays are allocated per event.
    /// </summary>
    readonly Type[] typeList = new Type[1];
    readonly object[] paramFoInvoke = new object[1];

    /// <summary>
    /// Pre-order: this state first, then each child's subtree in slot order.
    /// </summary>
    public IEnumerable<State> ActiveStates
    {
      get
      {
        if (State != null)
          yield return State;
        foreach (var state in Substates)
        {
          if (state != null)
          {
            foreach (var substate in state.ActiveStates)
            {
              yield return substate;
            }
          }
        }
      }
    }

    /// <summary>
    /// Children are released before their parent.
    /// </summary>
    public void Release()
    {
      foreach (var state in Substates)
        if (state != null)
          state.Release();
      if (State != null)
        State.Release();
    }

    /// <summary>
    /// Depth-first search for the first holder whose state is an instance of type. A null type
    /// matches a holder that has no state.
    /// </summary>
    public StateHolder FindContext(Type type)
    {
      if (State == null)
      {
        if (type == null)
          return this;
      }
      else
      {
        if (type.IsInstanceOfType(State))
          return this;
      }

      return Substates
        .Where(substate => substate != null)
        .Select(substate => substate.FindContext(type))
        .FirstOrDefault(result => result != null);
    }

    /// <summary>
    /// Children get the event first, in slot order, and the first result other than ForwardEvent is
    /// returned. Example: child C has no OnEvent for the event and forwards; this holder's OnEvent
    /// returns DiscardEvent, which is returned.
    /// </summary>
    public ReactionResult SendEvent(Event ev)
    {
      foreach (var state in Substates)
      {
        if (state != null)
        {
          var result = state.SendEvent(ev);
          if (result != ReactionResult.ForwardEvent)
            return result;
        }
      }

      if (State == null)
        return ReactionResult.ForwardEvent;

      typeList[0] = ev.GetType();
      paramFoInvoke[0] = ev;

      var eventResult = ReactionResult.DiscardEvent;
      // Looks up a public or non-public instance OnEvent method taking one argument of the event's
      // runtime type. If none is found, the event is forwarded.
      var eventMethod = State.GetType().GetMethod("OnEvent", EventBindingFlags, null, typeList, null);
      if (eventMethod == null)
        return ReactionResult.ForwardEvent;

      // A handler with the wrong return type throws FSMException here, outside the try block.
      if (eventMethod.ReturnType != eventResult.GetType())
        throw new FSMException(string.Format("{0}.OnEvent( {1} ) must have return type ReactionResult, but has {2}",
          State.GetType().Name, ev.GetType().Name, eventMethod.ReturnType));

      try
      {
        eventResult = (ReactionResult) (eventMethod.Invoke(State, paramFoInvoke));
        if (eventResult != ReactionResult.ForwardEvent)
          return eventResult;
      }
      catch (Exception exception)
      {
        // Invoke wraps handler exceptions, so the innermost one is reported. The event is then
        // forwarded to the parent.
        while (exception.InnerException != null)
          exception = exception.InnerException;
        State.OnException(string.Format("OnEvent({0})", ev.GetType()), exception);
      }

      return ReactionResult.ForwardEvent;
    }

    /// <summary>
    /// Pads the list with nulls up to position. Example: an empty list and position 2 give [null,
    /// null, new holder]. A filled slot throws FSMException.
    /// </summary>
    public StateHolder AddState(State newState, int position)
    {
      while (position >= Substates.Count)
        Substates.Add(null);
      if (Substates[position] != null)
        throw new FSMException(string.Format("Can't add {0}, Position {1} is busy by {2}", newState, position,
          Substates[position].State));

      var result = new StateHolder(newState);
      Substates[position] = result;
      return result;
    }

    /// <summary>
    /// Children exit first, so a parent marked SimpleHistory is inserted after them and becomes the
    /// newest history entry. State must not be null here.
    /// </summary>
    public void Exit(ref HistoryItem history)
    {
      foreach (var state in Substates)
      {
        if (state != null)
          state.Exit(ref history);
      }

      if (State.SimpleHistory)
      {
        history.Add(State);
      }
      else
      {
        State.Release();
      }
    }

    /// <summary>
    /// An out-of-range or empty slot is a no-op. Otherwise the subtree exits and the slot is
    /// cleared, but the list is not shortened.
    /// </summary>
    public void SubstateExit(ref HistoryItem history, int position)
    {
      if (position >= Substates.Count)
        return;
      var state = Substates[position];
      if (state == null)
        return;
      state.Exit(ref history);
      Substates[position] = null;
    }
  }
}
