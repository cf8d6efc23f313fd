/*
 * Each time the object is enabled, fills its NGUI label with lifetime stats from the saved player
 * analytics. Each heading is wrapped in a colour tag, and each stat sits on its own line.
 */
using UnityEngine;

public class DisplayPlayerStats : MonoBehaviour
{
    private UILabel SelfUILabel;

	void Awake ()
    {
        SelfUILabel = GetComponent<UILabel>();

	}

    void OnEnable()
    {

        AnalyticsStore CurAnalytics = SaveDataManager.Instance.PlayerAnalytics;

        // Treats TotalPlayTime as seconds. For example, 93784 gives 1d 2h 3m. Minutes wrap at 60
        // and hours at 24, while days are not capped.
        int MinutesPlayTime = Mathf.FloorToInt((CurAnalytics.TotalPlayTime / 60) % 60);
        int HoursPlayTime = Mathf.FloorToInt((CurAnalytics.TotalPlayTime / 60 / 60) % 24);
        int DaysPlayTime = Mathf.FloorToInt(CurAnalytics.TotalPlayTime / 60 / 60 / 24);

        string TotalText = string.Empty;

        TotalText += "[4BAC4E]Play Time:[-] " + DaysPlayTime + "d " + HoursPlayTime + "h " + MinutesPlayTime + "m" + "\n";
        TotalText += "[4BAC4E]Levels Completed:[-] " + CurAnalytics.TotalCompleted + "\n";
        TotalText += "[4BAC4E]Levels Failed:[-] " + CurAnalytics.TotalFails + "\n";
        TotalText += "[4BAC4E]Planes Unlocked:[-] " + CurAnalytics.TotalPlanesUnlocked + "\n";

        SelfUILabel.text = TotalText;

    }

}
