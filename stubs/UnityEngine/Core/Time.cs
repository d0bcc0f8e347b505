// Stand-in for UnityEngine.Time (Unity engine): game time advanced by Engine.Frame.
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>Frame and fixed-step time of the loop.</summary>
    public static class Time
    {
        private static float s_time;
        private static float s_deltaTime;
        private static float s_unscaledTime;
        private static float s_unscaledDeltaTime;
        private static float s_fixedTime;
        private static float s_fixedDeltaTime = 0.02f;
        private static float s_timeScale = 1f;
        private static float s_smoothDeltaTime;
        private static float s_levelLoadTime;
        private static int s_frameCount;
        private static bool s_inFixedTimeStep;
        private static Stopwatch s_realtime = Stopwatch.StartNew();

        /// <summary>Scaled seconds since the start (the fixed time while in FixedUpdate).</summary>
        public static float time
        {
            get { return s_inFixedTimeStep ? s_fixedTime : s_time; }
        }

        /// <summary>Scaled seconds of this frame (fixedDeltaTime while in FixedUpdate).</summary>
        public static float deltaTime
        {
            get { return s_inFixedTimeStep ? s_fixedDeltaTime : s_deltaTime; }
        }

        public static float unscaledTime
        {
            get { return s_unscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_unscaledDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return s_fixedDeltaTime; }
            set { s_fixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        /// <summary>An exponential moving average of deltaTime.</summary>
        public static float smoothDeltaTime
        {
            get { return s_smoothDeltaTime; }
        }

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        public static bool inFixedTimeStep
        {
            get { return s_inFixedTimeStep; }
        }

        /// <summary>Real (wall clock) seconds since the start or the last Engine.Reset.</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_realtime.Elapsed.TotalSeconds; }
        }

        public static float timeSinceLevelLoad
        {
            get { return time - s_levelLoadTime; }
        }

        internal static void BeginFrame(float frameDelta)
        {
            s_frameCount++;
            // This stub takes frameDelta as given, unlike Unity, which caps each frame's deltaTime
            // at Time.maximumDeltaTime; here one long frame advances time by its full length, and
            // NextFixedStep then keeps returning true until the fixed clock catches up, so that
            // frame can run many fixed steps.
            s_unscaledDeltaTime = frameDelta;
            s_unscaledTime += frameDelta;
            s_deltaTime = frameDelta * s_timeScale;
            s_time += s_deltaTime;
            s_smoothDeltaTime = s_frameCount == 1 ? s_deltaTime : s_smoothDeltaTime + (s_deltaTime - s_smoothDeltaTime) * 0.2f;
        }

        /// <summary>Advances the fixed clock by one step if it is behind the frame clock.</summary>
        internal static bool NextFixedStep()
        {
            if (s_fixedTime + s_fixedDeltaTime > s_time + 1e-6f)
            {
                return false;
            }
            s_fixedTime += s_fixedDeltaTime;
            return true;
        }

        internal static void SetInFixedTimeStep(bool value)
        {
            s_inFixedTimeStep = value;
        }

        internal static void MarkLevelLoaded()
        {
            s_levelLoadTime = s_time;
        }

        internal static void Reset()
        {
            s_time = 0f;
            s_deltaTime = 0f;
            s_unscaledTime = 0f;
            s_unscaledDeltaTime = 0f;
            s_fixedTime = 0f;
            s_fixedDeltaTime = 0.02f;
            s_timeScale = 1f;
            s_smoothDeltaTime = 0f;
            s_levelLoadTime = 0f;
            s_frameCount = 0;
            s_inFixedTimeStep = false;
            s_realtime = Stopwatch.StartNew();
        }
    }
}
