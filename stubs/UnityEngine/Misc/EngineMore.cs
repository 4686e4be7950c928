// Part of the stand-in for the Unity engine: joins the per-frame work of the input, animation, audio and camera parts to
// the player loop (EngineHost's hooks), and their reset for tests.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class EngineMore
    {
#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void Join()
        {
            EngineHost.FrameStarted += InputHost.BeginFrame;
            EngineHost.BeforeRender += BeforeRender;
            EngineHost.Resetting += Reset;
        }

        // After LateUpdate: animations and sounds advance, then the cameras render.
        static void BeforeRender()
        {
            Animation.AdvanceAll(Time.deltaTime);
            AudioSource.AdvanceAll(Time.unscaledDeltaTime);
            Camera.RenderAll();
        }

        static void Reset()
        {
            InputHost.Reset();
            Animation.Reset();
            AudioSource.Reset();
            Social.Active = null;
            QualitySettings.Reset();
            lock (Analytics.AnalyticsHost.Events) Analytics.AnalyticsHost.Events.Clear();
        }
    }
}
