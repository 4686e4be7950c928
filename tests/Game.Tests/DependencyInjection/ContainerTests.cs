/*
 * Exercises the dependency injection container through small fixture types. Modules register
 * services in dependency order, and each lifetime decides whether a resolve gives a fresh or a
 * stored instance. Context overrides replace dependencies down a whole resolve tree, and injected
 * Func fields build objects in the context of the object that holds them. Each test starts from a
 * reset engine host and collects Unity log lines through logMessageReceived, so errors the
 * container logs instead of throwing can be asserted. ModuleOrder is static state shared by the
 * modules and the first test, which clears it and sets FailOn itself.
 */
using System;
using System.Collections.Generic;
using Daltalia.DependencyInjection;
using UnityEngine;
using Xunit;

namespace Game.Tests.DependencyInjection
{
  public interface IService { }
  public class ServiceA : IService { }
  public class ServiceB : IService { }
  public class Single { }
  public class External { }
  public class Shared { }
  public class Marker { }
  public class Missing { }
  public class SpecialMarker : Marker { }

  public class Wrapper
  {
    /// <summary>
    /// The name selects the registration declared under "for_wrapper"; the downcasting test
    /// supplies a SpecialMarker for the Marker type under that same name.
    /// </summary>
    [Inject("for_wrapper")] private readonly SpecialMarker target;
    public SpecialMarker Target { get { return target; } }
  }

  public class Pair
  {
    /// <summary>
    /// Two fields of the same type let the hierarchical lifetime test check whether one resolve
    /// hands out a single shared instance.
    /// </summary>
    [Inject] private readonly Shared first;
    [Inject] private readonly Shared second;
    public bool SameShared { get { return first == second; } }
  }

  public class Hub
  {
    /// <summary>
    /// An array field takes the registrations of Spoke; with Hub a singleton and Spoke injecting
    /// Hub, this forms the cycle Hub to Spoke to Hub.
    /// </summary>
    [Inject] private readonly Spoke[] spokes;
    public Spoke[] Spokes { get { return spokes; } }
  }

  public class Spoke
  {
    [Inject] private readonly Hub hub;
    public Hub Hub { get { return hub; } }
  }

  public class Made
  {
    /// <summary>
    /// Set from the factory delegate's argument, while single is injected into its field after the
    /// factory has built the object.
    /// </summary>
    public readonly IService FromFactory;
    [Inject] private readonly Single single;
    public Made(IService fromFactory) { FromFactory = fromFactory; }
    public Single Single { get { return single; } }
  }

  public class NeedsMarker
  {
    [Inject] private readonly Marker marker;
    [Inject] private readonly IService service;
    public Marker Marker { get { return marker; } }
    public IService Service { get { return service; } }
  }

  /// <summary>
  /// Params object for the Func&lt;MarkerParams, NeedsMarker&gt; factory; the WithParams assertion
  /// expects its Marker field to end up in NeedsMarker's Marker dependency.
  /// </summary>
  public class MarkerParams : FactoryParams<NeedsMarker>
  {
    public Marker Marker;
  }

  public class FactoryUser
  {
    public readonly Marker Own = new Marker();
    /// <summary>
    /// Each Func signature is a different factory shape: a name, context overrides, a params
    /// object, or all three in that order.
    /// </summary>
    [Inject] private readonly Func<string, IService> byName;
    [Inject] private readonly Func<NeedsMarker> bound;
    [Inject] private readonly Func<IEnumerable<ContextOverride>, NeedsMarker> withOverrides;
    [Inject] private readonly Func<MarkerParams, NeedsMarker> withParams;
    [Inject] private readonly Func<string, IEnumerable<ContextOverride>, MarkerParams, NeedsMarker> all;

    /// <summary>
    /// Called with the context used to build this object, so adding Own here makes the factories
    /// created in that context supply it as the Marker.
    /// </summary>
    [OverrideInject]
    private void AddOwn(InjectContext context) { context.Add(Own); }

