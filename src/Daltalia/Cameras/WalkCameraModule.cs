/*
 * Registers the walk camera and its mechanic. Any InteractiveCameraMechanic resolved while a
 * WalkCamera is being built becomes a WalkCameraMechanic instead.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	[ModuleDependency(typeof(InteractiveCameraModule))]
	public class WalkCameraModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<WalkCamera>();
			container.RegisterType<WalkCameraMechanic>();
			container.OverrideTypeContext<WalkCamera, InteractiveCameraMechanic, WalkCameraMechanic>();
		}
	}
}
