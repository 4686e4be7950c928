/*
 * Dependency-injection modules that register the application state machine and its Navigation and
 * OrbitView states with the container, each declaring the module it depends on.
 */
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using Daltalia.FSM;

namespace Daltalia.ApplicationStates
{   
    [ModuleDependency(typeof(CameraManagerModule))]
    public class NavigationStateModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            // Registered without a lifetime argument, unlike OrbitView and ApplicationFSM below.
            container.RegisterType<ApplicationFSM.Navigation>();
        }
    }
    
    [ModuleDependency(typeof(CameraManagerModule))]
    public class OrbitViewStateModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            // OrbitView and ApplicationFSM both use LifetimeExternalControll, and both modules
            // depend on other modules being set up first.
            container.RegisterType<ApplicationFSM.OrbitView>(new LifetimeExternalControll());
        }
    }

    // The application state machine that FSMStateHook components and the state nodes inject; a new one per level, like OrbitView.
    [ModuleDependency(typeof(StateMachineModule))]
    public class ApplicationFSMModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<ApplicationFSM>(new LifetimeExternalControll());
        }
    }
}
