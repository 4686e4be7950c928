/*
 * Registers InstallManager with the dependency container under a singleton lifetime.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Launcher
{
	public class InstallManagerModule : Module
	{
		public override void RegisterTypes (Container container)
		{
			container.RegisterType<InstallManager>(new LifetimeSingleton());
		}
	}
}
