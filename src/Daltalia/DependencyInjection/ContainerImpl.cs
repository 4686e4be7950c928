/*
 * Stores registrations keyed by type and name, each pairing an Injection with a lifetime, and
 * builds objects from them on demand. Each Resolve or Inject runs inside a BuildContextImpl
 * chained to the context of any build already in progress, so overrides follow the build tree.
 * Build returns a value the lifetime already holds. Otherwise it creates the instance, stores it
 * in the lifetime, then injects members and calls the inject methods. Array and delegate types are
 * handled separately, and ContextContainer views share the owner's tables but parent their builds
 * on a captured context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Daltalia.DependencyInjection
{
  public abstract class ContainerImpl : Container
  {
    /// <summary>
    /// Points to itself in a root container and to the root in a ContextContainer, so the current
    /// context and the log are kept in one place.
    /// </summary>
    private readonly ContainerImpl owner;
    /// <summary>
    /// Null in a root container. In a ContextContainer it holds the context captured when its
    /// factory was made.
    /// </summary>
    private readonly BuildContext boundContext;
    /// <summary>
    /// Keyed through TypeDependency.EqualityComparer, so a new TypeDependency with equal fields
    /// finds the same entry.
    /// </summary>
    private readonly Dictionary<TypeDependency, Registration> registrations;
    /// <summary>
    /// Overrides added to the context whenever an object of the key type is built or injected;
    /// filled by OverrideTypeContext.
    /// </summary>
    private readonly Dictionary<Type, List<ContextOverride>> typeOverrides;
    /// <summary>
    /// Injection descriptions used by Inject on existing objects, built once per runtime type.
    /// </summary>
    private readonly Dictionary<Type, Injection> injections;
    /// <summary>
    /// Only the owner's copy is read or written. It holds the context of the build in progress and
    /// is null when none runs.
    /// </summary>
    private BuildContext currentContext;
    private AdvancedLog log;

    protected ContainerImpl()
    {
      this.owner = this;
      this.registrations = new Dictionary<TypeDependency, Registration>(new TypeDependency.EqualityComparer());
      this.typeOverrides = new Dictionary<Type, List<ContextOverride>>();
      this.injections = new Dictionary<Type, Injection>();
    }

    // A view of the owner's registrations whose resolves build under a captured context (injected Func factories).
    private ContainerImpl(ContainerImpl owner, BuildContext boundContext)
    {
      this.owner = owner;
      this.boundContext = boundContext;
      // The tables are shared by reference, so registrations made through either instance are seen
      // by both.
      this.registrations = owner.registrations;
      this.typeOverrides = owner.typeOverrides;
      this.injections = owner.injections;
    }

    public AdvancedLog Log
    {
      get
      {
        return this.owner.log;
      }
      set
      {
        this.owner.log = value;
      }
    }

    public void RegisterType<TFrom, TTo>()
    {
      this.RegisterType(typeof(TFrom), typeof(TTo), null, null, null);
    }

    public void RegisterType<TFrom, TTo>(string name)
    {
      this.RegisterType(typeof(TFrom), typeof(TTo), name, null, null);
    }

    public void RegisterType<TFrom, TTo>(LifetimeManager lifetimeManager)
    {
      this.RegisterType(typeof(TFrom), typeof(TTo), null, lifetimeManager, null);
    }

    public void RegisterType<T>()
    {
      this.RegisterType(typeof(T), typeof(T), null, null, null);
    }

    public void RegisterType<T>(LifetimeManager lifetimeManager)
    {
      this.RegisterType(typeof(T), typeof(T), null, lifetimeManager, null);
    }

    public void RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, Delegate factory)
    {
      var injection = new Injection(to);
      // A given factory delegate builds the instance; without one, the injection is set up from a
      // constructor.
      if (factory != null)
        injection.InitFactory(this, factory);
      else
        injection.InitConstructor(this);
      // The indexer is used for the assignment, so registering the same type and name again
      // replaces the earlier entry. When no lifetime is given, LifetimeNotControlled is used.
      this.registrations[new TypeDependency(from, name)] = new Registration(injection, lifetimeManager ?? new LifetimeNotControlled());
    }

    public void DeclareType<T>()
    {
      this.DeclareType<T>(null);
    }

    public void DeclareType<T>(string tag)
    {
      var typeDependency = new TypeDependency(typeof(T), tag);
      // An existing registration is kept, so declaring a key that RegisterType already used does
      // nothing. A new entry has no Injection, so Build never creates the object itself.
      if (!this.registrations.ContainsKey(typeDependency))
        this.registrations.Add(typeDependency, new Registration(null, new LifetimeNotControlled()));
    }

    public void RegisterInstance<T>(T instance)
    {
      var lifetimeManager = new LifetimeSingleton();
      // The instance goes into the lifetime up front. The entry has no Injection, so Build returns
      // whatever the lifetime holds and never injects it.
      lifetimeManager.SetValue(null, instance);
      this.registrations[new TypeDependency(typeof(T), null)] = new Registration(null, lifetimeManager);
    }

    public void OverrideTypeContext<TContext, TDependency, TOverride>()
    {
      var contextOverride = new OverrideTypeDependency(new TypeDependency(typeof(TDependency), null), new TypeDependency(typeof(TOverride), null));
      // If the check throws, nothing is stored.
      contextOverride.CheckRegisterCondition(this);

      List<ContextOverride> overrides;
      // Overrides accumulate per context type, so calling this twice with the same types adds the
      // override twice.
      if (!this.typeOverrides.TryGetValue(typeof(TContext), out overrides))
      {
        overrides = new List<ContextOverride>();
        this.typeOverrides.Add(typeof(TContext), overrides);
      }
      overrides.Add(contextOverride);
    }

    public object Resolve(Type type)
    {
      return this.Resolve(type, null, null);
    }

    public T Resolve<T>(string name) where T : class
    {
      return (T) this.Resolve(typeof(T), name, null);
    }

    public object Resolve(Type type, string name, IEnumerable<ContextOverride> overrides)
    {
      // Build runs in a fresh context that carries the given overrides.
      return this.InContext(overrides, context => this.Build(context, type, name));
    }

    public T Inject<T>(T obj)
    {
      this.Inject(obj, null);
      return obj;
    }

    public void Inject(object obj, ContextOverride[] overrides)
    {
      // The object's runtime type is used rather than T, so the members a subclass declares are
      // injected too.
      var injection = this.GetInjection(obj.GetType());
      this.InContext(overrides, context =>
      {
        // The overrides registered for the object's type join the context first, so they apply to
        // its dependencies.
        this.AddTypeOverrides(injection.InjectType, context);
        return this.Inject(injection, obj, context);
      });
    }

    public bool IsRegistered(Type type, string name)
    {
      // An array type counts as registered if its element type is registered under any name. A
      // factory delegate counts as registered if its return type is.
      if (type.IsArray)
        return this.IsAnyRegistered(type.GetElementType());
      if (Factory.CheckDelegate(type))
        return this.IsAnyRegistered(type.GetMethod("Invoke").ReturnType);
      return this.registrations.ContainsKey(new TypeDependency(type, name));
    }

    public IEnumerable<TypeDependency> CollectDependences(Type type, string name)
    {
      Registration registration;
      // Declared and instance entries have no Injection and report no dependencies.
      if (this.registrations.TryGetValue(new TypeDependency(type, name), out registration) && registration.Injection != null)
        return registration.Injection.CollectDependences();
      return new TypeDependency[0];
    }

    public IEnumerable<Type> CollectModules()
    {
      var modules = new List<Type>();
      foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
      {
        Type[] types;
        try
        {
          // An assembly that fails to load some types still yields the ones that loaded. The
          // failed slots are null and are filtered out below.
          types = assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException exception)
        {
          types = exception.Types;
        }
        // Only concrete Module types with no open generic parameters are kept, since only those
        // can be instantiated.
        modules.AddRange(types.Where(type => type != null && typeof(Module).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters));
      }
      return modules;
    }

    // Builds under a new context, a child of the object being built (or of the captured one); a root context is released after.
    private object InContext(IEnumerable<ContextOverride> overrides, Func<BuildContextImpl, object> build)
    {
      // The previous context is saved so it is restored when this build ends, even when the build
      // throws.
      var previous = this.owner.currentContext;
      // A ContextContainer parents its builds on its captured context rather than on whatever
      // build is running now. A factory called later therefore still builds under the object that
      // received it.
      var parent = this.boundContext ?? previous;
      var context = new BuildContextImpl(parent, this.owner);
      context.AddOverrides(overrides);
      this.owner.currentContext = context;
      try
      {
        return build(context);
      }
      finally
      {
        this.owner.currentContext = previous;
        // Only a root context, one with no parent, is released here. E.g. a Resolve made during
        // another build takes the outer context as parent and is not released.
        if (parent == null)
          context.Release();
      }
    }

    private object Build(BuildContextImpl context, Type type, string name)
    {
      // An array type is answered with every registration of its element type.
      if (type.IsArray)
        return this.BuildArray(context, type.GetElementType());
      // A delegate type is answered with a factory bound to this context, so anything it builds
      // later has this context as parent.
      if (Factory.CheckDelegate(type))
        return Factory.CreateDelegate(new ContextContainer(this.owner, context), type, name);

      Registration registration;
      // An unregistered type and name resolve to null rather than throwing.
      if (!this.registrations.TryGetValue(new TypeDependency(type, name), out registration))
        return null;
      var obj = registration.Lifetime.Value;
      // A value the lifetime already holds is returned as it is, and an entry without an Injection
      // never builds. In both cases nothing is injected again.
      if (obj != null || registration.Injection == null)
        return obj;

      // Overrides for the type being built join the context before creation, so its constructor
      // and members see them.
      this.AddTypeOverrides(registration.Injection.InjectType, context);
      obj = registration.Injection.CreateInstance(context);
      // The object is stored before injection. A dependency that asks for it again during
      // injection can then get this instance from the lifetime instead of a second build.
      registration.Lifetime.SetValue(context, obj);
      // Member injection and the inject methods take the object by ref and may replace it; the
      // final object is the one returned.
      return this.Inject(registration.Injection, obj, context);
    }

    private object BuildArray(BuildContext context, Type elementType)
    {
      var items = new List<object>();
      // The keys are copied first, so the loop does not enumerate the dictionary while items are
      // being resolved.
      foreach (var typeDependency in this.registrations.Keys.Where(item => item.Type == elementType).ToList())
      {
        var item = context.Resolve(elementType, typeDependency.Name);
        // Items that resolve to null are left out, so the array can be shorter than the number of
        // registrations. E.g. three registrations, one of them null, give a two-element array.
        if (item != null)
          items.Add(item);
      }

      // Array.CreateInstance makes a typed array, so the result can be assigned to a field of
      // elementType[].
      var array = Array.CreateInstance(elementType, items.Count);
      for (var i = 0; i < items.Count; i++)
        array.SetValue(items[i], i);
      return array;
    }

    private object Inject(Injection injection, object obj, BuildContextImpl context)
    {
      injection.Inject(ref obj, context);
      // Inject methods run after all members are set, so they can rely on those members.
      injection.CallOnInjectMetods(ref obj, context);
      return obj;
    }

    private void AddTypeOverrides(Type type, BuildContextImpl context)
    {
      List<ContextOverride> overrides;
      if (this.typeOverrides.TryGetValue(type, out overrides))
        context.AddOverrides(overrides);
    }

    /// <summary>
    /// An Injection is built and initialised once per type, then reused by every Inject on objects
    /// of that type.
    /// </summary>
    private Injection GetInjection(Type type)
    {
      Injection injection;
      if (!this.injections.TryGetValue(type, out injection))
      {
        injection = new Injection(type);
        injection.Init(this);
        this.injections.Add(type, injection);
      }
      return injection;
    }

    private bool IsAnyRegistered(Type type)
    {
      // Matches the type under any name, including no name.
      return this.registrations.Keys.Any(item => item.Type == type);
    }

    /// <summary>
    /// Pairs how to build an object with the lifetime that keeps it. Injection is null for declared
    /// and instance entries.
    /// </summary>
    private class Registration
    {
      public readonly Injection Injection;
      public readonly LifetimeManager Lifetime;

      public Registration(Injection injection, LifetimeManager lifetime)
      {
        this.Injection = injection;
        this.Lifetime = lifetime;
      }
    }

    /// <summary>
    /// A concrete subclass whose only role is to reach the private constructor that shares the
    /// owner's tables.
    /// </summary>
    private class ContextContainer : ContainerImpl
    {
      public ContextContainer(ContainerImpl owner, BuildContext context) : base(owner, context)
      {
      }
    }
  }
}
