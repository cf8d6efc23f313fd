// Stand-in for the AdMob ads plug-in: keeps banner and interstitial state, fetches no ad (see README).
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob_Manager : MonoBehaviour
{
    public static AdMob_Manager Instance;

    public bool BannerLoaded { get; private set; }
    public bool BannerVisible { get; private set; }
    public bool IntWantedVisible { get; private set; }

    private AdSize BannerSize;
    private AdPosition BannerPosition;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        Debug.Log("AdMob: initialised (no ad network)");
    }

    public void LoadBanner(AdSize Size, AdPosition Position, bool ShowWhenLoaded)
    {
        BannerSize = Size;
        BannerPosition = Position;
        BannerLoaded = true;
        if (ShowWhenLoaded)
            SetBannerVisible(true);
    }

    public void ShowBanner()
    {
        if (BannerLoaded)
            SetBannerVisible(true);
    }

    /// <summary> Temporary keeps the banner loaded so ShowBanner brings it back; otherwise it is dropped until the next LoadBanner. </summary>
    public void HideBanner(bool Temporary = false)
    {
        SetBannerVisible(false);
        if (!Temporary)
            BannerLoaded = false;
    }

    private void SetBannerVisible(bool Visible)
    {
        if (BannerVisible == Visible)
            return;
        BannerVisible = Visible;
        Debug.Log(Visible ? "AdMob: banner shown (" + BannerSize + ", " + BannerPosition + ")" : "AdMob: banner hidden");
    }

    public void LoadInterstitial(bool ShowWhenLoaded)
    {
        Debug.Log("AdMob: interstitial requested");
        IntWantedVisible = ShowWhenLoaded;
    }

    public void CancelInterstitial()
    {
        if (IntWantedVisible)
            Debug.Log("AdMob: interstitial cancelled");
        IntWantedVisible = false;
    }

    void Update()
    {
        // The requested interstitial "loads" on the next frame and is shown if still wanted.
        if (IntWantedVisible)
        {
            IntWantedVisible = false;
            Debug.Log("AdMob: interstitial shown");
        }
    }
}
