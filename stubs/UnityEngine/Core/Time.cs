// Stands in for the Unity engine: Time, driven by the stand-in player loop (UnityEngine.StandIn.PlayerLoop.Tick).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_UnscaledTime, s_Realtime, s_FixedTime, s_FixedAccumulator;
        internal static float s_DeltaTime, s_UnscaledDeltaTime;
        internal static int s_FrameCount;
        internal static bool s_InFixed;
        static float s_TimeScale = 1f;

        // game time as the running phase sees it (fixed time inside FixedUpdate)
        internal static double Now { get { return s_InFixed ? s_FixedTime : s_Time; } }

        public static float time { get { return (float)Now; } }
        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float unscaledTime { get { return (float)s_UnscaledTime; } }
        // the loop's unscaled time, so that runs are repeatable
        public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale
        {
            get { return s_TimeScale; }
            // Only negative values are refused here; Unity also refuses values above 100, as the
            // message says.
            set { if (value < 0f) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); else s_TimeScale = value; }
        }
        public static int frameCount { get { return s_FrameCount; } }

        internal static void Advance(float seconds)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = seconds;
            s_DeltaTime = seconds * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += seconds;
            s_Realtime += seconds;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_Realtime = s_FixedTime = s_FixedAccumulator = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_FrameCount = 0;
            s_InFixed = false;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
