// Part of the stand-in for the Unity engine: Screen and SystemInfo (sizes set by the host).
using System;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public sealed class Screen
    {
        internal static int s_Width = 1280, s_Height = 720;
        internal static float s_Dpi = 96f;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static float dpi { get { return s_Dpi; } }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        [Obsolete("Use Cursor.lockState")]
        public static bool lockCursor { get { return s_LockCursor; } set { s_LockCursor = value; } }
        private static bool s_LockCursor;

        /// <summary>
        /// The refresh rate is always 60 here, and SetResolution ignores the preferred rate.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height, refreshRate = 60 }; } }

        public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; fullScreen = fullscreen; }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }

        internal static void ResetSettings()
        {
            s_Width = 1280; s_Height = 720; s_Dpi = 96f;
            fullScreen = true;
            orientation = ScreenOrientation.Landscape;
            sleepTimeout = SleepTimeout.SystemSetting;
            s_LockCursor = false;
        }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class SystemInfo
    {
        /// <summary>
        /// Fixed values, unlike Unity, which reports the memory of the device in megabytes.
        /// </summary>
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
    }
}
