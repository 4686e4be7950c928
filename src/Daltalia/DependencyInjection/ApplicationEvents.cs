using System;

namespace Daltalia.DependencyInjection
{
  public interface ApplicationEvents
  {
    void ApplicationPauseHandlerRegister(Action<bool> action);

    void ApplicationPauseHandlerUnregister(Action<bool> action);

    void ApplicationFocusHandlerRegister(Action<bool> action);

    void ApplicationFocusHandlerUnregister(Action<bool> action);

    void ApplicationQuitHandlerRegister(Action action);

    void ApplicationQuitHandlerUnregister(Action action);

    void OnGUIHandlerRegister(Action action);

    void OnGUIHandlerUnregister(Action action);

    void OnDrawGizmosHandlerRegister(Action action);

    void OnDrawGizmosHandlerUnregister(Action action);
  }
}
