// Part of the stand-in for the Unity engine: the host's side (start/ and the tests only; the game's code never calls it).
using System;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Hooks for the other parts of the stand-in: input rolls its per-frame state at FrameStarted, the UI raises
        // Canvas.willRenderCanvases at BeforeRender (after LateUpdate, before OnGUI), and every part clears its static
        // state at Resetting.
        public static event Action FrameStarted;
        public static event Action BeforeRender;
        public static event Action Resetting;

        // Seconds of game time per frame (Time.deltaTime at timeScale 1).
        public static float FrameTime { get; set; } = 1f / 60f;

        // When set, frames are paced to real time (FrameTime each), e.g. while downloads run in the background.
        public static bool RealTimePacing { get; set; }

        public static bool LogToConsole { get; set; } = true;

        // The Resources folder; null means "Resources" next to the assemblies.
        public static string ResourcesFolder { get; set; }

        public static string LastOpenedURL { get { return Application.s_LastURL; } }

        public static bool HasQuit { get { return Engine.s_HasQuit; } }

        internal static void RaiseFrameStarted() { Action a = FrameStarted; if (a != null) a(); }
        internal static void RaiseBeforeRender() { Action a = BeforeRender; if (a != null) a(); }

        // Tests: destroys every object, clears scenes (and their registrations), coroutines, invokes, time,
        // PlayerPrefs in memory, the Resources cache, the screen and application settings; the data folder stays.
        public static void Reset()
        {
            Engine.Reset();
            Application.FlushOtherThreadLogs(false);
            Application.ResetSettings();
            Screen.ResetSettings();
            FrameTime = 1f / 60f;
            RealTimePacing = false;
            Action a = Resetting;
            if (a != null) a();
        }

        // Runs one frame; false once the application has quit.
        public static bool RunFrame()
        {
            long start = Stopwatch.GetTimestamp();
            bool running = Engine.RunFrame();
            if (RealTimePacing)
            {
                double left = FrameTime - (Stopwatch.GetTimestamp() - start) / (double)Stopwatch.Frequency;
                if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
            }
            return running;
        }

        // Runs up to n frames, fewer if the application quits; returns the frames run.
        public static int RunFrames(int n)
        {
            int i = 0;
            while (i < n && !Engine.s_HasQuit) { RunFrame(); i++; }
            return i;
        }

        // Runs until Application.Quit (after OnApplicationQuit) or maxFrames; returns the frames run.
        public static int RunUntilQuit(int maxFrames) { return RunFrames(maxFrames); }

        // Scenes made in code: build() creates the scene's objects; they wake (Awake, OnEnable) once it returns.
        // Build indices follow the order of registration.
        public static void RegisterScene(string name, Action build)
        {
            int i = Scenes.IndexOf(name);
            if (i >= 0) Scenes.Registered[i] = new System.Collections.Generic.KeyValuePair<string, Action>(name, build);
            else Scenes.Registered.Add(new System.Collections.Generic.KeyValuePair<string, Action>(name, build));
        }

        // Loads a scene at once (Single), as the engine loads the first scene.
        public static void LoadScene(string name) { Scenes.LoadNow(name, SceneManagement.LoadSceneMode.Single); }

        public static void SetScreen(int width, int height, float dpi) { Screen.s_Width = width; Screen.s_Height = height; Screen.s_Dpi = dpi; }

        // persistentDataPath = root/persistent, temporaryCachePath = root/cache, dataPath = root/data; PlayerPrefs are read anew from there.
        public static void SetDataFolder(string root)
        {
            Application.s_Root = root;
            PlayerPrefs.Reload();
        }

        public static void SetSystemLanguage(SystemLanguage language) { Application.systemLanguage = language; }

        // Sends OnApplicationPause(paused) to every active component.
        public static void SetPaused(bool paused) { Engine.BroadcastAll("OnApplicationPause", paused); }

        // Sends OnApplicationFocus(focus) to every active component.
        public static void SetFocus(bool focus) { Application.isFocused = focus; Engine.BroadcastAll("OnApplicationFocus", focus); }

        public static void SetLayerName(int layer, string name) { LayerMask.Names[layer] = name ?? ""; }
    }
}
