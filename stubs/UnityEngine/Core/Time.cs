// Stand-in for UnityEngine.Time: frame clock advanced by the engine's player loop (fixed step or real time).
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static double s_LastRealTime;
        private static float s_LevelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;

        /// <summary>step &lt; 0 takes the real time since the previous frame.</summary>
        internal static void BeginFrame(float step)
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            float dt = step >= 0f ? step : (float)(now - s_LastRealTime);
            s_LastRealTime = now;
            if (dt > maximumDeltaTime && step < 0f)
            {
                dt = maximumDeltaTime;
            }
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            smoothDeltaTime = smoothDeltaTime == 0f ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
        }

        internal static void OnSceneLoaded()
        {
            s_LevelLoadTime = time;
        }
    }
}
