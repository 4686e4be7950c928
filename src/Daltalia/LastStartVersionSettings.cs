/*
 * User settings holding a single version string, empty until something assigns it.
 */
using UnityEngine;
using Daltalia.UserSettings;

namespace Daltalia
{
    public class LastStartVersionSettings : UserSettings.UserSettings
    {
        public string version = string.Empty;
    }
}
