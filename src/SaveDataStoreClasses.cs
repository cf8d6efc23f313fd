/*
 * Serializable records for saved plane, level, settings and analytics state, and for cached store
 * product info. Apart from constructors and one product ID comparison they hold only fields, which
 * other classes fill and read.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlaneDataStore
{
    public bool IsOwned;
    public bool HasCompletedTraining;

    public bool DiscountThisSessionOnly;
    public long DiscountEndTimestamp;
    public int DiscountPercentage;

    /// <summary>
    /// HasCompletedTraining stays false and any discount is cleared, so a new record starts with
    /// only ownership set.
    /// </summary>
    public PlaneDataStore(bool OwnedState)
    {
        IsOwned = OwnedState;

        DiscountThisSessionOnly = false;
        DiscountEndTimestamp = 0;
        DiscountPercentage = 0;
    }
}
[System.Serializable]
public class LevelDataStore
{
    public bool HasCompleted;

    public int TotalAttempts;
    public int TotalFails;

    public int StarsUnlocked;
    public float TotalTimePlayed;
    public int TotalMoneyEarned;

    /// <summary>
    /// Values are copied in parameter order with no checks, so negative counts are stored as given.
    /// </summary>
    public LevelDataStore(bool CompletedState, int AttemptsState, int FailsState, int StarsState, float TimePlayedState, int MoneyEarnedState)
    {
        HasCompleted = CompletedState;
        TotalAttempts = AttemptsState;
        TotalFails = FailsState;
        StarsUnlocked = StarsState;
        TotalTimePlayed = TimePlayedState;
        TotalMoneyEarned = MoneyEarnedState;
    }
}
[System.Serializable]
public class SettingsStore
{
    public bool NotificationsEnabled = true;
    public bool NotificationVibrationEnabled = true;
    public bool NotificationSoundEnable = true;

    public bool SoundEnabled = true;
    public bool SoundMusicEnabled = true;
    public bool SoundEffectsEnabled = true;
    public bool RadioChatterEnabled = true;

    public float SoundMusicVolume = 1.0f;
    public float SoundEffectsVolume = 1.0f;
    public float RadioChatterVolume = 1.0f;

    public bool BatterySaveEnabled;

    public GameManager.ControlModes ControlMethod = GameManager.ControlModes.Accelerometer;

    public GameManager.QualityLevels QualityLevel = GameManager.QualityLevels.Mid;

    public int LevelSelectPageID;

    /// <summary>
    /// The body runs after the field initializers, so a default-constructed instance gets High
    /// quality, not the Mid initializer. The radio chatter settings, control method, battery saving
    /// and page ID keep their initializer values.
    /// </summary>
    public SettingsStore(bool InNotificationsEnabled = true, bool InNotificationVibrationEnabled = true, bool InNotificationSoundEnabled = true, bool InSoundEnabled = true, bool InSoundMusicEnabled = true, bool InSoundEffectsEnabled = true, float InSoundMusicVolume = 1.0f, float InSoundEffectsVolume = 1.0f, GameManager.QualityLevels InQualityLevel = GameManager.QualityLevels.High)
    {
        NotificationsEnabled = InNotificationsEnabled;
        NotificationVibrationEnabled = InNotificationVibrationEnabled;
        NotificationSoundEnable = InNotificationSoundEnabled;
        SoundEnabled = InSoundEnabled;
        SoundMusicEnabled = InSoundMusicEnabled;
        SoundEffectsEnabled = InSoundEffectsEnabled;
        SoundMusicVolume = InSoundMusicVolume;
        SoundEffectsVolume = InSoundEffectsVolume;
        QualityLevel = InQualityLevel;
    }
}
[System.Serializable]
public class AnalyticsStore
{
    public float TotalPlayTime;

    public int TotalLaunches;

    public int TotalCompleted;
    public int TotalFails;
    public int TotalLevelPlays;
    public int TotalRingsCollected;

    public int TotalMoneyPurchased;
    public int TotalPlanesUnlocked;

    public int LastUsedPlaneID;

    /// <summary>
    /// Starts at -1, unlike every other counter here, which starts at 0.
    /// </summary>
    public int FirstFreeFlight = -1;

    public bool HasTransferredSave;

    public bool HasSeenIntroFeedbackMessage;
}

[System.Serializable]
public class CachedIABInventory
{
    public string ProductID;
    public int CoinReward;
    public string FormattedPrice;

    public CachedIABInventory(string InProductID, int InCoinReward, string InFormattedPrice)
    {
        ProductID = InProductID;
        CoinReward = InCoinReward;
        FormattedPrice = InFormattedPrice;
    }

    public bool IsProductID(string InProductID)
    {
        // Ordinal, case-sensitive comparison; two null IDs also match.
        return InProductID == ProductID;
    }
}
