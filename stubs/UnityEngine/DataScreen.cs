// Stand-in for Unity's Screen and QualitySettings (headless; see README).
using System;

namespace UnityEngine
{
    public enum ScreenOrientation { LandscapeLeft, LandscapeRight }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    public static class QualitySettings
    {
        private static int Level = 2;

        public static string[] names { get { return new string[] { "Low", "Mid", "High" }; } }

        public static int GetQualityLevel()
        {
            return Level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            Level = Math.Clamp(index, 0, names.Length - 1);
        }
    }
}
