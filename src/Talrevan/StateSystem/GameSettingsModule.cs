/*
 * Registers GameSettingsImpletementation as the GameSettings to inject, under LifetimeSingleton.
 * Components such as DemoClick and LoadWeaponMenuOnClick read values that others wrote into it.
 */
using Daltalia.DependencyInjection;

namespace Talrevan.StateSystem
{
    public class GameSettingsModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<GameSettings, GameSettingsImpletementation>(new LifetimeSingleton());
        }
    }
}
