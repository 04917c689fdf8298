// Stand-in for Unity's UnityEngine.Time (the engine is not rebuilt): frame clocks that Frames advances at a fixed step of 1/30 s.
namespace UnityEngine
{
    public sealed class Time
    {
        internal static float s_TimeScale = 1f;

        public static float deltaTime { get; internal set; } = Frames.Step;

        public static float unscaledDeltaTime { get; internal set; } = Frames.Step;

        /// <summary>
        /// Starts at the frame step of 1/30 s here, unlike Unity's default fixed timestep of 0.02
        /// s.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = Frames.Step;

        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float realtimeSinceStartup { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            s_TimeScale = 1f;
            deltaTime = Frames.Step;
            unscaledDeltaTime = Frames.Step;
            fixedDeltaTime = Frames.Step;
            time = 0f;
            unscaledTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
