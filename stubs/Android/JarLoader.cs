// Stand-in for the game's Android JAR bridge: a headless device at baseline density, haptics printed (see README).
using UnityEngine;

public enum HapticsType
{
    KeyPress
}

public static class JarLoader
{
    public enum FeedbackStrength
    {
        Long
    }

    public const float HeadlessDensity = 160f;

    public static float GetDensity()
    {
        return HeadlessDensity;
    }

    public static string GetSelfPackageName()
    {
        return Application.bundleIdentifier;
    }

    public static void DoHapticFeedback(FeedbackStrength Strength)
    {
        Debug.Log("Haptic feedback: " + Strength);
    }

    public static void DoHapticFeedback(HapticsType Type)
    {
        Debug.Log("Haptic feedback: " + Type);
    }
}
