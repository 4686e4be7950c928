/*
 * Binds the orbit-view transform filter, mechanic and smooth interpolator interfaces to their
 * implementations, and registers the mechanic's settings, after UnityCameraModule.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	[ModuleDependency(typeof(UnityCameraModule))]
	public class OrbitViewCameraModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<OrbitViewTransformFilter, OrbitViewTransformFilterImpl>();
			container.RegisterType<OrbitViewCameraMechanicImplementation.Settings>();
			container.RegisterType<OrbitViewCameraMechanic, OrbitViewCameraMechanicImplementation>();
			container.RegisterType<OrbitViewSmoothInterpolator, OrbitViewSmoothInterpolatorImpl>();
		}
	}
}
