/*
 * Reserves room at the top for a banner ad: Awake finds screen height in dp, OnEnable sizes the
 * gap, moves the bottom anchor and loads the banner, OnDisable hides it.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class DisplayGoogleBannerSelfPos : MonoBehaviour
{
    UIWidget SelfWidget;

    float ScrHeight;
    float ScrDPI;

    int WantedAdHeight;

    float DP;

    void Awake()
    {
        SelfWidget = GetComponent<UIWidget>();

        ScrDPI = JarLoader.GetDensity();
        
        if(ScrDPI <= 0)
        {
            GoogleAnalytics.Instance.LogError("DPI checks failed! Falling back to default!", false);
            // A density of 160 makes DP 1, so screen pixels and dp match.
            ScrDPI = 160;
        }

        DP = ScrDPI / 160;

        ScrHeight = Screen.height / DP;
    }

    void OnEnable()
    {
        // Heights under 400 dp get 32, up to 720 get 50, larger get 90; the next line converts
        // that to UI units.
        WantedAdHeight = ScrHeight < 400 ? 32 : (ScrHeight <= 720 ? 50 : 90);
        
        WantedAdHeight = Mathf.RoundToInt(WantedAdHeight / ((float)Screen.height / (float)SelfWidget.root.activeHeight) * SelfWidget.root.pixelSizeAdjustment);

        SelfWidget.bottomAnchor.absolute = -Mathf.RoundToInt(WantedAdHeight / DP);

        AdMob_Manager.Instance.LoadBanner(AdSize.SmartBanner, AdPosition.Top, true);
    }

    void OnDisable()
    {
        AdMob_Manager.Instance.HideBanner(false);
    }
}
