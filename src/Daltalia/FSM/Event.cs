/*
 * Base class for events sent through the state machine. StateHolder.SendEvent picks a state's
 * OnEvent handler by the event's runtime type.
 */
namespace Daltalia.FSM
{
  public class Event
  {
  }
}
