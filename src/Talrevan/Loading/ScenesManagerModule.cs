/*
 * Registers RelevanceManagerImplementation as the single shared RelevanceManager in the dependency
 * injection container, so every menu tile subscribes to the same checker.
 */
using UnityEngine;
using Talrevan.StateSystem;

namespace Talrevan.Loading
{
    using Daltalia.DependencyInjection;

    public class ScenesManagerModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<RelevanceManager, RelevanceManagerImplementation>(new LifetimeSingleton());
        }
    }
}
