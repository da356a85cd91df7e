// Stand-in of Unity's UnityEngine Input, Screen, SystemInfo, Gizmos and GUILayout for this project: plain values, no devices.
using System;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>
        /// Always zero here, and no button is ever pressed; Unity reports the real mouse.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButtonDown(int button) => false;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here; Unity gives the current window or screen size in pixels.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public enum DeviceType { Desktop }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string deviceModel => "PC";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string deviceUniqueIdentifier => "00000000000000000000000000000000";
        public static int systemMemorySize => 4096;
        public static string processorType => "Generic CPU";
        public static int processorCount => Environment.ProcessorCount;
        public static string graphicsDeviceName => "None";
        public static string graphicsDeviceVendor => "None";
        public static string graphicsDeviceVersion => "None";
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.None;
        public static int graphicsMemorySize => 512;
        public static bool graphicsMultiThreaded => false;
        public static int maxTextureSize => 4096;
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { None }
}