    public IService ByName(string name) { return byName(name); }
    public NeedsMarker Bound() { return bound(); }
    public NeedsMarker WithOverrides(Marker marker) { return withOverrides(new[] { new DependecyOverride(typeof(Marker), marker) }); }
    public NeedsMarker WithParams(Marker marker) { return withParams(new MarkerParams { Marker = marker }); }
    public NeedsMarker All(string name, ServiceB service, Marker marker)
    {
      // The downcasting override registers the ServiceB under IService, and the test expects that
      // exact instance in NeedsMarker's IService field.
      return all(name, new[] { new DowncastingOverride(typeof(IService), service) }, new MarkerParams { Marker = marker });
    }
  }

  public class Outer
  {
    [Inject] private readonly IService service;
    [Inject] private readonly NeedsMarker inner;
    public IService Service { get { return service; } }
    public NeedsMarker Inner { get { return inner; } }
  }

  /// <summary>
  /// Injected when the component wakes; the test expects the override method first, then the inject
  /// method, then the after-inject method.
  /// </summary>
  public class InjectedBehaviour : MonoBehaviourInject
  {
    public readonly Marker Own = new Marker();
    public readonly List<string> Calls = new List<string>();
    [Inject] private readonly IService service;
    [Inject("b")] private readonly IService named;
    /// <summary>
    /// InjectHelper.InjectGOTag gives the GameObject that holds this component, which the test
    /// checks with Assert.Same.
    /// </summary>
    [Inject(InjectHelper.InjectGOTag)] private readonly GameObject root;
    [Inject] private readonly Marker marker;
    public IService Service { get { return service; } }
    public IService Named { get { return named; } }
    public GameObject Root { get { return root; } }
    public Marker Marker { get { return marker; } }

    [OverrideInject]
    private void AddOwn(InjectContext context) { Calls.Add("override"); context.Add(Own); }

    [InjectMethod]
    private void Init(Single single) { Calls.Add("method " + (single != null)); }

    [AfterInject]
    private void Done() { Calls.Add("after " + (service != null && marker != null)); }
  }

  /// <summary>
  /// Marker is only declared and nothing here adds one to the context, so waking this component
  /// logs a ResolveException instead of throwing.
  /// </summary>
  public class UnfilledBehaviour : MonoBehaviourInject
  {
    [Inject] private readonly Marker marker;
  }

  public class Ticker
  {
    public int Updates;
    public bool Quit;
    public void OnUpdate() { Updates++; }
    public void OnQuit() { Quit = true; }
  }

  /// <summary>
  /// Static lists survive between tests, so the module test clears Registered before building its
  /// container.
  /// </summary>
  public static class ModuleOrder
  {
    public static readonly List<string> Registered = new List<string>();
    /// <summary>
    /// While false, TestFailingModule returns at once, so containers built by other tests see no
    /// failure.
    /// </summary>
    public static bool FailOn;
  }

  // Listed before its dependency, so only ModuleDependency puts it after.
  [ModuleDependency(typeof(TestBaseModule))]
  public class TestDependentModule : Module
  {
    public override void RegisterTypes(Container container)
    {
      ModuleOrder.Registered.Add("dependent");
      // These types need the IService and Marker entries from TestBaseModule, which the
      // ModuleDependency attribute makes register first.
      container.RegisterType<NeedsMarker>();
      container.RegisterType<Outer>();
      container.RegisterType<FactoryUser>();
    }
  }

  public class TestBaseModule : Module
  {
    public override void RegisterTypes(Container container)
    {
      ModuleOrder.Registered.Add("base");
      container.RegisterType<IService, ServiceA>();
      container.RegisterType<IService, ServiceB>("b");
      container.RegisterType<Single>(new LifetimeSingleton());
      // Declared without an instance: IsRegistered reports true, yet Resolve gives null unless a
      // context or override supplies one.
      container.DeclareType<Marker>();
    }
  }

