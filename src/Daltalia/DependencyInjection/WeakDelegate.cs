/*
 * List of handlers that keeps each target through a WeakReference and calls it by reflection, so
 * registering does not keep the target alive. Remove only nulls a slot, and Invoke compacts the
 * list as it walks it, so handlers may remove themselves or others while an Invoke is running.
 * Handlers whose target has been collected are dropped with a warning, and exceptions thrown by
 * one handler are logged without stopping the rest.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Object = UnityEngine.Object;

namespace Daltalia.DependencyInjection
{
  public class WeakDelegate
  {
    readonly List<WeakDelegateRecord> delegateList = new List<WeakDelegateRecord>();

    /// <summary>
    /// Removing first means the same target and method pair is never stored twice.
    /// </summary>
    public void Add(Delegate del)
    {
      this.Remove(del);
      var weakDelegateRecord = new WeakDelegateRecord(del);
      this.delegateList.Add(weakDelegateRecord);
    }

    /// <summary>
    /// A match needs the same target reference and the same MethodInfo. Static handlers have a null
    /// target and are matched by method alone.
    /// </summary>
    public void Remove(Delegate del)
    {
      for (var i = 0; i < delegateList.Count; i++)
      {
        var weakDelegateRecord = delegateList[i];
        if (weakDelegateRecord == null)
          continue;

        // A static handler's target is null, and a WeakReference to null is never alive, so only
        // instance handlers are skipped here.
        if (!weakDelegateRecord.Method.IsStatic && !weakDelegateRecord.Target.IsAlive)
          continue;

        if (weakDelegateRecord.Target.Target == del.Target && weakDelegateRecord.Method == del.Method)
        {
          // The slot is nulled instead of removed, so indices stay valid for an Invoke in
          // progress. Invoke removes the null later.
          delegateList[i] = null;
          return;
        }
      }
    }

    /// <summary>
    /// Count is reread each pass, so handlers added during Invoke are called in the same pass. The
    /// parameters must fit each handler's signature, or that handler's call throws and is logged.
    /// </summary>
    public void Invoke(params object[] parameters)
    {
      for (var i = 0; i < delegateList.Count; i++)
      {
        var weakDelegateRecord = delegateList[i];
        if (weakDelegateRecord == null)
        {
          // Decrementing i keeps the loop on the element that shifted into this index.
          delegateList.RemoveAt(i--);
          continue;
        }

        if (!weakDelegateRecord.Method.IsStatic && !weakDelegateRecord.Target.IsAlive)
        {
          UnityEngine.Debug.LogWarning(string.Format("Object of type {0}(method '{1}') don't removed from delegate",
            weakDelegateRecord.TargetType, weakDelegateRecord.Method.Name));
          delegateList.RemoveAt(i--);
          continue;
        }

        try
        {
          weakDelegateRecord.Method.Invoke(weakDelegateRecord.Target.Target, parameters);
        }
        catch (Exception exception)
        {
          UnityEngine.Debug.LogException(exception);
        }
      }
    }

    class WeakDelegateRecord
    {
      public readonly WeakReference Target;
      public readonly Type TargetType;
      public readonly MethodInfo Method;

      public WeakDelegateRecord(Delegate action)
      {
        this.Target = new WeakReference(action.Target);
        // A static handler has no target, so its declaring type is kept for the warning text.
        this.TargetType = action.Target != null ? action.Target.GetType() : action.Method.DeclaringType;
        this.Method = action.Method;
      }
    }
  }
}
