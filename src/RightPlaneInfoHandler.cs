/*
 * Swaps the plane details panel by tweening it out, filling it while hidden, and tweening it back
 * in. SetValues runs twice per change. The first call, with HasTweenedOut false, stores every
 * argument in the cached fields, hooks ShowWindow to the end of the position tween and starts the
 * out tween. ShowWindow then calls SetValues again with the cached values and true, which writes
 * the labels and stat bars before the in tween plays. ButtonClicked reads the same cached fields
 * to decide whether the button plays, starts training, explains a lock, asks to buy or opens the
 * coin shop.
 */
using UnityEngine;

public class RightPlaneInfoHandler : MonoBehaviour
{
    public UIAnchorAdjustPositionTween SelfTween;

    public AnimationCurve InAnimationCurve;
    public AnimationCurve OutAnimationCurve;

    public UILabel PlaneTitleLabel;
    public UIWidget SpeedValueWidget;
    public UIWidget HandlingValueWidget;
    public UIWidget WeightValueWidget;
    public UIWidget FuelValueWidget;
    public UILabel TotalSeatsLabel;
    public UILabel BuyButtonLabel;
    public UILabel PriceLabel;
    public UILabel PlayButtonLabel;

    private string CachedPlaneTitle;
    private string CachedShortLockMessage;
    private string CachedLongLockMessage;
    private float CachedSpeedValue;
    private float CachedHandlingValue;
    private float CachedWeightValue;
    private float CachedFuelValue;
    private int CachedTotalSeats;
    private int CachedPrice;
    private bool CachedIsOwned;
    private bool CachedHasCompletedTraining;
    private bool CachedIsForSale;
    private bool CachedIsRewardOnly;

    /// <summary>
    /// Created once and reused, so RemoveOnFinished in ShowWindow gets the same delegate object
    /// that SetOnFinished registered.
    /// </summary>
    private EventDelegate ShowOnFinishDelegate;
    
    public void CacheValues(string PlaneTitle, float SpeedValue, float HandlingValue, float WeightValue, float FuelValue, int TotalSeats, bool IsOwned, bool HasCompletedTraining, bool IsForSale, bool IsRewardOnly, string ShortLockMessage, string LongLockMessage, int Price)
    {
        CachedPlaneTitle = PlaneTitle;
        CachedSpeedValue = SpeedValue;
        CachedHandlingValue = HandlingValue;
        CachedWeightValue = WeightValue;
        CachedFuelValue = FuelValue;
        CachedTotalSeats = TotalSeats;
        CachedIsOwned = IsOwned;
        CachedHasCompletedTraining = HasCompletedTraining;
        CachedIsForSale = IsForSale;
        CachedIsRewardOnly = IsRewardOnly;
        CachedShortLockMessage = ShortLockMessage;
        CachedLongLockMessage = LongLockMessage;
        CachedPrice = Price;
    }

    public void SetValues(string PlaneTitle, float SpeedValue, float HandlingValue, float WeightValue, float FuelValue, int TotalSeats, bool IsOwned, bool HasCompletedTraining, bool IsForSale, bool IsRewardOnly, string ShortLockMessage, string LongLockMessage, int Price, bool HasTweenedOut = false)
    {
        // A second call during the out tween overwrites the cache, so the panel shows the latest
        // plane when the tween ends.
        if (!HasTweenedOut)
        {
            CacheValues(PlaneTitle, SpeedValue, HandlingValue, WeightValue, FuelValue, TotalSeats, IsOwned, HasCompletedTraining, IsForSale, IsRewardOnly, ShortLockMessage, LongLockMessage, Price);

            if (ShowOnFinishDelegate == null)
                ShowOnFinishDelegate = new EventDelegate(ShowWindow);

            SelfTween.SelfPosTween.SetOnFinished(ShowOnFinishDelegate);

            HideWindow();
            return;
        }

        PlaneTitleLabel.text = PlaneTitle;

        // Each stat is used directly as the bar's relative right anchor, so 0.5 puts the bar's
        // right edge at the middle of its anchor target.
        SpeedValueWidget.rightAnchor.relative = SpeedValue;
        SpeedValueWidget.ResetAndUpdateAnchors();

        HandlingValueWidget.rightAnchor.relative = HandlingValue;
        HandlingValueWidget.ResetAndUpdateAnchors();

        WeightValueWidget.rightAnchor.relative = WeightValue;
        WeightValueWidget.ResetAndUpdateAnchors();

        FuelValueWidget.rightAnchor.relative = FuelValue;
        FuelValueWidget.ResetAndUpdateAnchors();

        TotalSeatsLabel.text = ":star: seats: " + TotalSeats + " :star:";
        
        // The branch order sets priority: owned beats every lock, and not for sale beats reward
        // only. Only a plane that is unowned, for sale and not reward only shows the buy button
        // and price. ButtonClicked follows the same order.
        if (IsOwned)
        {
            BuyButtonLabel.cachedGameObject.SetActive(false);
            PriceLabel.cachedGameObject.SetActive(false);

            PlayButtonLabel.cachedGameObject.SetActive(true);
            PlayButtonLabel.text = HasCompletedTraining ? "play" : "start\ntraining";
        }
        else if (!IsForSale)
        {
            BuyButtonLabel.cachedGameObject.SetActive(false);
            PriceLabel.cachedGameObject.SetActive(false);

            PlayButtonLabel.cachedGameObject.SetActive(true);
            PlayButtonLabel.text = ShortLockMessage;
        }
        else if (IsRewardOnly)
        {
            BuyButtonLabel.cachedGameObject.SetActive(false);
            PriceLabel.cachedGameObject.SetActive(false);

            PlayButtonLabel.cachedGameObject.SetActive(true);
            PlayButtonLabel.text = ShortLockMessage;
        }
        else
        {
            BuyButtonLabel.cachedGameObject.SetActive(true);
            PriceLabel.cachedGameObject.SetActive(true);
            // N0 adds group separators and no decimals, so 12500 reads 12,500 in cultures that
            // group with commas.
            PriceLabel.text = "[459F49]$[-] [FFCA28]" + Price.ToString("N0") + "[-]";

            PlayButtonLabel.cachedGameObject.SetActive(false);
        }
    }