  public class TestFailingModule : Module
  {
    public override void RegisterTypes(Container container)
    {
      if (!ModuleOrder.FailOn)
        return;
      ModuleOrder.Registered.Add("failing");
      // Registering a type whose dependency is unregistered throws InjectException, so the next
      // line is never reached; the container logs it and carries on with the other modules.
      container.RegisterType<NeedsMissing>();
      ModuleOrder.Registered.Add("failing, not reached");
    }

    public class NeedsMissing
    {
      [Inject] private readonly Missing missing;
    }
  }

  public class ContainerTests : IDisposable
  {
    private readonly List<string> log = new List<string>();

    /// <summary>
    /// Reset runs before subscribing so objects and state from earlier tests are gone; Dispose
    /// undoes both in reverse.
    /// </summary>
    public ContainerTests()
    {
      EngineHost.Reset();
      Application.logMessageReceived += this.OnLog;
    }

    public void Dispose()
    {
      Application.logMessageReceived -= this.OnLog;
      EngineHost.Reset();
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
      this.log.Add(type + ": " + condition);
    }

    /// <summary>
    /// Init collects and registers the modules, as the first test observes through ModuleOrder, so
    /// every container here holds the test modules' types.
    /// </summary>
    private static UnityContainer NewContainer()
    {
      var container = new UnityContainer();
      container.Init();
      return container;
    }

    [Fact]
    public void ModulesRegisterInDependencyOrderAndAFailingOneIsLoggedAndSkipped()
    {
      ModuleOrder.Registered.Clear();
      // FailOn goes back to false in finally so a throw from Init cannot leave the failing module
      // active for later tests.
      ModuleOrder.FailOn = true;
      UnityContainer container;
      try
      {
        container = NewContainer();
      }
      finally
      {
        ModuleOrder.FailOn = false;
      }

      var order = ModuleOrder.Registered;
      Assert.True(order.IndexOf("base") < order.IndexOf("dependent"));
      Assert.Contains("failing", order);
      Assert.DoesNotContain("failing, not reached", order);
      // The failure reaches the Unity log as an error naming the module and the missing type.
      Assert.Contains(this.log, line => line.StartsWith("Error: Module TestFailingModule registration fail") && line.Contains("Missing"));
      Assert.IsType<ServiceA>(container.Resolve(typeof(IService)));
      // The container registers itself, so a Container dependency receives this same instance.
      Assert.Same(container, container.Resolve(typeof(Container)));
      Assert.Contains(typeof(TestBaseModule), container.CollectModules());
      Assert.DoesNotContain(container.CollectModules(), type => type.IsAbstract);
    }

    [Fact]
    public void RegisterAndResolveWithEachLifetime()
    {
      var container = NewContainer();
      container.RegisterType<External>(new LifetimeExternalControll());
      container.RegisterType<Shared>(new LifetimeHierarchical());
      container.RegisterType<Pair>();

      Assert.IsType<ServiceB>(container.Resolve<IService>("b"));
      // Without a lifetime each resolve builds a new instance; Single was registered by the base
      // module with LifetimeSingleton.
      Assert.NotSame(container.Resolve(typeof(IService)), container.Resolve(typeof(IService)));
      Assert.Same(container.Resolve(typeof(Single)), container.Resolve(typeof(Single)));

      var external = container.Resolve(typeof(External));
      Assert.Same(external, container.Resolve(typeof(External)));
      // After the static Reset, the next resolve builds a new External instead of returning the
      // stored one.
      LifetimeExternalControll.Reset();
      Assert.NotSame(external, container.Resolve(typeof(External)));

      // Hierarchical: shared within one resolve, released with its root context.
      var pair = (Pair) container.Resolve(typeof(Pair));
      Assert.True(pair.SameShared);
      // Two separate resolves are two root contexts, so each gets its own Shared.
      Assert.NotSame(container.Resolve(typeof(Shared)), container.Resolve(typeof(Shared)));
    }

