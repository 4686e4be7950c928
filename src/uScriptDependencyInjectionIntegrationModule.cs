/*
 * Injects uScript logic and event objects through the container by subscribing to their static
 * InjectEvent when the module registers its types.
 */
using Daltalia.DependencyInjection;

public class uScriptDependencyInjectionIntegrationModule : Module
{
    Container container;

    void uScriptInjecting(object obj)
    {
        container.Inject(obj);
    }

    public override void RegisterTypes(Container container)
    {
        // Stored first, because the handlers read it on every injection.
        this.container = container;

        //Это примерно то же самое что и InitManagerFromScene, только это работает на активацию uScriptLogicInject.
        uScriptLogicInject.InjectEvent += uScriptInjecting;
        uScriptEventInject.InjectEvent += uScriptInjecting;
    }
}
