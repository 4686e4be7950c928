// Part of the stand-in for the Unity engine: the immediate-mode GUI keeps its styles and colours and draws nothing.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        static GUIStyle noneStyle;

        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public static GUIStyle none { get { return noneStyle ?? (noneStyle = new GUIStyle()); } }
    }

    public static class GUI
    {
        public static Color backgroundColor { get; set; } = Color.white;

        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