    [Fact]
    public void RegistrationRules()
    {
      var container = NewContainer();
      Assert.Null(container.Resolve(typeof(Missing)));
      Assert.Null(container.Resolve(typeof(Marker)));
      Assert.True(container.IsRegistered(typeof(Marker), null));
      // The unnamed key is declared, but no entry exists under the name "b".
      Assert.False(container.IsRegistered(typeof(Marker), "b"));

      // Every registration of T, named ones included; re-registering replaces.
      Assert.Equal(2, ((IService[]) container.Resolve(typeof(IService[]))).Length);
      container.RegisterType<IService, ServiceB>();
      Assert.IsType<ServiceB>(container.Resolve(typeof(IService)));
      // The count stays 2: the unnamed entry is now ServiceB and the "b" entry is unchanged,
      // giving ServiceB twice.
      Assert.Equal(2, ((IService[]) container.Resolve(typeof(IService[]))).Length);

      // A factory-registered type gets its factory's parameters and its own fields.
      container.RegisterType(typeof(Made), typeof(Made), null, null, new Func<IService, Made>(service => new Made(service)));
      var made = (Made) container.Resolve(typeof(Made));
      Assert.IsType<ServiceB>(made.FromFactory);
      Assert.NotNull(made.Single);

      // A singleton is stored before its fields are filled, so a cycle through it ends.
      container.DeclareType<Spoke>();
      container.RegisterType<Hub>(new LifetimeSingleton());
      container.RegisterType<Spoke, Spoke>("one");
      var hub = (Hub) container.Resolve(typeof(Hub));
      // The unnamed Spoke is only declared; the test expects the array to hold exactly one Spoke,
      // the one registered as "one", whose Hub is the singleton itself.
      Assert.Same(hub, Assert.Single(hub.Spokes).Hub);

      // NeedsMissing fails as soon as it is registered, and pointing Outer's IService at an
      // unregistered type throws TypeNotRegistredException.
      Assert.Throws<InjectException>(() => container.RegisterType<TestFailingModule.NeedsMissing>());
      Assert.Throws<TypeNotRegistredException>(() => container.OverrideTypeContext<Outer, IService, Missing>());
    }

    [Fact]
    public void MonoBehaviourInjectComponentIsInjectedOnAwake()
    {
      // AddComponent wakes the component at once, so injection is done before the asserts run.
      var go = new GameObject("injected");
      var behaviour = go.AddComponent<InjectedBehaviour>();

      Assert.IsType<ServiceA>(behaviour.Service);
      Assert.IsType<ServiceB>(behaviour.Named);
      Assert.Same(go, behaviour.Root);
      // Marker is only declared in the container, so this instance can only come from the override
      // method adding Own.
      Assert.Same(behaviour.Own, behaviour.Marker);
      // The inject method gets a non-null Single, and the after-inject step sees service and
      // marker both filled.
      Assert.Equal(new[] { "override", "method True", "after True" }, behaviour.Calls);

      // A dependency that nothing supplies is logged, not thrown.
      go.AddComponent<UnfilledBehaviour>();
      Assert.Contains(this.log, line => line.StartsWith("Error: Inject in monobehavior 'UnfilledBehaviour' exception: ResolveException"));
    }

    [Fact]
    public void FuncFactoriesResolveByNameOverridesAndParamsInTheirReceiversContext()
    {
      var container = NewContainer();
      // Resolved rather than constructed, so its Func fields are made by the container in
      // FactoryUser's context.
      var user = (FactoryUser) container.Resolve(typeof(FactoryUser));
      var marker = new Marker();

      Assert.IsType<ServiceB>(user.ByName("b"));
      // No override passed, so the Marker comes from AddOwn in the receiver's context.
      Assert.Same(user.Own, user.Bound().Marker);
      Assert.Same(marker, user.WithOverrides(marker).Marker);
      Assert.Same(marker, user.WithParams(marker).Marker);
      var service = new ServiceB();
      // A null name picks the default IService, but the downcasting override replaces it with the
      // given ServiceB.
      var all = user.All(null, service, marker);
      Assert.Same(marker, all.Marker);
      Assert.Same(service, all.Service);
    }

