// Part of the stand-in for the Unity engine: GL and Cursor (draw nothing) and QualitySettings (kept state).
namespace UnityEngine
{
    public static class GL
    {
        public const int TRIANGLE_STRIP = 5;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public static class QualitySettings
    {
        static readonly string[] levelNames = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 3;

        public static string[] names { get { return (string[])levelNames.Clone(); } }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        /// <summary>
        /// This only records the index, and shadowDistance and masterTextureLimit keep their
        /// values. Unity loads the chosen level's settings instead.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, levelNames.Length - 1); }
        public static int masterTextureLimit { get; set; }
        public static float shadowDistance { get; set; } = 150f;

        internal static void Reset() { level = 3; masterTextureLimit = 0; shadowDistance = 150f; }
    }

    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }
}
