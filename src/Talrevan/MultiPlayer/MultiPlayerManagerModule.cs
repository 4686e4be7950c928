/*
 * Registers MultiPlayerManager in the dependency container under a LifetimeSingleton lifetime, for
 * injection elsewhere.
 */
using Daltalia.DependencyInjection;

namespace Talrevan.MultiPlayer
{
    public class MultiPlayerManagerModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<MultiPlayerManager>(new LifetimeSingleton());
        }
    }
}
