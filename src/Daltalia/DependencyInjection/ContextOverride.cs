/*
 * An override can log itself, check its registration against a container, and resolve a type and
 * name within a build context.
 */
using System;

namespace Daltalia.DependencyInjection
{
  public interface ContextOverride
  {
    void Log(AdvancedLog log);

    void CheckRegisterCondition(Container container);

    object Resolve(BuildContext context, Type type, string name);
  }
}
