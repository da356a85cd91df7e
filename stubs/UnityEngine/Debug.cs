// Stand-in of Unity's UnityEngine.Debug for this project: logs one line each to stdout.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => EngineHost.IsDebugBuild;

        static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (typeof(Debug)) Console.Out.WriteLine(prefix + text);
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Error: ", Describe(exception));

        static string Describe(Exception e)
        {
            var m = e == null ? null : new System.Diagnostics.StackTrace(e).GetFrame(0)?.GetMethod();
            return e == null ? "Null" : e.GetType().Name + ": " + e.Message.Replace('\n', ' ') + (m == null ? "" : " (at " + m.DeclaringType?.Name + "." + m.Name + ")");
        }

        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
