/*
 * Injects dependencies into a MonoBehaviour from the root container. The call also offers the
 * behaviour's own GameObject as a tagged dependency, and it runs at most once per caller-held
 * field.
 */
using System;
using UnityEngine;

namespace Daltalia.DependencyInjection
{
  public class InjectHelper
  {
    /// <summary>
    /// Same tag that UnityContainer.RegisterBaseTypes declares for GameObject, so members asking
    /// for GameObject with this tag get the owner's object.
    /// </summary>
    public const string InjectGOTag = "#rootGO";
    static readonly InjectHelper Instance = new InjectHelper();

    /// <summary>
    /// The ref field acts as a done flag. It is set before injecting, so a failed injection is not
    /// retried by a later call.
    /// </summary>
    public static void InjectMonoBehaviour(MonoBehaviour monoBehaviour, ref InjectHelper injectHelper)
    {
      if (injectHelper != null)
        return;
      injectHelper = InjectHelper.Instance;
      ContextOverride[] overrides = {
                new DependecyOverride(typeof (GameObject), InjectGOTag, monoBehaviour.gameObject),
            };

      try
      {
        RootContext.GetContainer().Inject(monoBehaviour, overrides);
      }
      catch (Exception exception)
      {
        // Unwraps to the innermost exception, which usually holds the real cause. The error is
        // logged and not rethrown.
        while (exception.InnerException != null)
          exception = exception.InnerException;
        Debug.LogError(
          string.Format("Inject in monobehavior '{0}' exception: {1} : {2}\r\n{3}", monoBehaviour.GetType().Name,
            exception.GetType().Name, exception.Message, exception.StackTrace));
      }
    }
  }
}
