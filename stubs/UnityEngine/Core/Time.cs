// Stand-in for UnityEngine.Time (plain, for running the game's scripts off-engine): simulated, deterministic time.
using System;
using UnityStandIn;

namespace UnityEngine
{
    /// <summary>
    /// Simulated time: each Host.Frame advances it by Host.FrameTime (times timeScale for the scaled values).
    /// realtimeSinceStartup is the simulated unscaled time. Inside FixedUpdate, time and deltaTime are the fixed step's.
    /// </summary>
    public static class Time
    {
        internal static double s_Time, s_UnscaledTime, s_FixedTime, s_LevelLoadTime;
        internal static int s_FrameCount;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;

        public static float time { get { return (float)(Engine.inFixedStep ? s_FixedTime : s_Time); } }
        public static float deltaTime { get { return Engine.inFixedStep ? s_FixedDeltaTime : Host.FrameTime * s_TimeScale; } }
        public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
        public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = Math.Max(0.0001f, value); }
        }

        internal static void BeginFrame()
        {
            s_FrameCount++;
            s_Time += (double)Host.FrameTime * s_TimeScale;
            s_UnscaledTime += Host.FrameTime;
        }

        /// <summary>True (and advances fixedTime) while a whole fixed step fits in the time passed.</summary>
        internal static bool NextFixedStep()
        {
            if (s_FixedTime + s_FixedDeltaTime > s_Time + 1e-7) return false;
            s_FixedTime += s_FixedDeltaTime;
            return true;
        }

        internal static void LevelLoaded() { s_LevelLoadTime = s_Time; }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_FixedTime = s_LevelLoadTime = 0;
            s_FrameCount = 0;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
        }
    }
}
