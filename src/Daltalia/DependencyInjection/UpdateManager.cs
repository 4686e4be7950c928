/*
 * Lets callers add and remove actions run on update.
 */
using System;

namespace Daltalia.DependencyInjection
{
  public interface UpdateManager
  {
    void UpdateAdd(Action action);

    void UpdateRemove(Action action);
  }
}
