// Stand-in of Unity's UnityEngine.Application for this project; host-settable values live in EngineHost.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => EngineHost.IsEditor;
        public static string productName => "Zombie Shooter";
        public static string version => "1.0";
        public static string bundleIdentifier => "com.zombieshooter.game";
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath => EngineHost.DataFolder ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), productName);

        public static string loadedLevelName => SceneManager.GetActiveScene().name;

        /// <summary>
        /// Only logs the address here, unlike Unity, which opens it with the system's default
        /// handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public enum RuntimePlatform { WindowsPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}
