/*
 * Registers the interactive mechanic's settings and the SuperSphere implementation with its
 * settings, and declares InteractiveCameraMechanic without binding an implementation.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	[ModuleDependency(typeof(UnityCameraModule))]
	public class InteractiveCameraModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<InteractiveCameraMechanicImpl.Settings>();

			container.DeclareType<InteractiveCameraMechanic>();
			container.RegisterType<SuperSphereImpl.Settings>();
			container.RegisterType<SuperSphere, SuperSphereImpl>();
		}
	}
}
