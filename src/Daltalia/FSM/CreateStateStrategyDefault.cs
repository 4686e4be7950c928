/*
 * Default way to create FSM states: reflection with a public parameterless constructor. The cast
 * throws if the type does not derive from State.
 */
using System;

namespace Daltalia.FSM
{
  public class CreateStateStrategyDefault : CreateStateStrategy
  {
    #region CreateStateStrategy

    public State CreateState(Type type)
    {
      return (State) Activator.CreateInstance(type);
    }

    #endregion
  }
}
