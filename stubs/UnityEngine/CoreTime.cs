// Stand-in for Unity's Time (headless; see README).
namespace UnityEngine
{
    public static class Time
    {
        private static double ScaledTime;
        private static double FixedClock;
        private static double UnscaledClock;
        private static float ScaledDelta = Engine.FrameTime;
        private static float UnscaledDelta = Engine.FrameTime;
        private static float Scale = 1f;
        private static bool InFixedStep;

        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; private set; }

        internal static double TimeNow
        {
            get { return InFixedStep ? FixedClock : ScaledTime; }
        }

        public static float deltaTime
        {
            get { return InFixedStep ? fixedDeltaTime : ScaledDelta; }
        }

        public static float unscaledDeltaTime
        {
            get { return UnscaledDelta; }
        }

        public static float unscaledTime
        {
            get { return (float)UnscaledClock; }
        }

        public static float timeScale
        {
            get { return Scale; }
            set { Scale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float unscaled)
        {
            frameCount++;
            UnscaledDelta = unscaled;
            UnscaledClock += unscaled;
            ScaledDelta = System.Math.Min(unscaled, maximumDeltaTime) * Scale;
            ScaledTime += ScaledDelta;
        }

        internal static bool FixedStepDue()
        {
            return fixedDeltaTime > 0f && FixedClock + fixedDeltaTime <= ScaledTime + 1e-9;
        }

        internal static void BeginFixedStep()
        {
            FixedClock += fixedDeltaTime;
            InFixedStep = true;
        }

        internal static void EndFixedStep()
        {
            InFixedStep = false;
        }

        internal static void ResetClock()
        {
            ScaledTime = 0;
            FixedClock = 0;
            UnscaledClock = 0;
            ScaledDelta = Engine.FrameTime;
            UnscaledDelta = Engine.FrameTime;
            Scale = 1f;
            InFixedStep = false;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
        }
    }
}
