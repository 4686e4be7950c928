/*
 * Registers PanoramicCamera and its mechanic after the orbit-view module, and overrides the orbit
 * mechanic type within PanoramicCamera's context.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	[ModuleDependency(typeof(OrbitViewCameraModule))]
	public class PanoramicViewCameraModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<PanoramicCamera>();
			container.RegisterType<PanoramicCameraMechanic>();
			container.OverrideTypeContext<PanoramicCamera, OrbitViewCameraMechanic, PanoramicCameraMechanic>();
		}
	}
}
