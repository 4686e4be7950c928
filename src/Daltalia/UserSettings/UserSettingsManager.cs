/*
 * Hands out the settings objects; UserSettingsManagerImplementation loads and saves them.
 */
using System;

namespace Daltalia.UserSettings
{
    public interface UserSettingsManager
    {
        UserSettings GetSettings(Type settingsType, string tag);
    }
}
