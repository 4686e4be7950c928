/*
 * A context that can hand back a context through GetContext.
 */
namespace Daltalia.FSM
{
  public interface IContext
  {
    IContext GetContext();
  }
}
