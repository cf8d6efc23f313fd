/*
 * Singleton that runs the app's startup and holds the shared player settings logic. A startup
 * coroutine works through a fixed order of steps. It loads save data, stopping on the invalid-save
 * screen until that screen is hidden. It then starts notifications and in-app billing, builds the
 * plane data, clears expired discounts, applies saved settings, waits for the level select, logs
 * launch analytics, and finally opens the intro menu. The settings setters write into the shared
 * save data, apply the change and save the settings slice. They use SDMRef, which is assigned only
 * partway through startup. The class also handles push payloads for discounts and coin rewards,
 * pauses and resumes, lowers quality after a long run of low frame rate, and saves on losing focus
 * or quitting once startup has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static GameManager Instance;

    public enum ControlModes { Buttons, Accelerometer, MindControl }
    public enum LeverDirection { Horizontally, Vertically }
    public enum QualityLevels { Low, Mid, High }

    public string MoreGamesURL;
    public GameObject InvalidSaveScreen;

    public GameObject JoystickObject;
    public GameObject TopBarObject;

    /// <summary> Alpha object object hides all menus, 
    /// gives time for the game to init and load /// </summary>
    public GameObject LoadingMenus;
    public UILabel PreparingLabel; 

    private SaveDataManager SDMRef;
    public TotalStarsHandler TotalStarsHandler;
    public TotalRingsHandler TotalRingsHandler;

    public bool IsPaused { get; private set; }
    public float TimeScalePrePause { get; set; }

    /// <summary>
    /// Unix epoch in UTC; discount end times are stored as whole seconds since this point.
    /// </summary>
    public System.DateTime EpochStart { get; private set; }

    /// <summary>
    /// Both star totals are set only by CalculateLoadedStars.
    /// </summary>
    public int TotalStarsEarned { get; private set; }
    public int TotalStarsPossible { get; private set; }
    public ControlModes ActiveControlMode { get; private set; }

    public List<GameObject> CockpitWindscreens = new List<GameObject>();

    /// <summary>
    /// Set only once the intro feedback message has actually been shown, so it stops the message
    /// logic from running again on later scene changes in the same session.
    /// </summary>
    private bool HasEnteredIntroThisSession = false;
    /// <summary>
    /// Seconds of unscaled time spent below 20 FPS in a row; any faster frame sets it back to zero.
    /// </summary>
    private float LowFPSTimer = 0f;
    private bool HasLowFPSActivated = false;

    public List<IAB_PriceHandler> PriceHandlers = new List<IAB_PriceHandler>();

    public bool InterstitialWanted { get; set; }

    void Awake()
    {
        Instance = this;
        // The Utc kind matters because this value is subtracted from UtcNow to get epoch seconds.
        EpochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

        // Enable screen to never go auto off
        Screen.sleepTimeout = SleepTimeout.NeverSleep; 
    }

    /// <summary>
    /// Shows the one-time feedback message. If another popup is already open, neither the saved
    /// flag nor the session flag is set, so the check runs again the next time the intro screen is
    /// entered.
    /// </summary>
    public void OnEnterIntroScreen()
    {
        if (!HasEnteredIntroThisSession)
        {
            if (!SaveDataManager.Instance.PlayerAnalytics.HasSeenIntroFeedbackMessage)
            {
                // Only display messages intro onscreen if there isn't other important ones waiting
                if (!MessagePopupHandler.Instance.MessageContainer.activeInHierarchy)
                {
                    MessagePopupHandler.Instance.SetValues("Thanks for downloading!", "[c][ff3333]We're listening to the community and want your feedback on this game![-][/c]\n\nFind bugs, dislike something or have any suggestions? Tap the [c][FF3333]give feedback[-][/c] below to let us know!", "Tap to continue!", false);
                    SaveDataManager.Instance.PlayerAnalytics.HasSeenIntroFeedbackMessage = true;
                    SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);
                }
                HasEnteredIntroThisSession = true; // We don't want this to keep activating when in scene changing
            }
        }
    }

    /// <summary>
    /// Clears a plane's discount when its end time has passed or when it was marked session-only.
    /// Because this runs during startup, a session-only discount never survives into the next
    /// launch. For example, an end timestamp of 1000 checked at 1200 seconds is cleared. Plane data
    /// is saved even when nothing changed.
    /// </summary>
    public void UpdateDiscountPercentages()
    {
        for (int i = 0; i < PlaneManager.Instance.Planes.Count; i++)
        {
            if (SaveDataManager.Instance.PlaneInfo[i].DiscountPercentage > 0)
            {
                if (SaveDataManager.Instance.PlaneInfo[i].DiscountEndTimestamp <= (long)(System.DateTime.UtcNow - EpochStart).TotalSeconds
                    || SaveDataManager.Instance.PlaneInfo[i].DiscountThisSessionOnly)
                    SaveDataManager.Instance.PlaneInfo[i].DiscountPercentage = 0;
            }
        }
        SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Plane);
    }

    void Start()
    {
        StartCoroutine(GameStartupProcedure());
    }

    public bool HasFinishedStartupProcedure { get; private set; }
    /// <summary>
    /// Each WaitForEndOfFrame lets a frame finish between heavy steps, so PreparingLabel updates
    /// are drawn before the next step runs.
    /// </summary>
    private IEnumerator GameStartupProcedure()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.2f); // Slight delay to rid flashing menus
        PreparingLabel.text = "Checking cloud for save data..";

        // Load in any saved data first; a save that can't be read waits for the player to clear it
        try
        {
            // If Init throws, the invalid-save screen is shown and the loop below holds startup
            // until HideInvalidSaveScreen turns it off; if the screen is already inactive, the
            // loop passes straight through.
            SaveDataManager.Instance.Init();
        }
        catch (Exception)
        {
            DisplayInvalidSaveScreen();
        }
        while (InvalidSaveScreen.activeSelf)
            yield return null;
        // The settings setters and ApplyLoadedSettings go through SDMRef, so they depend on
        // startup having reached this point.
        SDMRef = SaveDataManager.Instance;
        yield return new WaitForEndOfFrame();

        PreparingLabel.text = "Initializing OneSignal..";
		
		OneSignal.Init( "YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER",new OneSignal.NotificationReceived(HandleNotification));		

        yield return new WaitForEndOfFrame();

        // The first plane is given to the player silently if the loaded data does not mark it as
        // owned.
        if (SaveDataManager.Instance.PlaneInfo.Count > 0 && 
            !SaveDataManager.Instance.PlaneInfo[0].IsOwned)
        {
            PlaneManager.Instance.SilentPurchaseMarkUsedPlane(0);
        }

        yield return new WaitForEndOfFrame();

        PreparingLabel.text = "Initializing IAB..";

        IAB_Manager.Instance.Init();

        yield return new WaitForEndOfFrame();

        // Update any loaded prices
        IAB_Manager.Instance.UpdateIABPrices();

        yield return new WaitForEndOfFrame();
        
        PreparingLabel.text = "Initializing Planes..";
        // Generate menu + plane data
        PlaneManager.Instance.Init();
        
        yield return new WaitForEndOfFrame();

        // Runs after PlaneManager.Init, so plane data already exists when expired discounts are
        // cleared.
        UpdateDiscountPercentages();

        yield return new WaitForEndOfFrame();

        PreparingLabel.text = "Loading Saved Settings..";

        // Set loaded settings
        ApplyLoadedSettings();

        // ApplyLoadedSettings calls GenerateLevelList, and startup does not continue until the
        // level select reports it is ready.
        while (!LevelManager.Instance.LevelSelectGenerated)
            yield return null;


        // Save some analytical data
        SaveDataManager.Instance.PlayerAnalytics.TotalLaunches++;
        // TotalLaunches is increased before the ordinal is built, so the first launch reads "1st
        // Launch".
        string EventAction = GetOrdinal(SaveDataManager.Instance.PlayerAnalytics.TotalLaunches) + " Launch - PID: CLIENT_ID";
        GoogleAnalytics.Instance.LogEvent("App Launch Info", EventAction, "Total Level Plays: " + SaveDataManager.Instance.PlayerAnalytics.TotalLevelPlays, 0);
        GoogleAnalytics.Instance.LogEvent("App Launch Info", EventAction, "Money Earned: " + SaveDataManager.Instance.PlayerAnalytics.TotalPlanesUnlocked, 0);
        GoogleAnalytics.Instance.LogEvent("App Launch Info", EventAction, "Total Play Time: " + SaveDataManager.Instance.PlayerAnalytics.TotalPlayTime, 0);
        GoogleAnalytics.Instance.LogEvent("App Launch Info", EventAction, "Total Rings Collected: " + SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected, 0);
        SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);

        yield return new WaitForEndOfFrame();

        // Tags the notification subscriber with the app version reported by analytics.
        OneSignal.SendTag("App Version", GoogleAnalytics.Instance.AppVersion);

        yield return new WaitForEndOfFrame();

        PreparingLabel.text = "Preparing Menus..";

        // Default player state to menu mode
        LevelManager.Instance.SetLevelState(LevelManager.PlayerLevelStates.Menu);
        yield return new WaitForEndOfFrame();

        // Close all menus & show glass 
        MenuScreenManager.Instance.ForceCloseAllScreens();
        // The loading cover is hidden only after every screen has been force-closed, so no
        // half-open menu shows through.
        LoadingMenus.SetActive(false);

        yield return new WaitForEndOfFrame();

        // Open top bar
        Instance.SetTopBarState(true);

        yield return new WaitForEndOfFrame();

        // Open intro
        MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.Intro, true);

        yield return new WaitForEndOfFrame();

        // OnApplicationFocus and OnApplicationQuit save only after this is true, so they never
        // write before save data has been loaded.
        HasFinishedStartupProcedure = true;
    }

    /// <summary>
    /// Builds an English ordinal. The teens are checked first with N % 100, so 11, 12, 13 and 112
    /// all end in "th". Otherwise the last digit decides: 21 gives "21st" and 102 gives "102nd".
    /// Zero and negative numbers come back without a suffix.
    /// </summary>
    public string GetOrdinal(int N)
    {
        if (N <= 0) return N.ToString();
        switch (N % 100)
        {
            case 11:
            case 12:
            case 13:
                return N + "th";
        }
        switch (N % 10)
        {
            case 1:
                return N + "st";
            case 2:
                return N + "nd";
            case 3:
                return N + "rd";
            default:
                return N + "th";
        }
    }


    void OnEnable()
    {   // Setup log call backs
        // Subscribed in OnEnable and removed in OnDisable, so a disabled manager receives no log
        // callbacks.
        Application.logMessageReceived += OnLogSent;
    }

    void OnDisable()
    {   // Cleanup log call backs
        Application.logMessageReceived -= OnLogSent;
    }

    /// <summary>
    /// Only log entries of the Exception type are forwarded to analytics as errors; all other log
    /// types are ignored.
    /// </summary>
    void OnLogSent(string LogEntry, string StackTrace, LogType LogType)
    {
        switch (LogType)
        {
            case LogType.Exception:
                GoogleAnalytics.Instance.LogError(LogEntry, true);
                break;
        }
    }

    void Update()
    {
        FrameRateMonitor();
        // Time.deltaTime is scaled, so while paused at a time scale of 0 no play time is added.
        SaveDataManager.Instance.PlayerAnalytics.TotalPlayTime += Time.deltaTime;
    }

    /// <summary>
    /// Pushes every loaded setting into the options buttons and managers. The two volume setters
    /// also save the settings slice again. The level list is started last, and GameStartupProcedure
    /// waits for it to finish.
    /// </summary>
    private void ApplyLoadedSettings()
    {
        // Notification Settings
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.ToggleNotifications, SDMRef.PlayerSettings.NotificationsEnabled, true);
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.ToggleNotificationsVibration, SDMRef.PlayerSettings.NotificationVibrationEnabled, true);
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.ToggleNotificationsSound, SDMRef.PlayerSettings.NotificationSoundEnable, true);
        // Sound Settings
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.ToggleSound, SDMRef.PlayerSettings.SoundEnabled, true);
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.ToggleSoundMusic, SDMRef.PlayerSettings.SoundMusicEnabled, true);
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.ToggleSoundEffects, SDMRef.PlayerSettings.SoundEffectsEnabled, true);

        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.ToggleBatterySave, SDMRef.PlayerSettings.BatterySaveEnabled, true);
        // Volume
        SetSoundMusicVolume(SDMRef.PlayerSettings.SoundMusicVolume);
        SetSoundEffectsVolume(SDMRef.PlayerSettings.SoundEffectsVolume);

        // Quality Settings Levels
        bool QualityHigh = SDMRef.PlayerSettings.QualityLevel == QualityLevels.High;
        bool QualityMid = SDMRef.PlayerSettings.QualityLevel == QualityLevels.Mid;
        bool QualityLow = SDMRef.PlayerSettings.QualityLevel == QualityLevels.Low;
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.SetQualityHigh, QualityHigh, true);
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.SetQualityMedium, QualityMid, true);
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.SetQualityLow, QualityLow, true);

        // Control Method
        bool ButtonControls = SDMRef.PlayerSettings.ControlMethod == ControlModes.Buttons;
        // With MindControl saved, both control buttons are set off.
        bool AccelerometerControls = SDMRef.PlayerSettings.ControlMethod == ControlModes.Accelerometer;
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.SetButtonControls, ButtonControls, true);
        OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.SetTiltControls, AccelerometerControls, true);

        // Misc
        CalculateLoadedStars();
        UpdateCurrentRings();

        CoinsManager.Instance.OnCoinValueChanged(true);

        LevelManager.Instance.GenerateLevelList();
    }

    /// <summary>
    /// Sums earned stars over all saved levels. Possible stars count 3 per level, except
    /// free-flight levels, which add nothing possible while anything saved for them is still
    /// counted as earned. For example, 20 levels with 2 free-flight ones give 54 possible stars.
    /// Reaching 55 earned stars grants the plane at index 4 once, because the check skips a plane
    /// that is already owned.
    /// </summary>
    public void CalculateLoadedStars()
    {
        int CalcStarsEarned = 0;
        int CalcStarsPossible = 0;

        for (int i = 0; i < SaveDataManager.Instance.LevelInfo.Count; i++)
        {
            CalcStarsEarned += SaveDataManager.Instance.LevelInfo[i].StarsUnlocked;
            CalcStarsPossible += LevelManager.Instance.IsLevelFreeFlight(i) ? 0 : 3;
        }

        TotalStarsEarned = CalcStarsEarned;
        TotalStarsPossible = CalcStarsPossible;

        TotalStarsHandler.UpdateTotalStarsLabel();
        SoundManager.Instance.UpdateMusicPitch();

        // Check for a plane unlock
        if (TotalStarsEarned >= 55 &&
            !SaveDataManager.Instance.PlaneInfo[4].IsOwned)
        {
            MessagePopupHandler.Instance.SetValues("Plane Unlocked!", 
                "You've earned 55 stars and unlocked the Boing 747!", "Tap to continue!", false);
            PlaneManager.Instance.SilentPurchaseMarkUsedPlane(4);
            GoogleAnalytics.Instance.LogEvent("Star Collection Milestones", "55 stars collected", "Time: " + 
                SaveDataManager.Instance.PlayerAnalytics.TotalPlayTime + " - PID: CLIENT_ID", 0);
        }
    }

    public void UpdateCurrentRings()
    {
        TotalRingsHandler.UpdateTotalRingsLabel();
    }

    /// <summary>
    /// Saves the new mode at once, then refreshes the in-game controls and lets the tutorial react
    /// to the change.
    /// </summary>
    public void SetControlMethod(ControlModes SelectedMode)
    {
        ActiveControlMode = SelectedMode;
        SDMRef.PlayerSettings.ControlMethod = ActiveControlMode;
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
        UpdateControlsIngame();
        TutorialManager.Instance.OnChangeControls();
    }

    public void SetTopBarState(bool Active)
    {
        TopBarObject.SetActive(Active);
    }


    /// <summary>
    /// Outside gameplay, both landscape sides may rotate and the joystick is hidden. With tilt
    /// controls in game, only the side the screen is on now stays allowed and the joystick is
    /// hidden. Buttons, and any other mode, fall through to the default: both sides are allowed and
    /// the joystick is shown.
    /// </summary>
    public void UpdateControlsIngame()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
        {
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            JoystickObject.SetActive(false);
            return;
        }


        switch (ActiveControlMode)
        {
            case ControlModes.Accelerometer:

                Screen.autorotateToLandscapeLeft = Screen.orientation == ScreenOrientation.LandscapeLeft;
                Screen.autorotateToLandscapeRight = Screen.orientation == ScreenOrientation.LandscapeRight;
                // Hide button controls
                JoystickObject.SetActive(false);
                break;

            case ControlModes.Buttons:

            default:

                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                JoystickObject.SetActive(true);
                break;
        }
    }

    

    /// <summary>
    /// A stacked payload carries a list of per-notification dictionaries. Each key/value pair,
    /// stacked or single, is passed to NotificationActions with the value turned into a string by
    /// ToString.
    /// </summary>
    private void HandleNotification(string Message, Dictionary<string, object> AdditionalData, bool AppRunning)
    {
        // Check if an additional data is added
        if (AdditionalData == null) return;
        
        // Check if multiple notifications are being displayed at once
        if (AdditionalData.ContainsKey("stacked_notifications"))
        {
            List<object> NotifList = (List<object>)AdditionalData["stacked_notifications"];
            foreach (Dictionary<string, object> Notif in NotifList)
            {
                foreach (KeyValuePair<string, object> Notificaton in Notif)
                    NotificationActions(Notificaton.Key, Notificaton.Value.ToString());
            }
        }
        else
        {
            // Normal single notification
            foreach (KeyValuePair<string, object> KeyValue in AdditionalData)
                NotificationActions(KeyValue.Key, KeyValue.Value.ToString());
        }
    }

    /// <summary>
    /// Keys are matched without regard to case. A discount value splits on ':' into percent, plane
    /// index and hours. For example, "10:3:24" gives 10% off the plane at index 3 for 24 hours. A
    /// part that fails to parse becomes 0. Fewer than three parts, or an index outside either plane
    /// list, ignores the payload.
    /// </summary>
    private void NotificationActions(string Key, string Value)
    {
        switch (Key.ToLower())
        {
            case "discount":

                // Value = 10:3:24 = 10% discount for the 3rd plane for 24 hours
                string[] SplitValues = Value.ToString().Split(":".ToCharArray());
                if (SplitValues.Length < 3)
                    break;
                int DiscountAmount, DiscountPlane;
                int DiscountHours = 0;
                int.TryParse(SplitValues[0], out DiscountAmount);
                int.TryParse(SplitValues[1], out DiscountPlane);
                int.TryParse(SplitValues[2], out DiscountHours);

                if (DiscountPlane < 0 ||
                    DiscountPlane >= SaveDataManager.Instance.PlaneInfo.Count ||
                    DiscountPlane >= PlaneManager.Instance.Planes.Count)
                    break;

                // A positive hour count sets an end time in epoch seconds. Zero or fewer hours
                // marks the discount session-only, which UpdateDiscountPercentages clears at the
                // next startup.
                if (DiscountHours > 0)
                {
                    SaveDataManager.Instance.PlaneInfo[DiscountPlane].DiscountEndTimestamp = (long)(System.DateTime.UtcNow.AddHours(DiscountHours) - EpochStart).TotalSeconds;
                    SaveDataManager.Instance.PlaneInfo[DiscountPlane].DiscountThisSessionOnly = false;
                }
                else
                    SaveDataManager.Instance.PlaneInfo[DiscountPlane].DiscountThisSessionOnly = true;
                
                // Display notification
                RewardNotifyManager.Instance.SetValues(RewardNotifyManager.RewardType.Discount, "-" + DiscountAmount.ToString() + "% off the\n[FFCA28]" + PlaneManager.Instance.Planes[DiscountPlane].PlaneName.ToLower()
                + "[-]\n\n" + (DiscountHours > 0 ? "for the next\n[FFCA28]" + DiscountHours.ToString() + " hours![-]" : "[FFCA28]this session only![-]"), 
                PlaneManager.Instance.Planes[DiscountPlane].IconSpriteName, "-" + DiscountAmount.ToString() + "%");


                // Apply it
                SaveDataManager.Instance.PlaneInfo[DiscountPlane].DiscountPercentage = DiscountAmount;
                SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Plane);
                PlaneManager.Instance.UpdatePlaneList();

                break;

            case "reward":

                // Value = 10000 = 10,000 is rewarded
                int RewardAmount = 0; int.TryParse(Value, out RewardAmount);

                RewardNotifyManager.Instance.SetValues(RewardNotifyManager.RewardType.Coins, "[459F49]$[-] [FFCA28]" + RewardAmount.ToString() + "[-]\nhas been added to your total coins!","","");
                CoinsManager.Instance.GiveCoins(RewardAmount);
                break;
        }

    }

    /// <summary>
    /// Stores the time scale before freezing it, so resuming restores the previous speed rather
    /// than 1. The top bar is shown while paused; on resume it stays visible only outside gameplay.
    /// </summary>
    public void TogglePause()
    {
        if (!IsPaused)
        {
            TimeScalePrePause = Time.timeScale;
            Time.timeScale = 0f;
            SetTopBarState(true);
            SoundManager.Instance.TempMuteSound();
        }
        else
        {
            Time.timeScale = TimeScalePrePause;
            SetTopBarState(LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame);
            SoundManager.Instance.TempUnmuteSound();
        }
        IsPaused = !IsPaused;
    }

    /// <summary>
    /// Toggles only when the current state differs from the one requested. Asking to pause while
    /// already paused, or to resume while running, does nothing.
    /// </summary>
    public void TogglePause(bool ForcedState)
    {
        // Don't proceed next step if this value doesn't really effect us after all
        if (IsPaused && !ForcedState ||
            !IsPaused && ForcedState)
            TogglePause();
    }

    public void SetNotifications(bool Enabled)
    {
        SDMRef.PlayerSettings.NotificationsEnabled = Enabled;        
        OneSignal.SetSubscription(Enabled);
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }

    // 1.0.3C65 - Vibration Options
    public void SetNotificationsVibration(bool Enabled)
    {
        SDMRef.PlayerSettings.NotificationVibrationEnabled = Enabled;
        OneSignal.EnableVibrate(Enabled);
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }

    // 1.0.3C65 - Sound Options
    public void SetNotificationsSound(bool Enabled)
    {
        SDMRef.PlayerSettings.NotificationSoundEnable = Enabled;
        OneSignal.EnableSound(Enabled);
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }


    public void SetSound(bool Enabled)
    {
        SDMRef.PlayerSettings.SoundEnabled = Enabled;
        SoundManager.Instance.UpdateSettings();
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }

    public void SetBatterySave(bool Enabled)
    {
        SDMRef.PlayerSettings.BatterySaveEnabled = Enabled;
        // A target of -1 hands the frame rate back to the platform default; battery save caps it
        // at 30.
        Application.targetFrameRate = Enabled ? 30 : -1;

        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }

    public void SetSoundMusic(bool Enabled)
    {
        SDMRef.PlayerSettings.SoundMusicEnabled = Enabled;
        SoundManager.Instance.UpdateSettings();
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }

    public void SetSoundEffects(bool Enabled)
    {
        SDMRef.PlayerSettings.SoundEffectsEnabled = Enabled;
        SoundManager.Instance.UpdateSettings();
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }

    public void SetSoundMusicVolume(float Volume)
    {
        SDMRef.PlayerSettings.SoundMusicVolume = Volume;
        SoundManager.Instance.UpdateSettings();
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }

    public void SetSoundEffectsVolume(float Volume)
    {
        SDMRef.PlayerSettings.SoundEffectsVolume = Volume;
        SoundManager.Instance.UpdateSettings();
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
    }

    public bool LoadCloudOnFocus { get; set; }

    /// <summary>
    /// The cloud load runs only on regaining focus when LoadCloudOnFocus is set. Losing focus saves
    /// everything, but only after startup has finished.
    /// </summary>
    void OnApplicationFocus(bool HasFocus)
    {
        if (LoadCloudOnFocus && HasFocus)
            StartCoroutine(SaveDataManager.Instance.LoadCloudData());

        HasGameFocus = HasFocus;

        if (!HasFocus && HasFinishedStartupProcedure)
            SaveDataManager.Instance.SaveData();
    }

    void OnApplicationQuit()
    {
        if (HasFinishedStartupProcedure)
            SaveDataManager.Instance.SaveData();
    }

    /// <summary>
    /// Cleared on focus loss, so frames spent in the background do not count as slow frames.
    /// </summary>
    private bool HasGameFocus = true;
    /// <summary>
    /// Estimates FPS from unscaled delta time, so pausing does not affect it. For example, a 0.08 s
    /// frame is 12.5 FPS, below 20, so its time, capped at maximumDeltaTime, is added to
    /// LowFPSTimer. Five seconds of slow frames in a row drops quality to Low through the options
    /// button. After that, or whenever quality is already Low, the monitor stops checking for the
    /// rest of the session.
    /// </summary>
    private void FrameRateMonitor()
    {
        if (HasLowFPSActivated || !HasGameFocus) return; // Don't need to keep checking if it's already activated, or if game has lost focus
        if (SaveDataManager.Instance.PlayerSettings.QualityLevel == QualityLevels.Low)
        {
            HasLowFPSActivated = true; // No need to check again if it's already at lowest level
            return;
        }
        float CurFPS = 1f / Time.unscaledDeltaTime;

        if (CurFPS < 20f)
        {
            LowFPSTimer += Mathf.Clamp(Time.unscaledDeltaTime, 0f, Time.maximumDeltaTime);
            if (LowFPSTimer >= 5f)
            {
                HasLowFPSActivated = true;
                MessagePopupHandler.Instance.SetValues("Poor Performance!", "Your device is running slow! :(\nWe've lowered your quality settings feel free to change it back via options.", "Tap to continue!", false);
                OptionsButtonManager.Instance.SetButton(OptionsButtonManager.ButtonAction.SetQualityLow, true, false);
            }
        }
        else
            LowFPSTimer = 0f;
    }

    public void SetQualityLevel(QualityLevels ChosenQualityLevel)
    {
        SDMRef.PlayerSettings.QualityLevel = ChosenQualityLevel;
        // The enum value is used directly as the quality index (Low 0, Mid 1, High 2), so it
        // relies on the project's quality levels being in that order.
        QualitySettings.SetQualityLevel((int)ChosenQualityLevel);
        
        // 3.24b - Cockpit windows
        switch (ChosenQualityLevel)
        {
            case QualityLevels.Low:

                // Low quality hides every cockpit windscreen; Mid and High show them.
                foreach (GameObject Glass in CockpitWindscreens)
                    Glass.SetActive(false);

                break;

            case QualityLevels.Mid:

                foreach (GameObject Glass in CockpitWindscreens)
                    Glass.SetActive(true);

                break;

            case QualityLevels.High:

                foreach (GameObject Glass in CockpitWindscreens)
                    Glass.SetActive(true);
                break;
        }
        
        SDMRef.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
        FlightManager.Instance.QualitySettingsChanged();
    }

    /// <summary>
    /// While this screen is active, GameStartupProcedure stays blocked in its wait loop.
    /// </summary>
    public void DisplayInvalidSaveScreen()
    {
        InvalidSaveScreen.SetActive(true);
    }

    public void HideInvalidSaveScreen()
    {
        InvalidSaveScreen.SetActive(false);
    }
}
