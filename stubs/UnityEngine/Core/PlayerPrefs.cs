// Part of the stand-in for the Unity engine: PlayerPrefs, kept in a JSON file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception { public PlayerPrefsException(string error) : base(error) { } }

    public sealed class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    // Unity keeps prefs in platform storage; here each key in the JSON file maps
                    // to an array of a type tag ("i", "f", else string) and the value's text. A
                    // file that fails to parse only logs a warning and keeps the entries read
                    // before the failure.
                    try
                    {
                        foreach (KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                        {
                            string[] tv = p.Value.Deserialize<string[]>();
                            s_Values[p.Key] = tv[0] == "i" ? int.Parse(tv[1]) : tv[0] == "f" ? (object)float.Parse(tv[1], System.Globalization.CultureInfo.InvariantCulture) : tv[1];
                        }
                    }
                    catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
                }
                return s_Values;
            }
        }

        internal static void ResetMemory() { s_Values = new Dictionary<string, object>(); }
        internal static void Reload() { s_Values = null; }

        private static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static void Save()
        {
            if (s_Values == null) return;
            Dictionary<string, string[]> d = new Dictionary<string, string[]>();
            foreach (KeyValuePair<string, object> p in s_Values)
                d[p.Key] = p.Value is int ? new[] { "i", p.Value.ToString() }
                    : p.Value is float ? new[] { "f", ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) }
                    : new[] { "s", (string)p.Value };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(d));
        }
    }
}
