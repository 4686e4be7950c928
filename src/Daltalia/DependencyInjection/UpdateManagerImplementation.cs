using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Daltalia.DependencyInjection
{
  /// <summary>
  /// Per-frame service. It starts queued coroutines on the MonoBehaviour passed to Update, which is
  /// RootContext, and then runs the registered update actions.
  /// </summary>
  public class UpdateManagerImplementation : UpdateManager
  {
    private readonly WeakDelegate weakDelegate = new WeakDelegate();
    private readonly List<IEnumerator> routineBuffer = new List<IEnumerator>();

    public void UpdateAdd(Action action)
    {
      this.weakDelegate.Add(action);
    }

    public void UpdateRemove(Action action)
    {
      this.weakDelegate.Remove(action);
    }

    /// <summary>
    /// The routine is only queued. It starts on the next Update call.
    /// </summary>
    public void CoroutineStart(IEnumerator routine)
    {
      this.routineBuffer.Add(routine);
    }

    /// <summary>
    /// Count is read on every pass, so a routine queued during a StartCoroutine call in this loop
    /// also starts this frame. Actions run after coroutines start, through WeakDelegate.
    /// </summary>
    public void Update(MonoBehaviour monoBehaviour)
    {
      for (var i = 0; i < this.routineBuffer.Count; i++)
        monoBehaviour.StartCoroutine(this.routineBuffer[i]);
      this.routineBuffer.Clear();

      this.weakDelegate.Invoke();
    }
  }
}
