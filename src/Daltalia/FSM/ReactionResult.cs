/*
 * The three outcomes of a reaction to an event: forward it, discard it or defer it.
 */
namespace Daltalia.FSM
{
  public enum ReactionResult
  {
    ForwardEvent,
    DiscardEvent,
    DeferEvent
  }
}
