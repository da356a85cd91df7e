// Stand-in of Unity's UnityEngine.Time for this project: a virtual clock advanced by EngineHost.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double scaledTime, unscaledClock, fixedClock;
        static float scale = 1f;

        public static float time => (float)scaledTime;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// This stub returns deltaTime unchanged, unlike Unity, which smooths it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledTime => (float)unscaledClock;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => scale;
            set { if (value < 0f) Debug.LogError("Time.timeScale: a negative scale (" + value + ") is ignored."); else scale = value; }
        }

        internal static void Reset()
        {
            scaledTime = unscaledClock = fixedClock = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            scale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
