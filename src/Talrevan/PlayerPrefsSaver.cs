/*
 * Stores and reads the sound and music volumes in PlayerPrefs, writing to disk on every change.
 */
using UnityEngine;

namespace Talrevan
{
    public static class PlayerPrefsSaver
    {
        private const string audioPrefsName = "AudioVolume";
        private const string musicPrefsName = "MusicVolume";

        private const float defaultAudio = 0.7f;
        private const float defaultMusic = 0.7f;
        
        public static void SetAudio (float value)
        {
            PlayerPrefs.SetFloat(audioPrefsName, value);
            // Save writes the value at once instead of waiting for a normal quit.
            PlayerPrefs.Save();
        }

        public static void SetMusic (float value)
        {
            PlayerPrefs.SetFloat(musicPrefsName, value);
            PlayerPrefs.Save();
        }

        public static float GetAudio ()
        {
            // Returns 0.7 until a value has been saved under this key.
            return PlayerPrefs.GetFloat(audioPrefsName, defaultAudio);
        }

        public static float GetMusic ()
        {
            return PlayerPrefs.GetFloat(musicPrefsName, defaultMusic);
        }
    }
}