    [Fact]
    public void ContextOverridesReachNestedDependencies()
    {
      var container = NewContainer();
      var marker = new Marker();
      var serviceB = new ServiceB();

      var byType = (Outer) container.Resolve(typeof(Outer), null, new ContextOverride[] { new DependecyOverride(typeof(Marker), marker) });
      // The override is given at the Outer root yet reaches the Marker of Outer.Inner one level
      // down.
      Assert.Same(marker, byType.Inner.Marker);

      var byTypeAndName = (Outer) container.Resolve(typeof(Outer), null, new ContextOverride[]
      {
        new DependecyOverride(typeof(Marker), marker),
        new DependecyOverride(typeof(IService), "b", serviceB)
      });
      // Outer.Service stays ServiceA because the override keyed by "b" does not match the unnamed
      // IService dependency.
      Assert.IsType<ServiceA>(byTypeAndName.Service);

      // As uGUIWrappers hands a control to its wrapper: declared as a base, injected as the control's own type.
      var special = new SpecialMarker();
      container.DeclareType<SpecialMarker>("for_wrapper");
      container.RegisterType<Wrapper>();
      var downcast = (Wrapper) container.Resolve(typeof(Wrapper), null, new ContextOverride[] { new DowncastingOverride(typeof(Marker), "for_wrapper", special) });
      Assert.Same(special, downcast.Target);

      var redirected = (Outer) container.Resolve(typeof(Outer), null, new ContextOverride[]
      {
        new DependecyOverride(typeof(Marker), marker),
        new OverrideTypeDependency(new TypeDependency(typeof(IService), null), new TypeDependency(typeof(IService), "b"))
      });
      // OverrideTypeDependency maps the unnamed IService key to the "b" key for the whole tree, so
      // Outer and its inner object both get ServiceB.
      Assert.IsType<ServiceB>(redirected.Service);
      Assert.IsType<ServiceB>(redirected.Inner.Service);

      container.RegisterType<ServiceB>();
      // ServiceB is registered as itself first; the redirect applies only inside NeedsMarker, so
      // Outer keeps ServiceA.
      container.OverrideTypeContext<NeedsMarker, IService, ServiceB>();
      var contextual = (Outer) container.Resolve(typeof(Outer), null, new ContextOverride[] { new DependecyOverride(typeof(Marker), marker) });
      Assert.IsType<ServiceA>(contextual.Service);
      Assert.IsType<ServiceB>(contextual.Inner.Service);
    }

    [Fact]
    public void RootContextDrivesUpdateAndQuitHandlers()
    {
      // Adding RootContext sets up the container that GetContainer returns.
      new GameObject("root").AddComponent<RootContext>();
      var ticker = new Ticker();
      var container = RootContext.GetContainer();
      ((UpdateManager) container.Resolve(typeof(UpdateManager))).UpdateAdd(ticker.OnUpdate);
      ((ApplicationEvents) container.Resolve(typeof(ApplicationEvents))).ApplicationQuitHandlerRegister(ticker.OnQuit);

      // RunFrames returns the number of frames run; the update handler is called once per frame, 3
      // in all.
      Assert.Equal(3, EngineHost.RunFrames(3));
      Assert.Equal(3, ticker.Updates);
      // The quit is handled over the next frames, which call the quit handler and mark the host as
      // quit.
      Application.Quit();
      EngineHost.RunFrames(2);
      Assert.True(ticker.Quit);
      Assert.True(EngineHost.HasQuit);
      ((UpdateManager) container.Resolve(typeof(UpdateManager))).UpdateRemove(ticker.OnUpdate);
      container.ApplicationQuitHandlerUnregister(ticker.OnQuit);
    }
  }
}
