/*
 * Exposes a container's registration queries, IsRegistered and CollectDependences, through the
 * narrower InjectionTypesRegistry interface by forwarding each call.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.DependencyInjection
{
  /// <summary>
  /// UnityContainer registers an instance of this as the InjectionTypesRegistry service.
  /// </summary>
  public class InjectionTypesRegistryImpl : InjectionTypesRegistry
  {
    private readonly Container container;

    public InjectionTypesRegistryImpl(Container container)
    {
      this.container = container;
    }

    public bool IsRegistered(Type type, string name)
    {
      return this.container.IsRegistered(type, name);
    }

    public IEnumerable<TypeDependency> CollectDependences(Type type, string name)
    {
      return this.container.CollectDependences(type, name);
    }
  }
}
