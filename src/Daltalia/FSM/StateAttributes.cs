/*
 * Attributes that configure states. Parallel gives a state's slot among its parent's substates,
 * InitState names start states, and SimpleHistory keeps a state in history instead of releasing it
 * on exit.
 */
using System;

namespace Daltalia.FSM
{
  [AttributeUsage(AttributeTargets.Class)]
  public class Parallel : Attribute
  {
    /// <summary>
    /// Slot index among the parent's substates. GetStatePosition returns it, and it defaults to 0
    /// when the attribute is absent.
    /// </summary>
    public readonly int Position;

    public Parallel(int position)
    {
      Position = position;
    }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class InitState : Attribute
  {
    public readonly Type StateType;

    /// <summary>
    /// Runs when the attribute is read by reflection, so a bad type throws FSMException at that
    /// point, not at compile time.
    /// </summary>
    public InitState(Type type)
    {
      if (!typeof(State).IsAssignableFrom(type))
        throw new FSMException(string.Format("Can't use type {0} as start state, it must be inherited from State",
          type.Name));
      StateType = type;
    }
  }

  /// <summary>
  /// Marker read by State.SimpleHistory. StateHolder.Exit moves a marked state into HistoryItem
  /// instead of releasing it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class SimpleHistory : Attribute
  {
  }
}
