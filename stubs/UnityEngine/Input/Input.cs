// Part of the stand-in for the Unity engine: Input, Touch and TouchPhase, read from the state the host sets (InputHost).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return InputHost.current.mouse; } }

        public static bool GetMouseButton(int button) { return InputHost.current.Mouse(button); }
        public static bool GetMouseButtonDown(int button) { return InputHost.current.Mouse(button) && !InputHost.previous.Mouse(button); }
        public static bool GetMouseButtonUp(int button) { return !InputHost.current.Mouse(button) && InputHost.previous.Mouse(button); }

        public static bool GetKey(KeyCode key) { return InputHost.current.Key(key); }
        public static bool GetKeyDown(KeyCode key) { return InputHost.current.Key(key) && !InputHost.previous.Key(key); }

        /// <summary>
        /// Only names the host set through SetButton count, and an unknown name gives false, where
        /// Unity throws because the button is not set up.
        /// </summary>
        public static bool GetButton(string buttonName) { return InputHost.current.buttons.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return GetButton(buttonName) && !InputHost.previous.buttons.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return !GetButton(buttonName) && InputHost.previous.buttons.Contains(buttonName); }

        // An axis the host set explicitly; else Unity's default axes from the keys and the mouse movement of this frame.
        public static float GetAxis(string axisName)
        {
            float value;
            InputHost.State s = InputHost.current;
            if (s.axes.TryGetValue(axisName, out value))
                return value;
            switch (axisName)
            {
                // Jumps straight to -1, 0 or 1 in the frame a key changes, while Unity's default
                // keyboard axes ease toward these values over time.
                case "Horizontal": return Dir(s, KeyCode.RightArrow, KeyCode.D) - Dir(s, KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Dir(s, KeyCode.UpArrow, KeyCode.W) - Dir(s, KeyCode.DownArrow, KeyCode.S);
                case "Mouse X": return (s.mouse.x - InputHost.previous.mouse.x) * 0.1f;
                case "Mouse Y": return (s.mouse.y - InputHost.previous.mouse.y) * 0.1f;
                // An unknown axis gives 0 here, while Unity throws an ArgumentException saying the
                // axis is not set up.
                default: return 0f;
            }
        }

        static float Dir(InputHost.State s, KeyCode a, KeyCode b) { return s.Key(a) || s.Key(b) ? 1f : 0f; }

        public static bool touchSupported { get { return InputHost.touchSupported; } }
        public static int touchCount { get { return InputHost.current.touches.Length; } }
        public static Touch[] touches { get { return (Touch[])InputHost.current.touches.Clone(); } }
        public static Touch GetTouch(int index) { return InputHost.current.touches[index]; }
    }

    // Host side (start/ and tests only): sets the input of the next frame; BeginFrame, run by the player loop at the start
    // of each frame, makes it current, so Down and Up report the change since the frame before.
    public static class InputHost
    {
        internal class State
        {
            public Vector3 mouse;
            public readonly bool[] mouseButtons = new bool[7];
            public readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
            public readonly Dictionary<string, float> axes = new Dictionary<string, float>();
            public readonly HashSet<string> buttons = new HashSet<string>();
            public Touch[] touches = new Touch[0];

            public bool Mouse(int button) { return button >= 0 && button < mouseButtons.Length && mouseButtons[button]; }
            public bool Key(KeyCode key) { return keys.Contains(key) || (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6 && Mouse(key - KeyCode.Mouse0)); }

            public State Copy()
            {
                State s = new State();
                s.mouse = mouse;
                mouseButtons.CopyTo(s.mouseButtons, 0);
                s.keys.UnionWith(keys);
                foreach (KeyValuePair<string, float> a in axes) s.axes[a.Key] = a.Value;
                s.buttons.UnionWith(buttons);
                s.touches = (Touch[])touches.Clone();
                return s;
            }
        }

        static State pending = new State();
        internal static State current = new State();
        internal static State previous = new State();
        internal static bool touchSupported;

        public static void SetMousePosition(Vector3 position) { pending.mouse = position; }
        public static void SetMouseButton(int button, bool pressed) { pending.mouseButtons[button] = pressed; }
        public static void SetKey(KeyCode key, bool pressed) { if (pressed) pending.keys.Add(key); else pending.keys.Remove(key); }
        public static void SetAxis(string axisName, float value) { pending.axes[axisName] = value; }
        public static void SetButton(string buttonName, bool pressed) { if (pressed) pending.buttons.Add(buttonName); else pending.buttons.Remove(buttonName); }
        public static void SetTouches(params Touch[] touches) { pending.touches = (Touch[])(touches ?? new Touch[0]).Clone(); }
        public static void SetTouchSupported(bool supported) { touchSupported = supported; }

        public static void BeginFrame()
        {
            previous = current;
            current = pending.Copy();
        }

        public static void Reset()
        {
            pending = new State();
            current = new State();
            previous = new State();
            touchSupported = false;
        }
    }
}
