/*
 * Registers CameraManagerImpl as the CameraManager under a LifetimeSingleton lifetime.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	public class CameraManagerModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<CameraManager, CameraManagerImpl>(new LifetimeSingleton());
		}
	}
}
