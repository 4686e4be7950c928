/*
 * Unity component that owns the process-wide UnityContainer and forwards its own Unity messages to
 * it. These are pause, focus, quit, GUI, gizmos and the per-frame Update. It passes itself to
 * Update so the container can start coroutines on it.
 */
using UnityEngine;

namespace Daltalia.DependencyInjection
{
  public class RootContext : MonoBehaviour
  {
    /// <summary>
    /// Static, so every RootContext and every caller of GetContainer share one container.
    /// </summary>
    static UnityContainer container;

    /// <summary>
    /// Creates and initialises the container on first use. The field is assigned before Init, so
    /// any GetContainer call made during module registration returns this instance instead of
    /// creating a second one.
    /// </summary>
    public static UnityContainer GetContainer()
    {
      if (container == null)
      {
        container = new UnityContainer();
        container.Init();
      }
      return container;
    }

    void OnApplicationPause(bool pause)
    {
      RootContext.GetContainer().OnApplicationPause(pause);
    }

    void OnApplicationFocus(bool fucus)
    {
      RootContext.GetContainer().OnApplicationFocus(fucus);
    }

    void OnApplicationQuit()
    {
      RootContext.GetContainer().OnApplicationQuit();
    }

    void OnGUI()
    {
      RootContext.GetContainer().OnGUI();
    }

    void OnDrawGizmos()
    {
      RootContext.GetContainer().OnDrawGizmos();
    }

    /// <summary>
    /// Forces the container into existence before Update, which reads the field directly.
    /// </summary>
    void Awake()
    {
      RootContext.GetContainer();
    }

    void Update()
    {
      // Unity runs Awake before the first Update, so the field is set by this point.
      container.Update(this);
    }
  }
}
