/*
 * Drives in-game tutorial feedback: it shows and hides text messages in four screen slots, plays
 * one-shot or looping tween groups that point at cockpit controls, and flashes a screen-lock
 * overlay. A generic action is mapped to a cockpit-specific tween group through the current
 * plane's cockpit type, and the integer value of that group name is its index into TweenGroupList.
 * Each message slot keeps its state in a MessageData entry indexed by MessagePosition.
 * DisplayMessage and RemoveMessage start show and hide tweens whose finish handlers tidy up
 * afterwards, while Update counts down auto-hide timers and ramps Time.timeScale down or back up.
 * TutorialManager is told when a message starts or is removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IngameNotificationsManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so a second manager in the scene would replace the first; code that reads it
    /// before this Awake runs finds it null.
    /// </summary>
    public static IngameNotificationsManager Instance;

    /// <summary>
    /// Each value's integer doubles as an index into MessageDataList, so that list must hold one
    /// entry per position in this order: Top 0, Left 1, Right 2, Bottom 3. Update also casts a loop
    /// index back to a position.
    /// </summary>
    public enum MessagePosition { Top, Left, Right, Bottom };
    /// <summary>
    /// Overlay faded in by ShowScreenLockMessage and faded back out 1.5 real seconds after the
    /// fade-in finishes.
    /// </summary>
    public TweenAlpha IngameScreenLockTween;

    [Header("Parent of all the tween groups")]
    public Transform TweenGroupsTransform;
    public AnimationCurve TweenAnimationCurve;

    /// <summary>
    /// One slot per MessagePosition, in enum order; DisplayMessage, RemoveMessage, Update and both
    /// tween-end handlers index it with the position's integer value.
    /// </summary>
    public List<MessageData> MessageDataList = new List<MessageData>();

    [Header("Auto populated in the editor via Update Group List")]
    public List<TweenGroup> TweenGroupList = new List<TweenGroup>();

    /// <summary>
    /// Overlay aligners refreshed together by UpdateCockpitUIAlignments; null entries are allowed
    /// and skipped.
    /// </summary>
    public List<UIAlignWith3DObject> TweenAlignments = new List<UIAlignWith3DObject>();

    //Callback tweening stuff
    EventDelegate TweenFinishCallback;
    /// <summary>
    /// Shared by every tween group: Awake attaches it to each group's finish events, and invoking
    /// it runs SetNextTween.
    /// </summary>
    public EventDelegate NextTweenDelegate { get; set; }

    public UILabel AnnunciatorLabel;
    public TweenAlpha AnnunciatorLabelTween;

    /// <summary>
    /// Cockpit-independent actions that GetTweenGroupName turns into a concrete group for the
    /// current plane; SpecialAction1 to 3 stand for different controls on different cockpits.
    /// </summary>
    public enum TweenActions { TapEngineButton, ThrottleUp, ThrottleDown, GPSArrow, LandingGearUp, LandingGearDown, DrivingGearForward, DrivingGearReverse,
        SwitchCameraView, OutOfFuelShake, TiltBackControls, PullBackControls, SpeedometerYellowZone, TapDoorLock, PowerSwitch, BacklightSwitch, ThrottleLocked,
        DrivingGearLocked, SpecialAction1, SpecialAction2, SpecialAction3 }

    public enum TweenGroupNames
    {
        //Beluga
        BelugaTapEngineButton, BelugaThrottleUp, BelugaThrottleDown, BelugaGPSArrow, BelugaTapLandingGear, BelugaTapDrivingGear, BelugaSwitchCameraView, BelugaOutOfFuelShake,
        /// <summary>
        /// The integer value of every name in this enum is its index into TweenGroupList, and
        /// Error, the last value, is what GetTweenGroupName returns when the current cockpit has no
        /// group for an action.
        /// </summary>
        BelugaTiltBackControls, BelugaPullBackControls, BelugaThrottleLocked, BelugaDrivingGearLocked, BelugaTapJeepDropButton, BelugaTapCargoLockButton, BelugaPointRemainingCargo,
        //Airbus
        AirbusTapEngineButton, AirbusThrottleUp, AirbusThrottleDown, AirbusSpeedometerYellowZone, AirbusGPSArrow, AirbusTapDoorLock, AirbusSlideLandingGearUp,
        AirbusSlideLandingGearDown, AirbusSlideDrivingGearForward, AirbusSlideDrivingGearReverse, AirbusCameraButtons,
        AirbusOutOfFuelShake, AirbusTiltBackControls, AirbusPullBackControls, AirbusThrottleLocked, AirbusDrivingGearLocked,
        //Cessna
        CessnaTapEngineButton, CessnaThrottleUp, CessnaThrottleDown, CessnaSpeedometerYellowZone, CessnaGPSArrow, CessnaTapDoorLock, CessnaSlideLandingGearUp,
        CessnaSlideLandingGearDown, CessnaSlideDrivingGearForward, CessnaSlideDrivingGearReverse, CessnaCameraButtons,
        CessnaOutOfFuelShake, CessnaPowerSwitch, CessnaBacklightSwitch, CessnaTiltBackControls, CessnaPullBackControls, CessnaThrottleLocked, CessnaDrivingGearLocked,
        //Default
        DefaultTapEngineButton, DefaultThrottleUp, DefaultThrottleDown, DefaultSpeedometerYellowZone, DefaultGPSArrow, DefaultTapDoorLock, DefaultSlideLandingGearUp,
        DefaultSlideLandingGearDown, DefaultSlideDrivingGearForward, DefaultSlideDrivingGearReverse, DefaultCameraButtons,
        DefaultOutOfFuelShake, DefaultTiltBackControls, DefaultPullBackControls, DefaultThrottleLocked, DefaultDrivingGearLocked,
        //Sea Plane
        SeaPlaneTapEngineButton, SeaPlaneThrottleUp, SeaPlaneThrottleDown, SeaPlaneSpeedometerYellowZone, SeaPlaneGPSArrow, SeaPlaneTapDoorLock, SeaPlaneSlideLandingGearUp,
        SeaPlaneSlideLandingGearDown, SeaPlaneSlideDrivingGearForward, SeaPlaneSlideDrivingGearReverse,
        SeaPlaneOutOfFuelShake, SeaPlaneTiltBackControls, SeaPlanePullBackControls, SeaPlaneThrottleLocked, SeaPlaneDrivingGearLocked, SeaPlaneWaterLevelPoint, SeaPlaneSlideWaterLever,
        //Error
        Error
    };

    /// <summary>
    /// Picks the group by switching first on the current plane's CockpitRef and then on the action.
    /// Combinations a cockpit lacks either log a message or have no case at all, and both leave
    /// Error. For example, Cessna with PowerSwitch gives CessnaPowerSwitch, Airbus with PowerSwitch
    /// logs and gives Error, and SeaPlane with SwitchCameraView gives Error without logging.
    /// </summary>
    public TweenGroupNames GetTweenGroupName(TweenActions Action)
    {
        // Starting at Error means any action that no case below matches comes back as Error rather
        // than as a real group.
        TweenGroupNames ReturnedTween = TweenGroupNames.Error;

        // Reads the current plane by indexing Planes with CurrentPlane, so PlaneManager.Instance
        // must already be set and CurrentPlane must be in range.
        switch (PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].CockpitRef)
        {
            case PlaneManager.CockpitReferences.Beluga:
                {
                    switch (Action)
                    {
                        case TweenActions.TapEngineButton:
                            ReturnedTween = TweenGroupNames.BelugaTapEngineButton;
                            break;

                        case TweenActions.ThrottleUp:
                            ReturnedTween = TweenGroupNames.BelugaThrottleUp;
                            break;

                        case TweenActions.ThrottleDown:
                            ReturnedTween = TweenGroupNames.BelugaThrottleDown;
                            break;

                        case TweenActions.GPSArrow:
                            ReturnedTween = TweenGroupNames.BelugaGPSArrow;
                            break;

                        case TweenActions.LandingGearUp:
                            // Beluga has a single landing gear tap group, so both Up and Down map
                            // to it; the driving gear pair below does the same with its own tap
                            // group.
                            ReturnedTween = TweenGroupNames.BelugaTapLandingGear;
                            break;

                        case TweenActions.LandingGearDown:
                            ReturnedTween = TweenGroupNames.BelugaTapLandingGear;
                            break;

                        case TweenActions.DrivingGearForward:
                            ReturnedTween = TweenGroupNames.BelugaTapDrivingGear;
                            break;

                        case TweenActions.DrivingGearReverse:
                            ReturnedTween = TweenGroupNames.BelugaTapDrivingGear;
                            break;

                        case TweenActions.SwitchCameraView:
                            ReturnedTween = TweenGroupNames.BelugaSwitchCameraView;
                            break;

                        case TweenActions.OutOfFuelShake:
                            ReturnedTween = TweenGroupNames.BelugaOutOfFuelShake;
                            break;

                        case TweenActions.TiltBackControls:
                            ReturnedTween = TweenGroupNames.BelugaTiltBackControls;
                            break;

                        case TweenActions.PullBackControls:
                            ReturnedTween = TweenGroupNames.BelugaPullBackControls;
                            break;

                        case TweenActions.SpeedometerYellowZone:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.TapDoorLock:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.PowerSwitch:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.BacklightSwitch:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.ThrottleLocked:
                            ReturnedTween = TweenGroupNames.BelugaThrottleLocked;
                            break;

                        case TweenActions.DrivingGearLocked:
                            ReturnedTween = TweenGroupNames.BelugaDrivingGearLocked;
                            break;

                        // Only Beluga and SeaPlane give the SpecialAction values a group; here
                        // they are the jeep drop button, the cargo lock button and the remaining
                        // cargo pointer.
                        case TweenActions.SpecialAction1:
                            ReturnedTween = TweenGroupNames.BelugaTapJeepDropButton;
                            break;

                        case TweenActions.SpecialAction2:
                            ReturnedTween = TweenGroupNames.BelugaTapCargoLockButton;
                            break;

                        case TweenActions.SpecialAction3:
                            ReturnedTween = TweenGroupNames.BelugaPointRemainingCargo;
                            break;
                    }
                }
                break;
            case PlaneManager.CockpitReferences.Airbus:
                {
                    switch (Action)
                    {
                        case TweenActions.TapEngineButton:
                            ReturnedTween = TweenGroupNames.AirbusTapEngineButton;
                            break;

                        case TweenActions.ThrottleUp:
                            ReturnedTween = TweenGroupNames.AirbusThrottleUp;
                            break;

                        case TweenActions.ThrottleDown:
                            ReturnedTween = TweenGroupNames.AirbusThrottleDown;
                            break;

                        case TweenActions.GPSArrow:
                            ReturnedTween = TweenGroupNames.AirbusGPSArrow;
                            break;

                        case TweenActions.LandingGearUp:
                            ReturnedTween = TweenGroupNames.AirbusSlideLandingGearUp;
                            break;

                        case TweenActions.LandingGearDown:
                            ReturnedTween = TweenGroupNames.AirbusSlideLandingGearDown;
                            break;

                        case TweenActions.DrivingGearForward:
                            ReturnedTween = TweenGroupNames.AirbusSlideDrivingGearForward;
                            break;

                        case TweenActions.DrivingGearReverse:
                            ReturnedTween = TweenGroupNames.AirbusSlideDrivingGearReverse;
                            break;

                        case TweenActions.SwitchCameraView:
                            ReturnedTween = TweenGroupNames.AirbusCameraButtons;
                            break;

                        case TweenActions.OutOfFuelShake:
                            ReturnedTween = TweenGroupNames.AirbusOutOfFuelShake;
                            break;

                        case TweenActions.TiltBackControls:
                            ReturnedTween = TweenGroupNames.AirbusTiltBackControls;
                            break;

                        case TweenActions.PullBackControls:
                            ReturnedTween = TweenGroupNames.AirbusPullBackControls;
                            break;

                        case TweenActions.SpeedometerYellowZone:
                            ReturnedTween = TweenGroupNames.AirbusSpeedometerYellowZone;
                            break;

                        case TweenActions.TapDoorLock:
                            ReturnedTween = TweenGroupNames.AirbusTapDoorLock;
                            break;

                        case TweenActions.PowerSwitch:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.BacklightSwitch:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.ThrottleLocked:
                            ReturnedTween = TweenGroupNames.AirbusThrottleLocked;
                            break;

                        case TweenActions.DrivingGearLocked:
                            ReturnedTween = TweenGroupNames.AirbusDrivingGearLocked;
                            break;
                    }
                }
                break;
            case PlaneManager.CockpitReferences.Cessna:
                {
                    switch (Action)
                    {
                        case TweenActions.TapEngineButton:
                            ReturnedTween = TweenGroupNames.CessnaTapEngineButton;
                            break;

                        case TweenActions.ThrottleUp:
                            ReturnedTween = TweenGroupNames.CessnaThrottleUp;
                            break;

                        case TweenActions.ThrottleDown:
                            ReturnedTween = TweenGroupNames.CessnaThrottleDown;
                            break;

                        case TweenActions.GPSArrow:
                            ReturnedTween = TweenGroupNames.CessnaGPSArrow;
                            break;

                        case TweenActions.LandingGearUp:
                            ReturnedTween = TweenGroupNames.CessnaSlideLandingGearUp;
                            break;

                        case TweenActions.LandingGearDown:
                            ReturnedTween = TweenGroupNames.CessnaSlideLandingGearDown;
                            break;

                        case TweenActions.DrivingGearForward:
                            ReturnedTween = TweenGroupNames.CessnaSlideDrivingGearForward;
                            break;

                        case TweenActions.DrivingGearReverse:
                            ReturnedTween = TweenGroupNames.CessnaSlideDrivingGearReverse;
                            break;

                        case TweenActions.SwitchCameraView:
                            ReturnedTween = TweenGroupNames.CessnaCameraButtons;
                            break;

                        case TweenActions.OutOfFuelShake:
                            ReturnedTween = TweenGroupNames.CessnaOutOfFuelShake;
                            break;

                        case TweenActions.TiltBackControls:
                            ReturnedTween = TweenGroupNames.CessnaTiltBackControls;
                            break;

                        case TweenActions.PullBackControls:
                            ReturnedTween = TweenGroupNames.CessnaPullBackControls;
                            break;

                        case TweenActions.SpeedometerYellowZone:
                            ReturnedTween = TweenGroupNames.CessnaSpeedometerYellowZone;
                            break;

                        case TweenActions.TapDoorLock:
                            ReturnedTween = TweenGroupNames.CessnaTapDoorLock;
                            break;

                        case TweenActions.PowerSwitch:
                            ReturnedTween = TweenGroupNames.CessnaPowerSwitch;
                            break;

                        case TweenActions.BacklightSwitch:
                            ReturnedTween = TweenGroupNames.CessnaBacklightSwitch;
                            break;

                        case TweenActions.ThrottleLocked:
                            ReturnedTween = TweenGroupNames.CessnaThrottleLocked;
                            break;

                        case TweenActions.DrivingGearLocked:
                            ReturnedTween = TweenGroupNames.CessnaDrivingGearLocked;
                            break;
                    }
                }
                break;
            case PlaneManager.CockpitReferences.SeaPlane:
                {
                    switch (Action)
                    {
                        case TweenActions.TapEngineButton:
                            ReturnedTween = TweenGroupNames.SeaPlaneTapEngineButton;
                            break;

                        case TweenActions.ThrottleUp:
                            ReturnedTween = TweenGroupNames.SeaPlaneThrottleUp;
                            break;

                        case TweenActions.ThrottleDown:
                            ReturnedTween = TweenGroupNames.SeaPlaneThrottleDown;
                            break;

                        case TweenActions.SpeedometerYellowZone:
                            ReturnedTween = TweenGroupNames.SeaPlaneSpeedometerYellowZone;
                            break;

                        case TweenActions.GPSArrow:
                            ReturnedTween = TweenGroupNames.SeaPlaneGPSArrow;
                            break;

                        case TweenActions.TapDoorLock:
                            ReturnedTween = TweenGroupNames.SeaPlaneTapDoorLock;
                            break;

                        case TweenActions.LandingGearUp:
                            ReturnedTween = TweenGroupNames.SeaPlaneSlideLandingGearUp;
                            break;

                        case TweenActions.LandingGearDown:
                            ReturnedTween = TweenGroupNames.SeaPlaneSlideLandingGearDown;
                            break;

                        case TweenActions.DrivingGearForward:
                            ReturnedTween = TweenGroupNames.SeaPlaneSlideDrivingGearForward;
                            break;

                        case TweenActions.DrivingGearReverse:
                            ReturnedTween = TweenGroupNames.SeaPlaneSlideDrivingGearReverse;
                            break;

                        case TweenActions.OutOfFuelShake:
                            ReturnedTween = TweenGroupNames.SeaPlaneOutOfFuelShake;
                            break;

                        case TweenActions.TiltBackControls:
                            ReturnedTween = TweenGroupNames.SeaPlaneTiltBackControls;
                            break;

                        case TweenActions.PullBackControls:
                            ReturnedTween = TweenGroupNames.SeaPlanePullBackControls;
                            break;

                        case TweenActions.ThrottleLocked:
                            ReturnedTween = TweenGroupNames.SeaPlaneThrottleLocked;
                            break;

                        case TweenActions.PowerSwitch:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.BacklightSwitch:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.DrivingGearLocked:
                            ReturnedTween = TweenGroupNames.SeaPlaneDrivingGearLocked;
                            break;

                        // SeaPlane uses SpecialAction1 and 2 for its water level point and water
                        // lever; SpecialAction3 and SwitchCameraView have no case in this block
                        // and stay Error.
                        case TweenActions.SpecialAction1:
                            ReturnedTween = TweenGroupNames.SeaPlaneWaterLevelPoint;
                            break;

                        case TweenActions.SpecialAction2:
                            ReturnedTween = TweenGroupNames.SeaPlaneSlideWaterLever;
                            break;
                    }
                }
                break;
            // Any cockpit type not matched above uses the Default groups, which have no
            // PowerSwitch, BacklightSwitch or SpecialAction entries.
            default:
                {
                    switch (Action)
                    {
                        case TweenActions.TapEngineButton:
                            ReturnedTween = TweenGroupNames.DefaultTapEngineButton;
                            break;

                        case TweenActions.ThrottleUp:
                            ReturnedTween = TweenGroupNames.DefaultThrottleUp;
                            break;

                        case TweenActions.ThrottleDown:
                            ReturnedTween = TweenGroupNames.DefaultThrottleDown;
                            break;

                        case TweenActions.GPSArrow:
                            ReturnedTween = TweenGroupNames.DefaultGPSArrow;
                            break;

                        case TweenActions.LandingGearUp:
                            ReturnedTween = TweenGroupNames.DefaultSlideLandingGearUp;
                            break;

                        case TweenActions.LandingGearDown:
                            ReturnedTween = TweenGroupNames.DefaultSlideLandingGearDown;
                            break;

                        case TweenActions.DrivingGearForward:
                            ReturnedTween = TweenGroupNames.DefaultSlideDrivingGearForward;
                            break;

                        case TweenActions.DrivingGearReverse:
                            ReturnedTween = TweenGroupNames.DefaultSlideDrivingGearReverse;
                            break;

                        case TweenActions.SwitchCameraView:
                            ReturnedTween = TweenGroupNames.DefaultCameraButtons;
                            break;

                        case TweenActions.OutOfFuelShake:
                            ReturnedTween = TweenGroupNames.DefaultOutOfFuelShake;
                            break;

                        case TweenActions.TiltBackControls:
                            ReturnedTween = TweenGroupNames.DefaultTiltBackControls;
                            break;

                        case TweenActions.PullBackControls:
                            ReturnedTween = TweenGroupNames.DefaultPullBackControls;
                            break;

                        case TweenActions.SpeedometerYellowZone:
                            ReturnedTween = TweenGroupNames.DefaultSpeedometerYellowZone;
                            break;

                        case TweenActions.TapDoorLock:
                            ReturnedTween = TweenGroupNames.DefaultTapDoorLock;
                            break;

                        case TweenActions.PowerSwitch:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.BacklightSwitch:
                            Debug.Log("This plane does not support this action!");
                            break;

                        case TweenActions.ThrottleLocked:
                            ReturnedTween = TweenGroupNames.DefaultThrottleLocked;
                            break;

                        case TweenActions.DrivingGearLocked:
                            ReturnedTween = TweenGroupNames.DefaultDrivingGearLocked;
                            break;
                    }
                }
                break;
        }

        return ReturnedTween;
    }
    void Awake()
    {
        Instance = this;

        //Hook the Instance for the tweening callbacks
        NextTweenDelegate = new EventDelegate(SetNextTween);

        // Every group gets the same delegate, and SetNextTween reads the finishing tweener to work
        // out which group to advance. NextTweenDelegate has to be created before this loop, or
        // null would be attached.
        for (int i = 0; i < TweenGroupList.Count; i++)
        {
            TweenGroup CurTweenGroup = TweenGroupList[i];
            CurTweenGroup.SetAllOnFinish(NextTweenDelegate);
        }

        // Kept in a field so ShowScreenLockMessage can attach this exact delegate and
        // OnScreenLockMessageTweenInFinish can remove it again.
        TweenFinishCallback = new EventDelegate(() =>
        {
            OnScreenLockMessageTweenInFinish();
        });
    }

    /// <summary>
    /// Runs once per frame over every message slot. The timescale ramp and the auto-hide countdown
    /// both use unscaled time, so they keep moving even after Time.timeScale has reached 0.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < MessageDataList.Count; i++)
        {
            if (MessageDataList[i].IsTimescalePaused)
            {
                //Apply TimeScale effect
                Time.timeScale = Mathf.Clamp(Time.timeScale - Time.unscaledDeltaTime, 0, 1);
                MessageDataList[i].IsTweeningTimescaleBack = true;
            }
            else if (MessageDataList[i].IsTweeningTimescaleBack)
            {
                // Ramps back up at the same rate, for example from 0 to 1 in about one real
                // second, then clears the flag so this slot stops changing timescale.
                Time.timeScale = Mathf.Clamp(Time.timeScale + Time.unscaledDeltaTime, 0, 1);

                if (Time.timeScale >= 1)
                {
                    MessageDataList[i].IsTweeningTimescaleBack = false;
                }
            }

            if (MessageDataList[i].DoAutoHide)
            {
                // Counts down in real seconds: a message shown with AutoHideTime 3 goes away about
                // 3 seconds later, even while the game is slowed or frozen.
                MessageDataList[i].AutoHideTime -= Time.unscaledDeltaTime;
                
                if (MessageDataList[i].AutoHideTime <= 0)
                {
                    // The loop index is cast back to a position, which is why MessageDataList must
                    // follow MessagePosition order. The default priority of -1 forces removal, and
                    // RemoveMessage clears DoAutoHide, so this fires once.
                    RemoveMessage((MessagePosition)i);
                }
            }
        }
        // Number keys 1 and 2 play two Beluga groups directly; the second one loops.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            PlayTweenGroup(TweenGroupNames.BelugaOutOfFuelShake);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            PlayTweenGroup(TweenGroupNames.BelugaGPSArrow, true);
        }
    }

    /// <summary>
    /// SetOnFinished replaces the tween's finish callbacks with TweenFinishCallback on every call.
    /// The fade-in only starts if the tween is not already running, so repeated calls during a fade
    /// do not restart it.
    /// </summary>
    public void ShowScreenLockMessage()
    {
        IngameScreenLockTween.SetOnFinished(TweenFinishCallback);
        if (!IngameScreenLockTween.enabled)
        {
            IngameScreenLockTween.PlayForward();
        }
    }

    /// <summary>
    /// Detaches the callback first, so the fade-out's finish does not call this method again and
    /// restart the delay.
    /// </summary>
    public void OnScreenLockMessageTweenInFinish()
    {
        IngameScreenLockTween.RemoveOnFinished(TweenFinishCallback);
        StartCoroutine(ScreenLockFadeAfterDelay());
    }

    /// <summary>
    /// Waits 1.5 seconds of unscaled time, counted frame by frame, so the overlay still fades out
    /// when Time.timeScale is 0; WaitForSeconds would count scaled time instead.
    /// </summary>
    IEnumerator ScreenLockFadeAfterDelay()
    {
        float RealTimeCounter = 0.0f;

        while (RealTimeCounter < 1.5f)
        {
            RealTimeCounter += Time.unscaledDeltaTime;
            yield return null;
        }

        IngameScreenLockTween.PlayReverse();
    }

    /// <summary>
    /// Recomputes the transform of every registered overlay, skipping null entries left in the
    /// list.
    /// </summary>
    public void UpdateCockpitUIAlignments()
    {
        foreach (UIAlignWith3DObject Object in TweenAlignments)
        {
            if (Object != null)
            {
                Object.UpdateOverlayTransform();
            }
        }
    }

    /// <summary>
    /// Looks the group up by the enum's integer value, so a value at or past TweenGroupList.Count
    /// throws from the list indexer. DoLoop is passed straight to the group.
    /// </summary>
    public void PlayTweenGroup(TweenGroupNames Tween, bool DoLoop = false)
    {
        TweenGroup Group = TweenGroupList[(int)Tween];
        Group.Play(DoLoop);
    }

    public void StopTweenGroup(TweenGroupNames Tween)
    {
        TweenGroup Group = TweenGroupList[(int)Tween];
        Group.Stop();
    }

    /// <summary>
    /// Stops every group in list order, including looping ones started through PlayTweenGroup.
    /// </summary>
    public void StopAllTweenGroups()
    {
        for (int i = 0; i < TweenGroupList.Count; i++)
        {
            TweenGroupList[i].Stop();
        }
    }

    public void PauseTweenGroup(TweenGroupNames Tween)
    {
        TweenGroup Group = TweenGroupList[(int)Tween];
        Group.Pause();
    }

    /// <summary>
    /// Runs as the finish callback of every grouped tweener. UITweener.current is the tweener whose
    /// finish is being reported. Its tweenGroup is a 1-based index, so group 1 advances
    /// TweenGroupList[0], and 0 means the tweener was never assigned a group; that case is logged
    /// as an error.
    /// </summary>
    public void SetNextTween()
    {
        if (UITweener.current.tweenGroup == 0)
        {
            Debug.LogError("Tween group ID was not set!");
            return;
        }

        TweenGroupList[UITweener.current.tweenGroup - 1].NextTweenID();
    }

    /// <summary>
    /// Shows Message in the slot for Position unless the slot already holds a message of higher
    /// priority. Equal or higher priority replaces it: with an active priority of 2, a call with 1
    /// is ignored, while 2 or 3 takes over. An AutoHideTime above 0 schedules removal that many
    /// real seconds later, and 0 or less keeps the message until RemoveMessage. PauseTimeScale
    /// makes Update ramp Time.timeScale down to 0 while the message stays.
    /// </summary>
    public void DisplayMessage(string Message, MessagePosition Position, float AutoHideTime = 0, int PriorityLevel = 0, bool PauseTimeScale = false)
    {
        MessageData CurMessageData = MessageDataList[(int)Position];
        if (CurMessageData.ActivePriorityLevel > PriorityLevel)
        {
            return;
        }

        // Detaches the handler of a show or hide still in progress, so an earlier hide cannot
        // finish after this show and deactivate the container.
        if (CurMessageData.TweenFinishCallbackHideShow != null)
        {
            CurMessageData.MessageContainerTween.RemoveOnFinished(CurMessageData.TweenFinishCallbackHideShow);
        }

        // Both branches run the same steps; the Bottom branch also reads the current cockpit type,
        // which requires PlaneManager to be ready.
        if (Position == MessagePosition.Bottom)
        {
            PlaneManager.CockpitReferences CurCockpit = PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].CockpitRef;
            // The container is activated before the tween plays so that the fade-in is visible;
            // MessageContainerTweenOutEnd deactivates it again.
            CurMessageData.MessageFullContainer.SetActive(true);

            if(CurMessageData.ForceUpdateWhileTween)
            {
                foreach (UIWidget Widget in CurMessageData.WidgetsToUpdate)
                {
                    // Anchors recalculate every frame while the container tweens;
                    // MessageContainerTweenInEnd sets them back to OnEnable once the fade-in
                    // finishes.
                    Widget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                }
            }

            CurMessageData.MessageLabel.text = Message;
            // A new delegate captures Position so the finish handler knows which slot has ended;
            // it is stored in the slot so that later calls can detach it.
            CurMessageData.TweenFinishCallbackHideShow = new EventDelegate(() =>
            {
                MessageContainerTweenInEnd(Position);
            });
            CurMessageData.MessageContainerTween.AddOnFinished(CurMessageData.TweenFinishCallbackHideShow);
            CurMessageData.MessageContainerTween.PlayForward();
        }
        else
        {
            CurMessageData.MessageFullContainer.SetActive(true);

            if (CurMessageData.ForceUpdateWhileTween)
            {
                foreach (UIWidget Widget in CurMessageData.WidgetsToUpdate)
                {
                    Widget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                }
            }

            CurMessageData.MessageLabel.text = Message;
            CurMessageData.TweenFinishCallbackHideShow = new EventDelegate(() =>
            {
                MessageContainerTweenInEnd(Position);
            });
            CurMessageData.MessageContainerTween.AddOnFinished(CurMessageData.TweenFinishCallbackHideShow);
            CurMessageData.MessageContainerTween.PlayForward();
        }

        // Slot state is written after the tween starts, and Update reads it on the next frame for
        // the countdown and the timescale ramp.
        CurMessageData.DoAutoHide = AutoHideTime > 0 ? true : false;
        CurMessageData.AutoHideTime = AutoHideTime;
        CurMessageData.IsTimescalePaused = PauseTimeScale;
        // Recording the priority lets the check at the top of this method, and the one in
        // RemoveMessage, compare later calls against this message.
        CurMessageData.ActivePriorityLevel = PriorityLevel;

        // TutorialManager is notified of every message shown, including one that replaces an
        // earlier message in the same slot.
        TutorialManager.Instance.OnNotificationStarted(Position);
    }

    /// <summary>
    /// Hides the slot's message when PriorityLevel is negative (the default) or at least the active
    /// priority. With an active priority of 3, passing 2 leaves the message up, while 3 or -1 hides
    /// it. Passing false for DoNotificationCallback skips the TutorialManager notification.
    /// </summary>
    public void RemoveMessage(MessagePosition Position, int PriorityLevel = -1, bool DoNotificationCallback = true)
    {
        MessageData CurMessageData = MessageDataList[(int)Position];

        // Detaches any pending show or hide handler, so only the hide started below reports
        // completion.
        if (CurMessageData.TweenFinishCallbackHideShow != null)
        {
            CurMessageData.MessageContainerTween.RemoveOnFinished(CurMessageData.TweenFinishCallbackHideShow);
        }

        if (CurMessageData.ActivePriorityLevel <= PriorityLevel || PriorityLevel < 0)
        {
            // Reset to 0 so the slot afterwards accepts a message of any non-negative priority.
            CurMessageData.ActivePriorityLevel = 0;
            if (Position == MessagePosition.Bottom)
            {
                PlaneManager.CockpitReferences CurCockpit = PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].CockpitRef;

                if (CurMessageData.ForceUpdateWhileTween)
                {
                    foreach (UIWidget Widget in CurMessageData.WidgetsToUpdate)
                    {
                        Widget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                    }
                }

                CurMessageData.TweenFinishCallbackHideShow = new EventDelegate(() =>
                {
                    MessageContainerTweenOutEnd(Position);
                });
                CurMessageData.MessageContainerTween.AddOnFinished(CurMessageData.TweenFinishCallbackHideShow);
                // Plays the container tween backwards; when it finishes,
                // MessageContainerTweenOutEnd restores anchor updates and deactivates the
                // container.
                CurMessageData.MessageContainerTween.PlayReverse();
            }
            else
            {
                if (CurMessageData.ForceUpdateWhileTween)
                {
                    foreach (UIWidget Widget in CurMessageData.WidgetsToUpdate)
                    {
                        Widget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                    }
                }

                CurMessageData.TweenFinishCallbackHideShow = new EventDelegate(() =>
                {
                    MessageContainerTweenOutEnd(Position);
                });
                CurMessageData.MessageContainerTween.AddOnFinished(CurMessageData.TweenFinishCallbackHideShow);
                CurMessageData.MessageContainerTween.PlayReverse();
            }

            CurMessageData.DoAutoHide = false;
            CurMessageData.AutoHideTime = 0;
            // Clearing IsTimescalePaused hands the slot to the ramp-back branch in Update, because
            // IsTweeningTimescaleBack was set while the slot was paused.
            CurMessageData.IsTimescalePaused = false;

            if (DoNotificationCallback)
            {
                TutorialManager.Instance.OnNotificationRemoved(Position);
            }
        }
    }

    /// <summary>
    /// Finish handler for a show. Its delegate is detached first because the same tween also
    /// finishes when played in reverse, and this handler must not run for the hide. Anchors then go
    /// back to updating only on enable.
    /// </summary>
    public void MessageContainerTweenInEnd(MessagePosition Position)
    {
        MessageData CurMessageData = MessageDataList[(int)Position];

        CurMessageData.MessageContainerTween.RemoveOnFinished(CurMessageData.TweenFinishCallbackHideShow);

        if (CurMessageData.ForceUpdateWhileTween)
        {
            foreach (UIWidget Widget in CurMessageData.WidgetsToUpdate)
            {
                Widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            }
        }
    }

    /// <summary>
    /// Finish handler for a hide: it does the same detach and anchor reset as
    /// MessageContainerTweenInEnd, then switches off the whole container until DisplayMessage
    /// activates it again.
    /// </summary>
    public void MessageContainerTweenOutEnd(MessagePosition Position)
    {
        MessageData CurMessageData = MessageDataList[(int)Position];

        CurMessageData.MessageContainerTween.RemoveOnFinished(CurMessageData.TweenFinishCallbackHideShow);

        if (CurMessageData.ForceUpdateWhileTween)
        {
            foreach (UIWidget Widget in CurMessageData.WidgetsToUpdate)
            {
                Widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            }
        }

        CurMessageData.MessageFullContainer.SetActive(false);
    }
}
