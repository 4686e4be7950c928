/*
 * Class attribute naming another module that must be registered before the marked one. It may be
 * repeated, and UnityContainer also reads it from base classes.
 */
using System;

namespace Daltalia.DependencyInjection
{
  [AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
  public class ModuleDependency : Attribute
  {
    public ModuleDependency(Type dependency)
    {
      this.Dependency = dependency;
    }

    public Type Dependency { get; private set; }
  }
}
