/*
 * Lets callers register actions to run when the application quits.
 */
using System;

namespace Daltalia.DependencyInjection
{
  public interface ApplicationEvents
  {
    void ApplicationQuitHandlerRegister(Action action);
  }
}
