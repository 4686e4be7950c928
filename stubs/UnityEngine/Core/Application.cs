// Part of the stand-in for the Unity engine: Application (data folders set by the host, platform, quit, old level loading, log event).
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static string s_Root;
        internal static string s_LastURL;

        internal static int s_MainThread = -1;
        private static readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<string, string, LogType>> s_OtherThreadLogs = new System.Collections.Concurrent.ConcurrentQueue<Tuple<string, string, LogType>>();

        // logMessageReceived is raised on the main thread: messages of other threads wait for the next frame.
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (s_MainThread >= 0 && s_MainThread != Environment.CurrentManagedThreadId)
            {
                s_OtherThreadLogs.Enqueue(Tuple.Create(condition, stackTrace, type));
                return;
            }
            LogCallback a = logMessageReceived;
            if (a != null) a(condition, stackTrace, type);
        }

        internal static void FlushOtherThreadLogs(bool deliver = true)
        {
            s_MainThread = Environment.CurrentManagedThreadId;
            Tuple<string, string, LogType> l;
            while (s_OtherThreadLogs.TryDequeue(out l))
            {
                LogCallback a = logMessageReceived;
                if (a != null && deliver) a(l.Item1, l.Item2, l.Item3);
            }
        }

        private static string Folder(string sub)
        {
            string p = Path.Combine(s_Root ?? Path.Combine(Path.GetTempPath(), "UnityEngineStandIn"), sub);
            Directory.CreateDirectory(p);
            return p.Replace('\\', '/');
        }

        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }
        public static string dataPath { get { return Folder("data"); } }
        public static string absoluteURL { get { return ""; } }

        /// <summary>
        /// Defaults to Android on any machine, whereas Unity reports the platform it actually runs
        /// on; only the host changes it.
        /// </summary>
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get; internal set; } = true;
        public static string version { get; internal set; } = "1.0";
        /// <summary>
        /// Stays English unless the host sets it, whereas Unity reports the language of the
        /// operating system.
        /// </summary>
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only sets a request flag for the engine loop, whereas Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.s_QuitRequested = true; }
        /// <summary>
        /// Only records the URL in s_LastURL and opens nothing, whereas Unity hands it to the
        /// system browser.
        /// </summary>
        public static void OpenURL(string url) { s_LastURL = url; }

        [Obsolete("Use SceneManager")]
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { SceneManager.LoadScene(name, LoadSceneMode.Single); }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) { SceneManager.LoadScene(index, LoadSceneMode.Single); }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevelAdditive(int index) { SceneManager.LoadScene(index, LoadSceneMode.Additive); }
        [Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive); }
        [Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return SceneManager.LoadSceneAsync(index, LoadSceneMode.Additive); }

        internal static void ResetSettings()
        {
            platform = RuntimePlatform.Android;
            isFocused = true;
            systemLanguage = SystemLanguage.English;
            targetFrameRate = -1;
            s_LastURL = null;
        }
    }
}
