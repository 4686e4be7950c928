/*
 * Registers the fly camera and its mechanic. Any InteractiveCameraMechanic resolved while a
 * FlyCamera is being built comes out as a FlyCameraMechanic instead.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	[ModuleDependency(typeof(InteractiveCameraModule))]
	public class FlyCameraModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<FlyCamera>();
			container.RegisterType<FlyCameraMechanic>();
			container.OverrideTypeContext<FlyCamera, InteractiveCameraMechanic, FlyCameraMechanic>();
		}
	}
}
