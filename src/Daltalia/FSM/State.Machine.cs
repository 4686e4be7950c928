/*
 * Generic state bases that expose the root machine and the parent state with typed casts.
 */
namespace Daltalia.FSM
{
  public class State<Machine> : State where Machine : StateMachine
  {
    public Machine OutermostContext
    {
      get { return (Machine) GetOutermostContext(); }
    }
  }

  /// <summary>
  /// The type of the Context property declared here is what State.GetStateContext reads as the
  /// parent state type.
  /// </summary>
  public class State<Machine, ParentState> : State<Machine> where ParentState : State where Machine : StateMachine
  {
    public ParentState Context
    {
      get { return (ParentState) GetContext(); }
    }
  }
}
