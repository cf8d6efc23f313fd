/*
 * Shows the ring progress panel and refreshes its bar and four 25-ring checkpoints from the saved
 * ring total each time it opens. ShowRingPopup can pause the game and remembers the pause state it
 * found. Close restores that state only if this showing paused the game, and shows the ad banner
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RingPopupHandler : MonoBehaviour
{
    public static RingPopupHandler Instance;

    public GameObject MessageContainer;

    public UISprite ProgressBarInner;
    public List<UISprite> ProgressBarCheckpointOuter = new List<UISprite>();
    public List<UISprite> ProgressBarCheckpointInner = new List<UISprite>();
    public List<UILabel> TotalRingLabels = new List<UILabel>();
    public List<UISprite> Checkmarks = new List<UISprite>();
    public List<UILabel> EarnedLabels = new List<UILabel>();

    public Color ProgressBarGreenColor;
    public Color ProgressBarRedColor;

    public string ProgressBarTickSpriteName;
    public string ProgressBarCrossSpriteName;

    private bool PauseStateBeforeMessage;
    private bool WantedPauseStateChange;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateRingStats()
    {
        int TotalRings = SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected;
        // Integer division: 60 rings gives 2 earned checkpoints, a bar at 0.6, and the labels 25 /
        // 25, 50 / 50, 60 / 75 and 60 / 100.
        int TotalCheckpointsEarned = Mathf.FloorToInt(TotalRings / 25);

        ProgressBarInner.rightAnchor.relative = Mathf.Clamp01(TotalRings / 100.0f);
        ProgressBarInner.ResetAndUpdateAnchors();

        // Uses indexes 0 to 3 in all five lists, so each list needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            TotalRingLabels[i].text = Mathf.Clamp(TotalRings, 0, (25 * (i + 1))).ToString() + " / " + (25 * (i + 1)).ToString();

            if (i + 1 <= TotalCheckpointsEarned)
            {
                ProgressBarCheckpointOuter[i].color = ProgressBarGreenColor;
                ProgressBarCheckpointInner[i].spriteName = ProgressBarTickSpriteName;
                Checkmarks[i].enabled = true;
                EarnedLabels[i].text = "Earned!";
            }
            else
            {
                ProgressBarCheckpointOuter[i].color = ProgressBarRedColor;
                ProgressBarCheckpointInner[i].spriteName = ProgressBarCrossSpriteName;
                Checkmarks[i].enabled = false;
                EarnedLabels[i].text = "Not yet earned";
            }
        }
    }

    public void ShowRingPopup(bool PauseUntilDismiss = false)
    {
        UpdateRingStats();
        MessageContainer.SetActive(true);

        // Stored even when false, so a showing that doesn't pause clears a pause request left from
        // an earlier showing.
        WantedPauseStateChange = PauseUntilDismiss;
        if (PauseUntilDismiss)
        {
            PauseStateBeforeMessage = GameManager.Instance.IsPaused;
            GameManager.Instance.TogglePause(true);
        }

        AdMob_Manager.Instance.HideBanner(true);
    }

    public void Close()
    {
        MessageContainer.SetActive(false);

        if (WantedPauseStateChange)
            GameManager.Instance.TogglePause(PauseStateBeforeMessage);

        AdMob_Manager.Instance.ShowBanner();
    }
}
