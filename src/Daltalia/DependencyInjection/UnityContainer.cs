/*
 * Dependency container adapted to Unity. It relays application messages and per-frame updates to
 * handlers held in WeakDelegate lists. On Init it registers itself and core services, then
 * discovers modules and registers them dependencies-first. RootContext creates the single
 * instance, calls Init, and forwards its Unity messages here. Init leaves a "Main" log node open,
 * which OnApplicationQuit closes before closing the log, so the nesting balances over the whole
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Daltalia.DependencyInjection
{
  public partial class UnityContainer : ContainerImpl, ApplicationEvents
  {
    private readonly InjectionTypesRegistry injectionTypesRegistry;
    /// <summary>
    /// These lists hold handlers weakly. Registrants must keep their target objects alive and
    /// should unregister, or the entry is dropped later with a warning.
    /// </summary>
    private readonly WeakDelegate applicationPause = new WeakDelegate();
    private readonly WeakDelegate applicationFocus = new WeakDelegate();
    private readonly WeakDelegate applicationQuit = new WeakDelegate();
    private readonly WeakDelegate onGUIDelegate = new WeakDelegate();
    private readonly WeakDelegate onDrawGizmos = new WeakDelegate();
    private readonly UpdateManagerImplementation updateManager = new UpdateManagerImplementation();

    /// <summary>
    /// The registry wraps this container, so services that take InjectionTypesRegistry query these
    /// same registrations.
    /// </summary>
    public UnityContainer()
    {
      this.injectionTypesRegistry = new InjectionTypesRegistryImpl(this);
    }

    public void ApplicationPauseHandlerRegister(Action<bool> action)
    {
      this.applicationPause.Add(action);
    }

    public void ApplicationPauseHandlerUnregister(Action<bool> action)
    {
      this.applicationPause.Remove(action);
    }

    public void ApplicationFocusHandlerRegister(Action<bool> action)
    {
      this.applicationFocus.Add(action);
    }

    public void ApplicationFocusHandlerUnregister(Action<bool> action)
    {
      this.applicationFocus.Remove(action);
    }

    public void ApplicationQuitHandlerRegister(Action action)
    {
      this.applicationQuit.Add(action);
    }

    public void ApplicationQuitHandlerUnregister(Action action)
    {
      this.applicationQuit.Remove(action);
    }

    public void OnGUIHandlerRegister(Action action)
    {
      this.onGUIDelegate.Add(action);
    }

    public void OnGUIHandlerUnregister(Action action)
    {
      this.onGUIDelegate.Remove(action);
    }

    public void OnDrawGizmosHandlerRegister(Action action)
    {
      this.onDrawGizmos.Add(action);
    }

    public void OnDrawGizmosHandlerUnregister(Action action)
    {
      this.onDrawGizmos.Remove(action);
    }

    public void OnApplicationPause(bool pause)
    {
      this.applicationPause.Invoke(pause);
    }

    public void OnApplicationFocus(bool fucus)
    {
      this.applicationFocus.Invoke(fucus);
    }

    /// <summary>
    /// Quit handlers run first so they can still log. The log then closes "Main" and the document.
    /// Setting Log to null makes later log calls skip.
    /// </summary>
    public void OnApplicationQuit()
    {
      this.applicationQuit.Invoke();

      if (this.Log)
      {
        this.Log.EndNode();
        this.Log.Close();
        this.Log = null;
      }
    }

    public void OnGUI()
    {
      this.onGUIDelegate.Invoke();
    }

    public void OnDrawGizmos()
    {
      this.onDrawGizmos.Invoke();
    }

    public void Update(MonoBehaviour monoBehaviour)
    {
      this.updateManager.Update(monoBehaviour);
    }

    /// <summary>
    /// Log layout: Init holds RegisterBaseTypes and then RegisterTypes, and RegisterTypes holds
    /// InitModules with one CreateModule node per module.
    /// </summary>
    public void Init()
    {
      this.InitLog();

      if (this.Log)
      {
        this.Log.BeginNode("Init");
        this.Log.BeginNode("RegisterBaseTypes");
      }

      try
      {
        this.RegisterBaseTypes();

        if (this.Log)
        {
          this.Log.EndNode();
          this.Log.BeginNode("RegisterTypes");
        }

        var modules = this.CollectModules();
        this.RegisterModules(modules);
      }
      finally
      {
        // Exactly two nodes are open here on either path: Init plus RegisterBaseTypes if
        // RegisterBaseTypes threw, otherwise Init plus RegisterTypes. So the two EndNode calls
        // always balance before "Main" opens.
        if (this.Log)
        {
          this.Log.EndNode();
          this.Log.EndNode();
          this.Log.BeginNode("Main");
        }
      }
    }

    /// <summary>
    /// Overrides should call the base method, because InjectHelper depends on the Container service
    /// and the tagged GameObject.
    /// </summary>
    protected virtual void RegisterBaseTypes()
    {
      this.RegisterInstance<Container>(this);
      this.RegisterInstance<ApplicationEvents>(this);
      this.RegisterInstance<UpdateManager>(this.updateManager);
      this.RegisterInstance<InjectionTypesRegistry>(this.injectionTypesRegistry);

      // Declares GameObject under the InjectHelper tag, so only a per-injection override supplies
      // its value.
      this.DeclareType<GameObject>(InjectHelper.InjectGOTag);
    }

    protected void RegisterModules(IEnumerable<Type> modules)
    {
      try
      {
        if (this.Log)
          this.Log.BeginNode("InitModules");
        // One set is shared by all modules, so a module reached through several dependencies is
        // registered once.
        var initedModules = new HashSet<Type>();
        foreach (var module in modules)
          this.RegisterModule(initedModules, module);
      }
      finally
      {
        if (this.Log)
          this.Log.EndNode();
      }
    }

    protected void RegisterModule(HashSet<Type> initedModules, Type type)
    {
      if (initedModules.Contains(type))
        return;

      // Marking the type before recursing stops cycles. Example: A depends on B, and B on A. A is
      // marked and B is visited; B finds A already marked and returns. B is registered, then A.
      initedModules.Add(type);

      // Dependencies, including those declared on base classes, are registered before this module.
      foreach (ModuleDependency dependency in type.GetCustomAttributes(typeof(ModuleDependency), true))
        this.RegisterModule(initedModules, dependency.Dependency);

      if (this.Log != null)
        this.Log.BeginNode("CreateModule", "module", type.Name);

      // Only DIException is caught and logged. Any other exception propagates through the finally
      // blocks in RegisterModules and Init.
      try
      {
        var moduleInstance = (Module) Activator.CreateInstance(type);
        moduleInstance.RegisterTypes(this);
      }
      catch (DIException exception)
      {
        if (this.Log != null)
          this.Log.Node("Exeption", "type", exception.GetType(), "msg", exception.Message);
        Debug.LogError(string.Format("Module {0} registration fail: {1}", type.Name, exception.Message));
      }
      finally
      {
        if (this.Log != null)
          this.Log.EndNode();
      }
    }

    private void InitLog()
    {
    }
  }
}
