/*
 * Produces factory delegates that resolve a settings type through UserSettingsManager.GetSettings
 * with no tag, so the container's instance is the manager's cached, disk-loaded object.
 */
using System;

namespace Daltalia.UserSettings
{
    public class CreationSettingsProxy
    {
        Type settingsType;

        public static Func<UserSettingsManager, object> CreateProxy(Type type)
        {
            var proxy = new CreationSettingsProxy { settingsType = type };
            // The delegate is bound to this proxy, which keeps settingsType alive.
            return proxy.CreateObject;
        }

        /// <summary>
        /// Создает возвратный объект на основе UserSettingsManager'а.
        /// </summary>
        /// <param name="userSettingsManager">Менеджер настроек</param>
        /// <returns>Будет возвращен объект настроек.</returns>
        object CreateObject(UserSettingsManager userSettingsManager)
        {
            return userSettingsManager.GetSettings(settingsType, null);
        }
    }
}
