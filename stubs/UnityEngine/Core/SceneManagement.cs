// Part of the stand-in for the Unity engine: scenes (code-made ones registered by the host, else empty) and SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        private static int s_NextHandle;
        public readonly int Handle = ++s_NextHandle;
        public string Name;
        public int BuildIndex = -1;
        public bool IsLoaded = true;
        public readonly List<GameObject> Roots = new List<GameObject>();
    }

    public struct Scene
    {
        private readonly SceneData m_Data;

        internal Scene(SceneData data) { m_Data = data; }

        internal SceneData Data { get { return m_Data; } }
        public int handle { get { return m_Data != null ? m_Data.Handle : 0; } }
        public string name { get { return m_Data != null ? m_Data.Name : null; } }
        /// <summary>
        /// Builds the path from the name under a fixed Assets/Scenes folder, while Unity gives the
        /// real path of the scene asset.
        /// </summary>
        public string path { get { return m_Data != null && m_Data.BuildIndex >= 0 ? "Assets/Scenes/" + m_Data.Name + ".unity" : ""; } }
        public int buildIndex { get { return m_Data != null ? m_Data.BuildIndex : -1; } }
        public bool isLoaded { get { return m_Data != null && m_Data.IsLoaded; } }

        public static bool operator ==(Scene a, Scene b) { return a.m_Data == b.m_Data; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Data != b.m_Data; }
        public override bool Equals(object other) { return other is Scene && (Scene)other == this; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene(Scenes.Active); }

        public static Scene GetSceneByName(string name) { return new Scene(Scenes.Loaded.FirstOrDefault(s => s.Name == name)); }
        public static Scene GetSceneByBuildIndex(int buildIndex) { return new Scene(Scenes.Loaded.FirstOrDefault(s => s.BuildIndex == buildIndex)); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// A name that was never registered is still queued and later loads as an empty scene with
        /// build index -1, while Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Scenes.Queue(Scenes.NameOf(sceneName), mode, false); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { string n = Scenes.NameOf(sceneBuildIndex); if (n != null) Scenes.Queue(n, mode, false); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// Likewise returns an operation for an unregistered name, where Unity logs an error and
        /// returns null.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Scenes.Queue(Scenes.NameOf(sceneName), mode, true); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { string n = Scenes.NameOf(sceneBuildIndex); return n != null ? Scenes.Queue(n, mode, true) : null; }

        [Obsolete("Use UnloadSceneAsync")]
        public static bool UnloadScene(string sceneName) { return Scenes.Unload(GetSceneByName(sceneName).Data); }
        [Obsolete("Use UnloadSceneAsync")]
        public static bool UnloadScene(int sceneBuildIndex) { return Scenes.Unload(GetSceneByBuildIndex(sceneBuildIndex).Data); }
        [Obsolete("Use UnloadSceneAsync")]
        public static bool UnloadScene(Scene scene) { return Scenes.Unload(scene.Data); }

        internal static void RaiseLoaded(Scene s, LoadSceneMode mode) { if (sceneLoaded != null) sceneLoaded(s, mode); }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    // Scene state and loading: a load happens at the start of the next frame; an async load finishes over a few frames.
    internal static class Scenes
    {
        internal sealed class Load
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Op;
            public int Frames;
        }

        internal static readonly List<KeyValuePair<string, Action>> Registered = new List<KeyValuePair<string, Action>>();
        internal static readonly List<SceneData> Loaded = new List<SceneData>();
        internal static readonly List<Load> Pending = new List<Load>();
        internal static SceneData Active;
        internal static SceneData DontDestroy;
        internal static SceneData s_Building;

        static Scenes() { Reset(); }

        internal static void Reset()
        {
            Registered.Clear();
            Loaded.Clear();
            Pending.Clear();
            s_Building = null;
            DontDestroy = new SceneData { Name = "DontDestroyOnLoad" };
            Active = new SceneData { Name = "Untitled" };
            Loaded.Add(Active);
        }

        internal static int IndexOf(string name) { return Registered.FindIndex(p => p.Key == name); }

        internal static string NameOf(string nameOrPath)
        {
            string n = nameOrPath ?? "";
            int slash = n.LastIndexOf('/');
            if (slash >= 0) n = n.Substring(slash + 1);
            if (n.EndsWith(".unity", StringComparison.OrdinalIgnoreCase)) n = n.Substring(0, n.Length - 6);
            return n;
        }

        internal static string NameOf(int index)
        {
            if (index >= 0 && index < Registered.Count) return Registered[index].Key;
            Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
            return null;
        }

        internal static AsyncOperation Queue(string name, LoadSceneMode mode, bool async)
        {
            Load l = new Load { Name = name, Mode = mode, Op = async ? new AsyncOperation() : null };
            Pending.Add(l);
            return l.Op;
        }

        internal static void Tick()
        {
            foreach (Load l in Pending.ToArray())
            {
                if (l.Op == null) { Pending.Remove(l); LoadNow(l.Name, l.Mode); continue; }
                // Async: progress rises to 0.9 over three frames, then the scene activates when allowed.
                l.Frames++;
                l.Op.progress = Math.Min(0.9f, l.Frames * 0.3f);
                if (l.Frames < 3 || !l.Op.allowSceneActivation) break;
                Pending.Remove(l);
                LoadNow(l.Name, l.Mode);
                l.Op.Complete();
                break;
            }
        }

        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                SceneData[] old = Loaded.ToArray();
                Engine.DestroyGameObjects(old.SelectMany(s => s.Roots).ToArray());
                foreach (SceneData s in old) { s.IsLoaded = false; Loaded.Remove(s); }
            }
            SceneData scene = new SceneData { Name = name, BuildIndex = IndexOf(name) };
            Loaded.Add(scene);
            if (mode == LoadSceneMode.Single || Active == null || !Active.IsLoaded) Active = scene;
            Action build = scene.BuildIndex >= 0 ? Registered[scene.BuildIndex].Value : null;
            SceneData prev = s_Building;
            s_Building = scene;
            Engine.s_Deferring++;
            try { if (build != null) build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_Building = prev; Engine.EndDeferring(); }
            SceneManager.RaiseLoaded(new Scene(scene), mode);
            Engine.BroadcastAll("OnLevelWasLoaded", scene.BuildIndex);
        }

        internal static bool Unload(SceneData s)
        {
            if (s == null || !Loaded.Contains(s) || Loaded.Count <= 1) return false;
            Engine.DestroyGameObjects(s.Roots.ToArray());
            s.IsLoaded = false;
            Loaded.Remove(s);
            if (Active == s) Active = Loaded[0];
            return true;
        }
    }
}