    public void ButtonClicked()
    {
        if (CachedIsOwned)
        {
            if (CachedHasCompletedTraining)
            {
                LevelManager.Instance.PrepareMission(PlaneManager.Instance.SelectedPlaneID, LevelManager.Instance.ActiveLevelID);
                SaveDataManager.Instance.PlayerAnalytics.LastUsedPlaneID = PlaneManager.Instance.SelectedPlaneID;
                SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);
            }
            else
            {
                // For an owned but untrained plane, plane 0's training state picks the path. Once
                // plane 0 is trained, the unlock popup appears; otherwise the training mission for
                // plane 0 starts.
                if (SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining)
                {
                    PlaneUnlockedPopupManager.Instance.SetValues(PlaneManager.Instance.SelectedPlaneID);
                }
                else
                {
                    LevelManager.Instance.SetLevelState(LevelManager.PlayerLevelStates.Ingame);
                    LevelManager.Instance.PrepareTrainingMission(0);
                }
            }
        }
        else if (!CachedIsForSale)
        {
            MessagePopupHandler.Instance.SetValues("Plane locked!", CachedLongLockMessage, "Tap to continue!", false);
        }
        else if (CachedIsRewardOnly)
        {
            MessagePopupHandler.Instance.SetValues("Plane locked!", CachedLongLockMessage, "Tap to continue!", false);
        }
        else
        {
            // Affordability only decides whether the purchase prompt appears; the prompt's yes
            // handler checks CanPurchasePlane again before buying.
            if (PlaneManager.Instance.CanAffordPlanePrice(PlaneManager.Instance.SelectedPlaneID))
                QuestionPopupManager.Instance.SetValues("Purchase plane?", "Would you like to unlock the [c][FF3333]" + CachedPlaneTitle + "[-][/c]\n\nfor $:space:[c]" + CachedPrice.ToString("N0") + "[/c]?", QuestionPopupManager.QuestionTypes.PurchasePlane);
            else
            {
                MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.IABMoreCoins, false);
                AdMob_Manager.Instance.HideBanner(true);
            }
        }
    }

    public void ShowWindow()
    {
        SetValues(CachedPlaneTitle, CachedSpeedValue, CachedHandlingValue, CachedWeightValue, CachedFuelValue, CachedTotalSeats, CachedIsOwned, CachedHasCompletedTraining, CachedIsForSale, CachedIsRewardOnly, CachedShortLockMessage, CachedLongLockMessage, CachedPrice, true);

        SelfTween.SelfPosTween.animationCurve = InAnimationCurve;
        // The finish hook is removed here so that later tweens don't call ShowWindow again.
        SelfTween.SelfPosTween.RemoveOnFinished(ShowOnFinishDelegate);
        SelfTween.PlayTween(true);
    }

    public void HideWindow()
    {
        SelfTween.SelfPosTween.animationCurve = OutAnimationCurve;
        SelfTween.PlayTween(false);
    }
}
