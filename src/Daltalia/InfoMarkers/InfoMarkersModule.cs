/*
 * Binds InfoMarkersManager to InfoMarkersManagerImpl in the dependency-injection container,
 * registered with a LifetimeSingleton lifetime.
 */
using UnityEngine;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using Daltalia.Cameras;

namespace Daltalia.InfoMarkers
{
    public class InfoMarkersModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<InfoMarkersManager, InfoMarkersManagerImpl>(new LifetimeSingleton());
        }
    }
}
