/*
 * The container's contract: register mappings by type, name, lifetime or factory, declare types
 * supplied elsewhere, and add per-context overrides. Then resolve by type and name, or inject an
 * existing object.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.DependencyInjection
{
  public interface Container
  {
    AdvancedLog Log { get; }

    void RegisterType<TFrom, TTo>();

    void RegisterType<TFrom, TTo>(string name);

    void RegisterType<TFrom, TTo>(LifetimeManager lifetimeManager);

    void RegisterType<T>();

    void RegisterType<T>(LifetimeManager lifetimeManager);

    void RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, Delegate factory);

    void DeclareType<T>();

    void DeclareType<T>(string tag);

    void RegisterInstance<T>(T instance);

    /// <summary>
    /// While a TContext is being built, requests for TDependency are served by TOverride.
    /// </summary>
    void OverrideTypeContext<TContext, TDependency, TOverride>();

    object Resolve(Type type);

    /// <summary>
    /// The overrides passed here apply only to the build started by this call.
    /// </summary>
    object Resolve(Type type, string name, IEnumerable<ContextOverride> overrides);

    T Resolve<T>(string name) where T : class;

    T Inject<T>(T obj);

    bool IsRegistered(Type type, string name);

    IEnumerable<TypeDependency> CollectDependences(Type type, string name);
  }
}
