/*
 * User settings holding a single language string, empty until something assigns it.
 */
using UnityEngine;
using Daltalia.UserSettings;

namespace Daltalia
{
    public class LocalizationSettings : UserSettings.UserSettings
    {
        public string lang = string.Empty;
    }
}
