using Daltalia.Cameras;
using Daltalia.DependencyInjection;

namespace Daltalia.ApplicationStates
{   
    [ModuleDependency(typeof(CameraManagerModule))]
    public class NavigationStateModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<ApplicationFSM.Navigation>();
        }
    }
    
    [ModuleDependency(typeof(CameraManagerModule))]
    public class OrbitViewStateModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<ApplicationFSM.OrbitView>(new LifetimeExternalControll());
        }
    }
}
