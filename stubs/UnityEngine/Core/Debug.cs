// Part of the stand-in for the Unity engine: Debug (prints to the console and raises Application.logMessageReceived).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        internal static void Write(LogType type, string message, string stackTrace)
        {
            if (EngineHost.LogToConsole)
            {
                string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : type == LogType.Assert ? "Assert: " : "Error: ";
                Console.WriteLine(prefix + message);
            }
            Application.RaiseLog(message, stackTrace ?? "", type);
        }

        private static string Str(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(LogType.Log, Str(message), Environment.StackTrace); }
        /// <summary>
        /// The context is ignored in this stub; Unity uses it to highlight the object when the
        /// entry is selected in the Editor console.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(LogType.Warning, Str(message), Environment.StackTrace); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(LogType.Error, Str(message), Environment.StackTrace); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", Environment.StackTrace); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Str(message), Environment.StackTrace); }
        public static void Assert(bool condition, object message, Object context) { Assert(condition, message); }

        /// <summary>
        /// This does nothing in the stub; in Unity it pauses the Editor.
        /// </summary>
        public static void Break() { }
        /// <summary>
        /// These draw nothing in the stub; Unity draws the line in the Editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() { return Environment.StackTrace; }
    }
}
