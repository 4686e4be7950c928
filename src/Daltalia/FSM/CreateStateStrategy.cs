/*
 * Creates a State for a given type, so the way states are built can be swapped out.
 */
using System;

namespace Daltalia.FSM
{
  public interface CreateStateStrategy
  {
    State CreateState(Type type);
  }
}
