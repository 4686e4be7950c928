/*
 * Registers the fader elements manager in the container under a hierarchical lifetime; the
 * attribute declares that it needs the camera manager module.
 */
using Daltalia.Cameras;
using Daltalia.DependencyInjection;

namespace Daltalia.UI.RelativeToCamera.Fader
{
    [ModuleDependency(typeof(CameraManagerModule))]
    public class FaderModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<ElementsManager<FaderElement>, ElementsManagerBase<FaderElement, FaderSettings>>(new LifetimeHierarchical());
        }
    }
}
