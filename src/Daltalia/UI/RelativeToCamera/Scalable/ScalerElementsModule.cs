/*
 * Registers the scalable elements manager in the container under a hierarchical lifetime, after
 * the camera manager module it depends on.
 */
using Daltalia.Cameras;
using Daltalia.DependencyInjection;

namespace Daltalia.UI.RelativeToCamera.Scalable
{
	[ModuleDependency(typeof(CameraManagerModule))]
	public class ScalerElementsModule : Module {

		public override void RegisterTypes(Container container)
		{
            container.RegisterType<ElementsManager<ScalableElement>, ElementsManagerBase<ScalableElement, ScalableSettings>>(new LifetimeHierarchical());
		}
	}
}
