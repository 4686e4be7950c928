/*
 * Registers AchievementsSettingsManager with a singleton lifetime, after the user settings module
 * it depends on for its injected UserSettingsManager.
 */
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;

namespace Talrevan.Achievements
{
    [ModuleDependency(typeof(UserSettingsModule))]
    public class AchievementsSettingsModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<AchievementsSettingsManager>(new LifetimeSingleton());
        }
    }
}
