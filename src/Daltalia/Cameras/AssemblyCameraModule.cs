/*
 * Registers AssemblyCamera and its mechanic after the orbit-view module, and overrides the orbit
 * mechanic type within AssemblyCamera's context.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	[ModuleDependency(typeof(OrbitViewCameraModule))]
	public class AssemblyCameraModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<AssemblyCamera>();
			container.RegisterType<AssemblyCameraMechanic>();

			container.OverrideTypeContext<AssemblyCamera, OrbitViewCameraMechanic, AssemblyCameraMechanic>();
		}
	}
}
