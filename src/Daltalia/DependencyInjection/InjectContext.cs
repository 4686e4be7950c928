/*
 * A context to which a sequence of overrides can be added.
 */
using System.Collections.Generic;

namespace Daltalia.DependencyInjection
{
  public interface InjectContext
  {
    void AddOverrides(IEnumerable<ContextOverride> overrides);
  }
}
