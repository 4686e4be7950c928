/*
 * Registers LeaderBoardsManager with a singleton lifetime in the container.
 */
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;

namespace Talrevan.Achievements
{
    public class LeaderBoardsManagerModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<LeaderBoardsManager>(new LifetimeSingleton());
        }
    }
}
