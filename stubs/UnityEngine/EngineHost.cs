// Stand-in of Unity's engine for this project: the host's side (what Unity itself would do), used by the example and tests.
// Reset, register scenes and Resources assets, build assets/prefabs, run frames on a virtual clock, aim the physics ray,
// deliver triggers and application pause/quit, and set the environment (editor, debug build, data folder).
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameStep { get; set; } = 0.02f;
        public static bool IsEditor { get; set; }
        public static bool IsDebugBuild { get; set; }
        public static string DataFolder { get; private set; }
        public static Collider Crosshair { get; set; }

        public static void Reset(string dataFolder)
        {
            PlayerPrefs.Flush();
            Engine.Reset();
            Crosshair = null;
            Purchasing.StoreController.TestPays = false;
            FrameStep = 0.02f;
            AudioListener.volume = 1f;
            DataFolder = dataFolder;
            PlayerPrefs.Unload();
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.builders[name] = build;
        }

        public static void RegisterResource(string path, Object asset) => Engine.resources[path] = asset;

        // GameObjects created while the returned scope is open are assets (prefabs): outside every scene, no messages.
        public static IDisposable BuildAssets() { Engine.assetScope++; return new AssetScope(); }

        sealed class AssetScope : IDisposable
        {
            bool closed;
            public void Dispose() { if (!closed) { closed = true; Engine.assetScope--; } }
        }

        public static void Frame() => Engine.Frame(FrameStep);

        public static void Run(float seconds)
        {
            double end = Time.unscaledClock + seconds - FrameStep * 0.5;
            while (Time.unscaledClock < end) Frame();
        }

        public static void TriggerEnter(Collider trigger, Collider other) => Engine.TriggerEnter(trigger, other);
        public static void ApplicationPause(bool paused)
        {
            Engine.ApplicationMessage("OnApplicationPause", paused, true);
            if (paused) PlayerPrefs.Flush();
        }
        public static void ApplicationQuit()
        {
            Engine.ApplicationMessage("OnApplicationQuit", null, false);
            PlayerPrefs.Flush();
        }
    }
}
