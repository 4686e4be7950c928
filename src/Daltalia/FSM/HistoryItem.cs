/*
 * Holds states exited rather than released, newest first. These are the states marked
 * SimpleHistory, handed over by StateHolder.Exit. They can be found again by type, or by parent
 * type and Parallel slot, and the same instances reused. Since each instance keeps its init flag,
 * entering it again skips OnInit. Clear releases every stored state and empties the list.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Daltalia.FSM
{
  public class HistoryItem
  {
    private readonly List<State> states = new List<State>();

    public IContext Context
    {
      get { return this.states[0].GetContext(); }
    }

    /// <summary>
    /// Newest state. Check Empty first, because this throws on an empty list.
    /// </summary>
    public State State
    {
      get { return this.states[0]; }
    }

    public bool Empty
    {
      get { return this.states.Count == 0; }
    }

    /// <summary>
    /// Returns the newest stored state that is an instance of type, or null.
    /// </summary>
    public State Get(Type type)
    {
      return this.states.FirstOrDefault(type.IsInstanceOfType);
    }

    /// <summary>
    /// Matches the type named by the state's Context property and its Parallel position, which is 0
    /// when unmarked.
    /// </summary>
    public State Get(Type context, int position)
    {
      return this.states.FirstOrDefault(state => State.GetStateContext(state.GetType()) == context && State.GetStatePosition(state.GetType()) == position);
    }

    /// <summary>
    /// Exit runs OnExit and detaches the state, but the instance is kept and not released.
    /// </summary>
    public void Add(State state)
    {
      this.states.Insert(0, state);
      state.Exit();
    }

    public void Clear()
    {
      // Walks from the end, so the oldest states are released first.
      for (int i = this.states.Count - 1; i >= 0; i--)
        this.states[i].Release();
      this.states.Clear();
    }
  }
}
