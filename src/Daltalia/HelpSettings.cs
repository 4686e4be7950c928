/*
 * User settings holding one string array of started help screens, empty at first.
 */
using UnityEngine;
using Daltalia.UserSettings;

namespace Daltalia
{
    public class HelpSettings : UserSettings.UserSettings
    {
        public string[] helpScreensStarted = new string[0];
    }
}
