/*
 * Answers whether a type is registered under a name, and which dependencies that registration has.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.DependencyInjection
{
  public interface InjectionTypesRegistry
  {
    bool IsRegistered(Type type, string name);

    IEnumerable<TypeDependency> CollectDependences(Type type, string name);
  }
}
