/*
 * Base class for states of a hierarchical state machine. Enter attaches a state: it records the
 * parent context, walks up to the StateMachine at the root, runs OnInit on the first entry only,
 * then OnEnter. Exit runs OnExit and detaches the state, and Release exits it if still attached,
 * then runs OnRelease. Exceptions from these hooks do not escape: OnException passes them to the
 * machine while attached and to the Unity log otherwise. PostEvent, Transit and Terminate act
 * through the root machine, so they need the state to be entered.
 */
using System;
using System.Reflection;

namespace Daltalia.FSM
{
  public class State : IContext
  {
    /// <summary>
    /// Root machine and direct parent. Both are set by Enter and cleared by Exit.
    /// </summary>
    StateMachine outermostContext;
    IContext contextObject;
    /// <summary>
    /// Set on first Enter and never reset, so a reused instance runs OnInit once.
    /// </summary>
    bool inited;

    public event Action<String> LogEvent;

    /// <summary>
    /// Reads only attributes declared on this class, not on base classes.
    /// </summary>
    public virtual bool SimpleHistory
    {
      get { return this.GetType().GetCustomAttributes(typeof (SimpleHistory), false).Length > 0; }
    }

    /// <summary>
    /// Returns the type of a public property named Context if it derives from State, else null.
    /// Example: State&lt;M, P&gt; gives P, and State&lt;M&gt; has no such property and gives null.
    /// </summary>
    public static Type GetStateContext(Type type)
    {
      var contextProperty = type.GetProperty("Context");
      if (contextProperty == null)
        return null;
      var contextType = contextProperty.PropertyType;
      return typeof (State).IsAssignableFrom(contextType) ? contextType : null;
    }

    /// <summary>
    /// Example: [Parallel(2)] gives 2, and an unmarked state gives 0.
    /// </summary>
    public static int GetStatePosition(Type type)
    {
      var attributes = type.GetCustomAttributes(typeof (Parallel), false);
      return attributes.Length == 1 ? ((Parallel) attributes[0]).Position : 0;
    }

    #region IState members

    public IContext GetContext()
    {
      return contextObject;
    }

    /// <summary>
    /// The search starts at this state, so it can return itself, then moves up through each parent.
    /// </summary>
    public T GetContext<T>() where T : class
    {
      for (IContext context = this; context != null; context = context.GetContext())
      {
        var result = context as T;
        if (result != null)
          return result;
      }
      return null;
    }

    public StateMachine GetOutermostContext()
    {
      return outermostContext;
    }

    /// <summary>
    /// ctx must not be null, and the root of its chain must be a StateMachine, or the cast throws.
    /// The root is found before OnInit and OnEnter run, so those hooks can already post events or
    /// transit.
    /// </summary>
    public void Enter(IContext ctx)
    {
      for (IContext context = ctx;; context = context.GetContext())
      {
        var parentContext = context.GetContext();
        if (parentContext == null)
        {
          this.outermostContext = (StateMachine) context;
          break;
        }
      }

      this.contextObject = ctx;

      if (!this.inited)
      {
        this.inited = true;
        if (LogEvent != null)
          LogEvent("Init " + this);
        try
        {
          this.OnInit();
        }
        catch (Exception exception)
        {
          OnException("OnInit", exception);
        }
      }

      if (LogEvent != null)
        LogEvent("Enter " + this);
      try
      {
        this.OnEnter();
      }
      catch (Exception exception)
      {
        OnException("OnEnter", exception);
      }
    }

    /// <summary>
    /// After Exit, outermostContext is null, so exceptions from OnRelease in Release go to the
    /// Unity log.
    /// </summary>
    public virtual void OnException(String metod, Exception exception)
    {
      var outermostContext = this.GetOutermostContext();
      if (outermostContext != null)
      {
        outermostContext.OnException(metod, exception);
      }
      else
      {
        UnityEngine.Debug.LogException(exception);
      }
    }

    public void Exit()
    {
      if (LogEvent != null)
        LogEvent("Exit " + this);
      try
      {
        this.OnExit();
      }
      catch (Exception exception)
      {
        OnException("OnExit", exception);
      }
      // After this point PostEvent reports an error, and Transit and Terminate cannot reach the
      // machine.
      this.outermostContext = null;
      this.contextObject = null;
    }

    public void Release()
    {
      // A state already exited, for example one held in HistoryItem, skips Exit and only runs
      // OnRelease.
      if (this.contextObject != null)
        this.Exit();

      if (LogEvent != null)
        LogEvent("Release " + this);
      try
      {
        this.OnRelease();
      }
      catch (Exception exception)
      {
        OnException("OnRelease", exception);
      }
    }

    #endregion

    public void PostEvent(Event ev)
    {
      var stateMachine = this.GetOutermostContext();

      if (stateMachine == null)
      {
        UnityEngine.Debug.LogError(
          string.Format("Can't send event {0}, no context, state not inited or already released", ev));
        return;
      }
      stateMachine.PostEvent(ev);
    }

    /// <summary>
    /// Returns DiscardEvent so that an OnEvent handler can write return Transit&lt;X&gt;() and mark
    /// the event as handled.
    /// </summary>
    public ReactionResult Transit<T>() where T : State
    {
      this.outermostContext.Transit<T>(null);
      return this.DiscardEvent();
    }

    public ReactionResult Transit<T>(Object startParams) where T : State
    {
      this.outermostContext.Transit<T>(startParams);
      return this.DiscardEvent();
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnEnter()
    {
    }

    protected virtual void OnRelease()
    {
    }

    protected virtual void OnExit()
    {
    }

    protected ReactionResult DeferEvent()
    {
      return ReactionResult.DeferEvent;
    }

    protected ReactionResult DiscardEvent()
    {
      return ReactionResult.DiscardEvent;
    }

    protected ReactionResult ForwardEvent()
    {
      return ReactionResult.ForwardEvent;
    }

    /// <summary>
    /// Also counts the current event as handled.
    /// </summary>
    protected ReactionResult Terminate()
    {
      this.outermostContext.Terminate();
      return ReactionResult.DiscardEvent;
    }

    /// <summary>
    /// Event type carrying the name of the failing hook and its exception.
    /// </summary>
    public class HandlerException : Event
    {
      public readonly string Metod;
      public readonly Exception Exception;

      public HandlerException(string metod, Exception exception)
      {
        this.Metod = metod;
        this.Exception = exception;
      }
    }
  }
}
