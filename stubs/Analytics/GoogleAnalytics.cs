// Stand-in for the Google Analytics plug-in: prints each hit, sends nothing (see README).
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics Instance;

    public string AppVersion
    {
        get { return Application.version; }
    }

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        Debug.Log("Analytics: initialised, app version " + AppVersion);
    }

    public void LogEvent(string Category, string Action, string Label = "", long Value = 0)
    {
        Debug.Log("Analytics event: " + Category + " | " + Action + " | " + Label + " | " + Value);
    }

    public void LogScreen(string ScreenName)
    {
        Debug.Log("Analytics screen: " + ScreenName);
    }

    public void LogError(string Message, bool IsFatal)
    {
        Debug.Log("Analytics error" + (IsFatal ? " (fatal)" : "") + ": " + (Message ?? "").Replace("\n", " "));
    }
}
