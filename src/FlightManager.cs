/*
 * Runs one level of flight as a scene-wide singleton. StartLevel counts the play and picks the
 * cockpit, then calls ResetPlane to restore flags, switches, gauges and cameras, applies
 * level-specific starting conditions and hands off to the current plane's FlightHandler. While
 * IsControllable is set, Update advances timers, plays random radio chatter, enforces the time
 * limit and no-fly allowance, and runs a check keyed on LevelManager's ActiveLevelID that
 * completes the level once the plane stops in the landing zone. OnCrashed ends control, slows time
 * and starts DelayedFailLevel, during which Update orbits the follow camera around the wreck. The
 * setters keep cockpit flags in step with gear, electric and camera visuals, and the angle helpers
 * fold rotations into -180 to 180 for the roll and yaw limits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class GlobalPlaneConfig
{
    [Header("Simple settings")]
    public float GroundHitForceForGroundCrash = 10000.0f;

    public float MinLimitAltitude = 2000.0f;

    public float MaxLimitAltitude = 10000.0f;

    [Header("Cooldown before showing a new alert after a previous one")]
    public float AlertCooldownTime = 5.0f;

    public float PitchAutoResetSpeed = 1.0f;

    public float RollAutoResetSpeed = 1.0f;
}

// Handles global in-game level logic/variables
public class FlightManager : MonoBehaviour
{
    /// <summary>
    /// Each value picks the crash sound and the LevelManager failure reason in DelayedFailLevel;
    /// Water and Other both end as a Crashed failure, while OutOfTime and ShotDown keep their own
    /// reasons.
    /// </summary>
    public enum CrashTypes { Water = 0, OutOfTime = 1, ShotDown = 2, Other = 3 }

    // Static instance of ourselves for ease of calling from other classes.
    public static FlightManager Instance;

    // Main camera used when viewing the plane in-flight.
    public Camera PlaneFollowCamera;

    // Main camera used when viewing the plane cockpit.
    public Camera CockpitCamera;

    // Layermask for raycasting against solid "ground".
    public LayerMask GroundLayerMask;

    public Material ActiveWaypointMaterial;

    public Material InactiveWaypointMaterial;

    public Material CollectedWaypointMaterial;

    // Allows altering settings regarding the plane, this could be moved to its own class as an Instance along with many variables
    // but for now will go here as the entire plane logic is handled globally at the moment.
    public GlobalPlaneConfig PlaneSettings;

    // Cached local variables used for determining plane position during a crash.
    float Angle;

    // The splash effect to spawn on crashing into water
    public GameObject SplashEffect = null;

    // The fire effect to spawn on holding 'strong' jetengine for too long
    public GameObject FireEffect = null;

    // If the plane has crashed, stops the update loop functioning after being called for the first time
    public bool IsCrashed { get; set; }

    // If the level is in flight and play is allowed to control the plane, update to check for collisions
    public bool IsControllable { get; set; }

    public bool IsInNoFlyZone { get; set; }

    public bool IsOverWater { get; set; }

    public bool IsOnGround { get; set; }

    public bool IsEngineStarted { get; set; }

    public bool IsLowAltitudeAlertActive { get; set; }

    public bool IsInLandingZone { get; set; }

    public int CurFlightStage { get; set; }

    public bool IsDoorLocked { get; set; }

    public bool IsComsActive { get; set; }

    public bool IsSeatbeltActive { get; set; }

    public bool IsElectricEnabled { get; set; }

    public bool IsElectricLocked { get; set; }

    public bool IsBacklightEnabled { get; set; }

    public bool IsLandingGearDown { get; set; }

    public bool IsDrivingGearForward { get; set; }

    public bool HasLeftGround { get; set; }

    // Used to determine whether or not a tutorial should initially show text. Once 'touched' it won't show initially again.
    public bool HasTouchedJoystick { get; set; }

    // The current expected target destination
    public Vector3 CurrentTargetDestination { get; set; }

    // The current speed of the plane
    public float FlightSpeed { get; set; }

    // The last collision hit recorded with the ground at speed.
    public float GroundHitForce { get; set; }

    public bool BonusStarCollected { get; set; }

    public float Altitude { get; set; }

    public float PrevAltitude { get; set; }

    public float FixedAltitude { get; set; }

    public float PrevFixedAltitude { get; set; }

    // Time spent off the ground this level.
    public float TimeOffGround { get; set; }

    /// <summary>
    /// Seconds left on the radar level to reach TargetAltitude; it only counts down while the radar
    /// condition in Update holds.
    /// </summary>
    private float TimeRemaningToGetAltitude = 0.0f;

    /// <summary>
    /// Radar-level goal in the units returned by GetPublicAltitude; zero means no goal has been
    /// picked yet, and StartLevel resets it to zero so the first radar frame chooses one.
    /// </summary>
    private float TargetAltitude = 0.0f;

    private float BackHoldTime;

    /// <summary>
    /// Counts only frames where the plane is controllable, so tutorial pauses and the crash
    /// sequence do not use up the level time limit.
    /// </summary>
    public float TotalTimeInLevel { get; private set; }

    // Whether the player has touched down in the landing zone with the landing gear lowered.
    public bool HasMadeValidLandingTouchDown { get; private set; }

    // Time allowed in a nofly zone before the level fails.
    public float NoFlyZoneTime = 10.0f;

    // Used to keep track of how long the player has been in a nofly zone.
    public float TimeInNoFlyZone { get; private set; }

    // Used to count how many crashes the player has attempted in a row without making a successful landing.
    // Used for analytics and also when the player has reached a high enough level but not high enough tier plane.
    public int TotalChainedCrashes { get; set; }

    public bool IsMalfunctionActive { get; set; }

    public LevelDataHandler LoadedLevelPrefab { get; set; }

    /// <summary>
    /// Indexed by the plane index from PlaneManager (CurrentPlane or SelectedPlaneID), so its order
    /// must match PlaneManager.Instance.Planes.
    /// </summary>
    public List<FlightHandler> FlightHandlerList = new List<FlightHandler>();
    
    /// <summary>
    /// Seconds since the last chatter check, compared against RandChatterDelay in Update.
    /// </summary>
    private float TimeSinceLastChatter = 0.0f;
    
    /// <summary>
    /// Zero right after ResetPlane, which makes the first check in Update pick a delay without
    /// playing any chatter.
    /// </summary>
    private float RandChatterDelay = 0.0f;

    /// <summary>
    /// Splash objects that are alive now; DelayedFailLevel destroys every entry and clears the list
    /// once the crash delay ends.
    /// </summary>
    public List<GameObject> ActiveSplashEffects { get; set; }

    public List<GameObject> ActiveFireEffects { get; set; }

    /// <summary>
    /// Assigns the singleton in Awake so other scripts can read FlightManager.Instance from their
    /// Start methods onward.
    /// </summary>
    private void Awake()
    {
        // Set our static instance.
        Instance = this;

        // Both lists are built here, before any crash can happen, because DelayedFailLevel
        // iterates them without a null check.
        ActiveSplashEffects = new List<GameObject>();
        ActiveFireEffects = new List<GameObject>();
    }

    /// <summary>
    /// Scales the raw Altitude by four and rounds; for example an Altitude of 250.4 gives 1001.6,
    /// which rounds to 1002.
    /// </summary>
    public int GetPublicFixedAltitude()
    {
        return Mathf.RoundToInt(Altitude * 4);
    }

    /// <summary>
    /// Same scaling as the method above; the radar level in Update compares this value against
    /// TargetAltitude.
    /// </summary>
    public int GetPublicAltitude()
    {
        return Mathf.RoundToInt(Altitude * 4);
    }

    /// <summary>
    /// Looks up the settings of the plane at PlaneManager's CurrentPlane index; the roll helpers
    /// read MaxRoll from it on every call.
    /// </summary>
    public PlaneConfig GetActivePlaneConfig()
    {
        return PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].PlaneSettings;
    }

    /// <summary>
    /// The two branches never run together: OnCrashed clears IsControllable as it sets IsCrashed,
    /// so a crash moves the frame from the flight checks to the orbit camera.
    /// </summary>
    private void Update()
    {
        // If we're allowed control over the plane (and not a currently running tutorial message), make sure we check
        // for accelerometer
        if (IsControllable)
        {
            // Uses scaled time, so chatter timing slows along with the game.
            TimeSinceLastChatter += Time.deltaTime;

            if (TimeSinceLastChatter >= RandChatterDelay)
            {
                // When the delay is still zero just after a reset, the first pass only rolls a
                // delay, so chatter never plays on the opening frame.
                if (RandChatterDelay > 0)
                {
                    SoundManager.Instance.PlayChatter();
                }

                // The next chatter comes after a random wait of 10 to 40 seconds, measured from
                // this frame.
                RandChatterDelay = Random.Range(10.0f, 40.0f);
                TimeSinceLastChatter = 0;
            }

            TotalTimeInLevel += Time.deltaTime;

            // Time-limited levels crash with OutOfTime once the limit is reached; OnCrashed clears
            // IsControllable, so this cannot fire on later frames.
            if (LoadedLevelPrefab.IsLevelTimed && TotalTimeInLevel >= LoadedLevelPrefab.TotalLevelTime)
            {
                OnCrashed(CrashTypes.OutOfTime);
            }

            // Check we are allowed to fly outside the playable area (start in the noflyzone, raytraced drops etc)
            if (IsInNoFlyZone)
            {
                // Add to how long we've spent in a noflyzone
                TimeInNoFlyZone += Time.deltaTime;

                // If we have exceeded the time limit for the plane nofly, crash here
                if (TimeInNoFlyZone >= NoFlyZoneTime)
                {
                    // Failing here ends the level directly, with no crash camera or delay, unlike
                    // a crash through OnCrashed.
                    LevelManager.Instance.LevelFailed(LevelManager.FailureReason.OutOfBounds);
                    IsControllable = false;
                }
            }

            // Perform various update checks depending on level
            switch (LevelManager.Instance.ActiveLevelID)
            {
                // The fire level has no check in this switch, so it never completes here;
                // StartLevel sets it up through FireManager instead.
                case 4: // Fire
                    break;

                case 9: // Tutorial
                    // CurFlightStage starts at 0 after ResetPlane and moves forward only inside
                    // these cases.
                    switch (CurFlightStage)
                    {
                        case 0: // First TUTORIAL destination
                            // Coming to a near stop, speed 10 or less, inside the first landing
                            // zone counts as reaching it; being on the ground is not checked at
                            // this stage.
                            if (IsInLandingZone && FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                            {
                                // Hides the whole parent object of the first goal, so its landing
                                // zone trigger is removed along with it.
                                LoadedLevelPrefab.GoalPositions[0].transform.parent.gameObject.SetActive(false);

                                // Move onto the next destination.
                                IsInLandingZone = false;
                                // Clearing IsInLandingZone first keeps the next frame from
                                // treating the same zone as the second destination.
                                CurrentTargetDestination = LoadedLevelPrefab.GoalPositions[1].position;
                                CurFlightStage = 1;
                            }
                            break;

                        case 1: // Second TUTORIAL destination
                            // Touching down in the zone records whether the gear was down, and the
                            // level only completes after the plane slows to 10 or less, so a
                            // bounce before stopping still sets the touchdown flag.
                            if (IsInLandingZone && IsOnGround)
                            {
                                if (IsLandingGearDown)
                                {
                                    HasMadeValidLandingTouchDown = true;
                                }

                                // This is the final destination, complete the level and give the player the rest of the instruction text.
                                if (FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                                {
                                    LevelManager.Instance.LevelComplete();
                                    IsControllable = false;
                                }
                            }
                            break;
                    }
                    break;

                case 12: // Admin Zone
                    switch (CurFlightStage)
                    {
                        case 0: // User is flying off
                            // The plane must be airborne for at least 5 seconds of level time and
                            // at least 5000 units from the first spawn point before the return leg
                            // starts.
                            if (TotalTimeInLevel >= 5 && Vector3.Distance(FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.position, LoadedLevelPrefab.SpawnPoints[0].position) >= 5000)
                            {
                                // Swaps which goal object is shown and hides the spawn point's
                                // parent, so only the return airport stays active.
                                LoadedLevelPrefab.GoalPositions[0].gameObject.SetActive(false);
                                LoadedLevelPrefab.GoalPositions[1].gameObject.SetActive(true);
                                LoadedLevelPrefab.SpawnPoints[0].transform.parent.gameObject.SetActive(false);

                                CurrentTargetDestination = LoadedLevelPrefab.GoalPositions[1].transform.position;

                                CurFlightStage = 1;

                                // Shown once, because moving to stage 1 stops this block from
                                // running again.
                                IngameNotificationsManager.Instance.DisplayMessage("Pilot this weather is way too dangerous to fly in! [c][FF3333]Come back to the airport immediately![-][/c]", IngameNotificationsManager.MessagePosition.Right, 6.0f);
                            }
                            break;

                        case 1: // Heading back
                            // Same touchdown-then-stop rule as the tutorial's last stage.
                            if (IsInLandingZone && IsOnGround)
                            {
                                if (IsLandingGearDown)
                                {
                                    HasMadeValidLandingTouchDown = true;
                                }

                                // This is the final destination, complete the level and give the player the rest of the instruction text.
                                if (FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                                {
                                    LevelManager.Instance.LevelComplete();
                                    IsControllable = false;
                                }
                            }
                            break;
                    }
                    break;

                case 19:
                    // Landing only counts after the level reports every waypoint collected;
                    // touching down before that does nothing.
                    if (LoadedLevelPrefab.HasCollectedAllWaypoints() && IsInLandingZone && IsOnGround)
                    {
                        if (IsLandingGearDown)
                        {
                            HasMadeValidLandingTouchDown = true;
                        }

                        // This is the final destination, complete the level and give the player the rest of the instruction text.
                        if (FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                        {
                            LevelManager.Instance.LevelComplete();
                            IsControllable = false;
                        }
                    }
                    break;

                case 24: // Radar
                    // The altitude challenge runs only while the plane is more than 5000 units
                    // from the destination horizontally and has spent at least 10 seconds off the
                    // ground.
                    if (DistanceFromDest.Instance.PlaneDistanceNoY > 5000.0f && TimeOffGround >= 10.0f)
                    {
                        // The countdown is reduced before the expiry test, so a timer that reaches
                        // zero on this frame is judged on this frame.
                        TimeRemaningToGetAltitude -= Time.deltaTime;

                        if (TimeRemaningToGetAltitude <= 0.0f || TargetAltitude <= 0.0f)
                        {
                            // On expiry, being within 1000 of the target earns a new target, and
                            // anything else shoots the plane down. The same branch sets the first
                            // target while TargetAltitude is still zero.
                            if (Mathf.Abs(GetPublicAltitude() - TargetAltitude) < 1000.0f || TargetAltitude <= 0.0f)
                            {
                                // For example, a public altitude of 0 and a new target of 3000
                                // gives 3000 / 100 = 30 seconds; a gap of 500 gives 5, which is
                                // raised to the 10 second minimum.
                                TargetAltitude = Random.Range(1000.0f, 5000.0f);
                                TimeRemaningToGetAltitude = Mathf.Clamp(Mathf.Abs(GetPublicAltitude() - TargetAltitude) / 100.0f, 10.0f, 50.0f);
                            }
                            else
                            {
                                OnCrashed(CrashTypes.ShotDown);
                            }
                        }

                        // A zero duration is passed on every frame, so the text is refreshed each
                        // frame with the rounded target and seconds left.
                        IngameNotificationsManager.Instance.DisplayMessage("Target altitude: " + Mathf.RoundToInt(TargetAltitude) + ":space:FT - (" + Mathf.RoundToInt(TimeRemaningToGetAltitude) + ")", IngameNotificationsManager.MessagePosition.Top, 0.0f);
                    }
                    else if (TimeOffGround <= 10.0f)
                    {
                        IngameNotificationsManager.Instance.DisplayMessage("[33FF33]Not in radar range![-]", IngameNotificationsManager.MessagePosition.Top, 0.0f);
                    }
                    else if (DistanceFromDest.Instance.PlaneDistanceNoY <= 5000.0f)
                    {
                        IngameNotificationsManager.Instance.DisplayMessage("[33FF33]Reached safe zone![-]", IngameNotificationsManager.MessagePosition.Top, 0.0f);
                    }

                    // The landing check runs whatever the radar state, so the destination can be
                    // completed as soon as the plane is inside the landing zone.
                    if (IsInLandingZone && IsOnGround)
                    {
                        if (IsLandingGearDown)
                        {
                            HasMadeValidLandingTouchDown = true;
                        }

                        // This is the final destination, complete the level and give the player the rest of the instruction text.
                        if (FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                        {
                            LevelManager.Instance.LevelComplete();
                            IsControllable = false;
                        }
                    }
                    break;

                case 29: // BlackOps
                    
                    break;

                case 34: // Smoke
                    // The smoke level keeps the malfunction flag set on every frame, so it stays
                    // on for the whole level after ResetPlane clears it.
                    if (!IsMalfunctionActive)
                    {
                        IsMalfunctionActive = true;
                    }

                    if (IsInLandingZone && IsOnGround)
                    {
                        if (IsLandingGearDown)
                        {
                            HasMadeValidLandingTouchDown = true;
                        }

                        // This is the final destination, complete the level and give the player the rest of the instruction text.
                        if (FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                        {
                            LevelManager.Instance.LevelComplete();
                            IsControllable = false;
                        }
                    }
                    break;

                case 39://EngineCheck
                    // Full 3D distance, including height, from the current plane to whichever
                    // destination is active.
                    float DistanceFromTarg = Vector3.Distance(FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.position, CurrentTargetDestination);

                    // If the desination is Hongkong first
                    if (CurrentTargetDestination == LoadedLevelPrefab.GoalPositions[1].position)
                    {
                        // The malfunction starts only once, when the plane first comes within 6000
                        // units of the second goal; the flag blocks repeats of the alarm and
                        // message.
                        if (DistanceFromTarg <= 6000.0f && !IsMalfunctionActive)
                        {
                            IsMalfunctionActive = true;
                            SoundManager.Instance.PlaySound(SoundManager.SoundList.FireAlarm, 1.0f, 1.0f, true);

                            IngameNotificationsManager.Instance.DisplayMessage("[c][FF0000]Engine Malfunction![-][/c]\n\nEmergency land anywhere!", IngameNotificationsManager.MessagePosition.Right, 6.0f);
                        }

                        // After the malfunction, any ground contact counts as the landing, so
                        // there is no landing zone requirement in this branch.
                        if (IsOnGround && IsMalfunctionActive)
                        {
                            if (IsLandingGearDown)
                            {
                                HasMadeValidLandingTouchDown = true;
                            }

                            // This is the final destination, complete the level and give the player the rest of the instruction text.
                            if (FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                            {
                                LevelManager.Instance.LevelComplete();
                                IsControllable = false;
                            }
                        }
                    }
                    else if (IsInLandingZone && IsOnGround)
                    {
                        if (IsLandingGearDown)
                        {
                            HasMadeValidLandingTouchDown = true;
                        }

                        // This is the final destination, complete the level and give the player the rest of the instruction text.
                        if (FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                        {
                            // Stopping at the first airport does not complete the level. It moves
                            // the GPS target to the second goal and clears the touchdown and zone
                            // flags, so the later landing is judged fresh.
                            if (CurrentTargetDestination == LoadedLevelPrefab.GoalPositions[0].position)
                            {
                                // Both goal objects are hidden here, and the engine-check branch
                                // above is what runs from now on.
                                LoadedLevelPrefab.GoalPositions[0].gameObject.SetActive(false);
                                LoadedLevelPrefab.GoalPositions[1].gameObject.SetActive(false);

                                CurrentTargetDestination = LoadedLevelPrefab.GoalPositions[1].position;
                                HasMadeValidLandingTouchDown = false;
                                IsInLandingZone = false;

                                IngameNotificationsManager.Instance.DisplayMessage("You've been sent to the [c][FF0000]wrong airport[-][/c]!\n\nYour GPS has been updated with the correct destination.", IngameNotificationsManager.MessagePosition.Right, 8.0f);
                            }
                            else
                            {
                                LevelManager.Instance.LevelComplete();
                                IsControllable = false;
                            }
                        }
                    }
                    break;

                default:
                    // Levels without their own case complete after a touchdown in the landing zone
                    // followed by slowing to 10 or less.
                    if (IsInLandingZone && IsOnGround)
                    {
                        if (IsLandingGearDown)
                        {
                            HasMadeValidLandingTouchDown = true;
                        }

                        // This is the final destination, complete the level and give the player the rest of the instruction text.
                        if (FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10)
                        {
                            LevelManager.Instance.LevelComplete();
                            IsControllable = false;
                        }
                    }
                    break;
            }

            // Add to time off ground.
            if (!IsOnGround)
            {
                // Scaled time spent airborne; the radar level uses it as its 10 second grace
                // period.
                TimeOffGround += Time.deltaTime;
            }
        }
        // If either option to check for rotation/movement is met, handle that
        else if (IsCrashed)
        {
            // Rotate around the crashed plane instead of following it, otherwise would likely fly away.
            Angle += Time.unscaledDeltaTime * 0.3f;

            // The orbit radius is five times the plane's ZoomDistance. For example, a ZoomDistance
            // of 10 gives a radius of 50 on the X/Z plane.
            var X = Mathf.Cos(Angle) * (PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].ZoomDistance * 5.0f);
            var Y = Mathf.Sin(Angle) * (PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].ZoomDistance * 5.0f);
            Vector3 NewPos = FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.position;
            NewPos += Vector3.right * X;
            NewPos += Vector3.forward * Y;
            // The height is the radius divided by 2.33, so the radius of 50 above puts the camera
            // about 21.5 units over the plane.
            NewPos += Vector3.up * (PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].ZoomDistance * 5.0f / 2.33f);
            // The lerp uses unscaled time so the camera moves at full speed during the slow-motion
            // crash, easing toward the orbit point instead of jumping to it.
            PlaneFollowCamera.transform.position = Vector3.Lerp(PlaneFollowCamera.transform.position, NewPos, 10 * Time.unscaledDeltaTime);
            PlaneFollowCamera.transform.LookAt(FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform);
        }
    }

    // Start the level played.
    public void StartLevel()
    {
        // Each start, including restarts, adds one play to the analytics and saves that data right
        // away.
        SaveDataManager.Instance.PlayerAnalytics.TotalLevelPlays++;
        SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);

        // The cockpit must be chosen before ResetPlane, because ResetPlane sets switches on the
        // active cockpit handler.
        CockpitManager.Instance.ActiveCockpitID = CockpitManager.Instance.GetCockpitByReference(PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].CockpitRef);

        // Resets base values for the plane incase of restart.
        ResetPlane();

        CockpitManager.Instance.SetCockpitState(CockpitManager.Instance.ActiveCockpitID, true);

        // Set the correct state in our level manager
        LevelManager.Instance.SetLevelState(LevelManager.PlayerLevelStates.Ingame);

        // Update control state
        GameManager.Instance.UpdateControlsIngame();

        // Hide the top bar in-game
        GameManager.Instance.SetTopBarState(false);

        // Set the correct accelerometer calibration angle, dependent on gyro or not.
        AccelerometerManager.Instance.SetCalibrationAngle();

        // Default on ground to true and then fire off an event to handle it being false
        IsOnGround = true;

        // Default landing gear to down
        IsLandingGearDown = true;

        // From here Update runs the level checks, so level-specific setup below takes effect no
        // later than the next frame.
        IsControllable = true;

        IsEngineStarted = false;

        // Default on ground stuff, these are valid for ground take off
        IsDoorLocked = false;
        IsDrivingGearForward = true;

        // Clears the radar target so the altitude challenge picks a new target.
        TargetAltitude = 0.0f;

        switch (LevelManager.Instance.ActiveLevelID)
        {
            case 4: // Fire
                FireManager.Instance.Reset();
                FireManager.Instance.SetNextDestination();
                break;

            case 34: // Smoke
                // The smoke level starts in the air, so ground state, engine, gear, door and
                // throttle are all set here after ResetPlane put them in their ground defaults.
                IsOnGround = false;

                // Engine engage
                SetEngine(true, false);

                // Gear up
                GearStick_LandingGear3D.Instance.TogglePosition();

                // Open door
                CockpitManager.Instance.GetActiveCockpitHandler().SetSwitch(CockpitManager.CockpitActionRefs.Door, true, true);

                // Throttle max
                Lever_3DNGUI.Instance.SetPosition(Vector2.one, true);
                FlightHandlerList[PlaneManager.Instance.CurrentPlane].EnginePercent = 1.0f;
                FlightHandlerList[PlaneManager.Instance.CurrentPlane].EngineTarget = 1.0f;

                // Turns on the cockpit fire state.
                CockpitManager.Instance.SetFireState(true);

                // Default for time left is minutes, always set time.
                if (LoadedLevelPrefab.GoalPositions.Count > 0)
                {
                    CurrentTargetDestination = LoadedLevelPrefab.GoalPositions[0].position;
                }
                break;

            default:
                // A level with no goal positions keeps whatever destination was set before.
                if (LoadedLevelPrefab.GoalPositions.Count > 0)
                {
                    CurrentTargetDestination = LoadedLevelPrefab.GoalPositions[0].position;
                }
                break;
        }

        FlightHandlerList[PlaneManager.Instance.CurrentPlane].StartLevel();

        // Default here so we always have a number to start with.
        if (DistanceFromDest.Instance != null)
        {
            // Runs after the destination is chosen and the plane is at its spawn point, so the
            // value it computes reflects the new target.
            DistanceFromDest.Instance.RecalculateFuel();
        }

        if (CockpitManager.Instance.GetCockpitByID(CockpitManager.Instance.ActiveCockpitID) == PlaneManager.CockpitReferences.Beluga)
        {
            // A jeep is spawned only when the active cockpit is the Beluga cargo cockpit.
            JeepDropManager.Instance.SpawnJeep();
        }
    }

    /// <summary>
    /// Puts every flag, counter, switch, gear, camera and plane back to its starting value.
    /// StartLevel calls it after choosing the cockpit and then overrides some defaults for the
    /// level.
    /// </summary>
    public void ResetPlane()
    {
        PlaneManager.Instance.ResetPlanePositions();

        IsCrashed = false;
        // Control stays off until StartLevel or GivePlayerControl turns it back on.
        IsControllable = false;
        IsInNoFlyZone = false;
        IsOverWater = false;
        IsOnGround = false;
        IsInLandingZone = false;
        HasLeftGround = false;
        HasTouchedJoystick = false;
        HasMadeValidLandingTouchDown = false;
        IsMalfunctionActive = false;
        IsElectricLocked = false;
        IsElectricEnabled = true;
        IsBacklightEnabled = false;
        BonusStarCollected = false;
        CurFlightStage = 0;
        // Zero delay makes the first chatter check after a reset only pick a delay, with no
        // chatter played.
        RandChatterDelay = 0;

        // Starting orbit angle in radians for the crash camera in Update.
        Angle = 110.0f;

        // Reset the cockpit switches to their default positions
        CockpitHandler ActiveCockpit = CockpitManager.Instance.GetActiveCockpitHandler();
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.Backlights, false, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.BattTemp, false, true);
        // The chatter switch follows the player's saved radio chatter setting, and the Generic
        // switch below is set to a random position each reset.
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.ChatterToggle, SaveDataManager.Instance.PlayerSettings.RadioChatterEnabled, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.Coms, false, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.Door, false, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.Electric, true, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.EngineFire, false, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.EngineToggle, false, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.FireWarn, false, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.Generic, Random.Range(0, 2) != 0, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.HighAlt, false, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.LowAlt, false, true);
        ActiveCockpit.SetSwitch(CockpitManager.CockpitActionRefs.Seatbelts, false, true);
        ActiveCockpit.SetButton(CockpitManager.CockpitActionRefs.SwitchCam1, true);

        // Forced so the current electric lock is ignored; this also unlocks the electrics and sets
        // the cockpit visuals at once, with no tween.
        SetElectricState(true, false, true);

        SoundManager.Instance.StopChatter();

        // Gear sticks and the water sprayer may not exist in every cockpit or level, so each is
        // reset only when its instance is present.
        if (GearStick_DrivingGear3D.Instance != null)
        {
            GearStick_DrivingGear3D.Instance.ResetPosition();
        }

        if (GearStick_LandingGear3D.Instance != null)
        {
            GearStick_LandingGear3D.Instance.ResetPosition();
        }

        if (WaterSprayerManager.Instance != null)
        {
            WaterSprayerManager.Instance.SetWaterSpray(false);
            // Refills the sprayer to full and clears its out-of-water log flag for the new
            // attempt.
            WaterSprayerManager.Instance.WaterLevel = 1.0f;
            WaterSprayerManager.Instance.HasLoggedOutOfWater = false;
        }

        FlightSpeed = 0;
        GroundHitForce = 0.0f;
        Altitude = 0.0f;
        PrevAltitude = 0.0f;
        FixedAltitude = 0.0f;
        PrevFixedAltitude = 0.0f;
        TimeOffGround = 0.0f;
        TotalTimeInLevel = 0.0f;
        TimeInNoFlyZone = 0.0f;

        // Both cameras go back to view 0, which SetDrivingGearState also uses for forward driving.
        PlaneFollowCamera.GetComponent<CameraFollow>().SetCameraView(0);
        CockpitCamera.GetComponent<CameraFollow>().SetCameraView(0);

        SetComsState(false);
        SetDoorState(false, false);
        // Passing false for Manual lowers the gear with no sound; when the gear is already down,
        // SetLandingGearState returns without doing anything.
        SetDrivingGearState(true);
        SetLandingGearState(true, false);
        SetSeatbeltState(false, false);

        // The current plane's own reset runs last, after all the shared state here is restored.
        FlightHandlerList[PlaneManager.Instance.CurrentPlane].ResetPlane();
    }

    // Gets the correct starting position for the level, will use StartPosition if available or otherwise spawn randomly on a SpawnPoint in the level
    public Vector3 GetStartingPosition()
    {
        // Delegates to the loaded level prefab, so LoadedLevelPrefab must be set before calling.
        return LoadedLevelPrefab.GetStartingPosition();
    }

    // Gets the correct starting rotatiion for the level, will use StartRotation if available or otherwise spawn with empty Quaternion
    public Quaternion GetStartingRotation()
    {
        return LoadedLevelPrefab.GetStartingRotation();
    }

    // Updated mesh culling in-game
    public void QualitySettingsChanged()
    {
        // Sets the far clip distance of both cameras for the saved quality level; any other value
        // leaves the distances as they are.
        switch (SaveDataManager.Instance.PlayerSettings.QualityLevel)
        {
            case GameManager.QualityLevels.Low:
                PlaneFollowCamera.farClipPlane = 10000.0f;
                CockpitCamera.farClipPlane = 10000.0f;
                break;

            case GameManager.QualityLevels.Mid:
                PlaneFollowCamera.farClipPlane = 17500.0f;
                CockpitCamera.farClipPlane = 17500.0f;
                break;

            case GameManager.QualityLevels.High:
                PlaneFollowCamera.farClipPlane = 20000.0f;
                CockpitCamera.farClipPlane = 20000.0f;
                break;
        }
    }

    // Called from tutorial handlers, allow the player to use the accelerometer to control the plane
    public void GivePlayerControl()
    {
        // Used after tutorial text to resume Update's flight checks.
        IsControllable = true;
    }

    // Called when we crash into something, start the crash chain for the level based on the crashtype
    public void OnCrashed(CrashTypes CrashReason = CrashTypes.Other)
    {
        // Runs only once per level and only during play, so later collisions, repeated timeouts
        // and crashes outside the Ingame state are ignored.
        if (!IsCrashed && IsControllable && LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame)
        {
            // We have officially crashed
            IsCrashed = true;

            // Lose control
            IsControllable = false;

            // Cancel following of the plane
            PlaneFollowCamera.GetComponent<CameraFollow>().enabled = false;
            // Turning kinematic off while CameraFollow is disabled lets Update's orbit code move
            // the camera by itself.
            PlaneFollowCamera.GetComponent<Rigidbody>().isKinematic = false;

            // Called with CameraFollow disabled.
            PlaneFollowCamera.GetComponent<CameraFollow>().ForceShowPlane();

            // Delay the failing logic so we can display the crash for a short while
            StartCoroutine(DelayedFailLevel(CrashReason));

            // Slows the game to a tenth of normal speed; DelayedFailLevel waits in unscaled time
            // and puts the scale back to 1.
            Time.timeScale = 0.1f;

            CockpitManager.Instance.SetCockpitState(CockpitManager.Instance.ActiveCockpitID, false);
        }
    }

    // Used to delay the crashing state for a short while before fully fading and enabling the failed screen
    public IEnumerator DelayedFailLevel(CrashTypes CrashReason)
    {
        float RealtimeDelay = 0.0f;

        // Random.Range with integer bounds excludes the top value, so RandVal is 0, 1 or 2, and
        // each crash sound has an equal chance.
        int RandVal = Random.Range(0, 3);
        switch (CrashReason)
        {
            case CrashTypes.Other:
                SoundManager.Instance.PlaySound(RandVal == 0 ? SoundManager.SoundList.Explosion1 : RandVal == 1 ? SoundManager.SoundList.Crash2 : SoundManager.SoundList.Explosion3);
                break;

            case CrashTypes.OutOfTime:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ClockAlarm);
                break;

            case CrashTypes.Water:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.WaterCrash);
                break;

            case CrashTypes.ShotDown:
                SoundManager.Instance.PlaySound(RandVal == 0 ? SoundManager.SoundList.Explosion1 : RandVal == 1 ? SoundManager.SoundList.Crash2 : SoundManager.SoundList.Explosion3);
                break;
        }

        // Counts unscaled time, so the crash shows for 4 real seconds even at a 0.1 time scale.
        while (RealtimeDelay < 4.0f)
        {
            RealtimeDelay += Time.unscaledDeltaTime;

            yield return null;
        }

        Time.timeScale = 1.0f;
        // Also resets the pause menu's stored time scale, so unpausing later returns to normal
        // speed and not the crash slow-motion.
        GameManager.Instance.TimeScalePrePause = 1.0f;

        PlaneFollowCamera.GetComponent<CameraFollow>().enabled = true;
        // Turns the camera back to kinematic, undoing OnCrashed.
        PlaneFollowCamera.GetComponent<Rigidbody>().isKinematic = true;

        // Effects are destroyed first and the lists cleared after the loops, because clearing a
        // list while iterating it would throw.
        foreach (GameObject CurSplashEffect in ActiveSplashEffects)
        {
            Destroy(CurSplashEffect);
        }

        foreach (GameObject CurFireEffect in ActiveFireEffects)
        {
            Destroy(CurFireEffect);
        }

        ActiveSplashEffects.Clear();
        ActiveFireEffects.Clear();

        switch (CrashReason)
        {
            case CrashTypes.Other:
                LevelManager.Instance.LevelFailed(LevelManager.FailureReason.Crashed);
                break;

            case CrashTypes.OutOfTime:
                LevelManager.Instance.LevelFailed(LevelManager.FailureReason.TimeUp);
                break;

            case CrashTypes.Water:
                LevelManager.Instance.LevelFailed(LevelManager.FailureReason.Crashed);
                break;

            case CrashTypes.ShotDown:
                LevelManager.Instance.LevelFailed(LevelManager.FailureReason.ShotDown);
                break;
        }
        
        // Pauses the game after the failure is reported.
        GameManager.Instance.TogglePause(true);
    }

    public void OnEnterNoFlyZone()
    {
        IsInNoFlyZone = true;
    }

    public void OnExitNoFlyZone()
    {
        IsInNoFlyZone = false;
        // Leaving a no-fly zone resets the allowance, so time spent in separate visits does not
        // add up.
        TimeInNoFlyZone = 0.0f;
    }

    public void OnPlaneGrounded()
    {
        // Sets the flag that Update's landing checks and TimeOffGround read; the sound and warning
        // below depend on the gear position at impact.
        IsOnGround = true;

        SoundManager.Instance.PlaySound(IsLandingGearDown ? SoundManager.SoundList.Touch : SoundManager.SoundList.ScrapeGround);
        
        if (!IsLandingGearDown)
        {
            IngameNotificationsManager.Instance.DisplayMessage("Landing gear not lowered! Lower to manoeuvre on the ground!", IngameNotificationsManager.MessagePosition.Bottom, 5.0f);
        }
    }

    public void OnPlaneLiftOff()
    {
        IsOnGround = false;
    }

    // Stops the engine from spinning forcefully if it had been spun up
    public void ToggleEngine(bool ForceStoppedByScript = false)
    {
        // A forced stop always turns the engine off; otherwise each call flips the current state.
        // The plane's engine sound is then updated to match.
        IsEngineStarted = ForceStoppedByScript ? false : !IsEngineStarted;

        FlightHandlerList[PlaneManager.Instance.CurrentPlane].UpdateEngineSFXState();
    }

    public void SetEngine(bool State, bool Manual)
    {
        // Sets the state directly, unlike ToggleEngine, and refreshes the plane's engine sound.
        IsEngineStarted = State;

        FlightHandlerList[PlaneManager.Instance.CurrentPlane].UpdateEngineSFXState();
    }
    
    public void SetDoorState(bool State, bool Manual)
    {
        IsDoorLocked = State;
    }

    public void SetComsState(bool State)
    {
        IsComsActive = State;
    }

    public void SetSeatbeltState(bool State, bool Manual)
    {
        IsSeatbeltActive = State;
    }

    public void SetDrivingGearState(bool State)
    {
        // View 0 faces forward and view 1 backward, and only the sea plane cockpit camera
        // switches.
        IsDrivingGearForward = State;

        // Only the sea plane has cockpit cams to switch around
        if (CockpitManager.Instance.GetCockpitByID(CockpitManager.Instance.ActiveCockpitID) == PlaneManager.CockpitReferences.SeaPlane)
        {
            // Set the proper camera zoom and camera for the different cockpit directions
            Instance.CockpitCamera.GetComponent<CameraFollow>().SetCameraView(State ? 0 : 1);
        }
    }

    public void SetLandingGearState(bool State, bool Manual = true)
    {
        // Dont do anything if the state hasnt changed
        if (IsLandingGearDown == State)
        {
            // The early return keeps repeat calls from replaying the sound or starting another
            // gear animation.
            return;
        }

        if (Manual)
        {
            SoundManager.Instance.PlaySound(State ? SoundManager.SoundList.GearDown : SoundManager.SoundList.GearUp);
        }

        // Set internal state
        IsLandingGearDown = State;

        // Handle visuals
        GameObject WheelContainer = FlightHandlerList[PlaneManager.Instance.CurrentPlane].WheelContainer;

        // Raise/Lower wheel container
        StartCoroutine(LerpLandingGear(State, WheelContainer));
    }

    /// <summary>
    /// Moves the wheel container's local Y toward 0 when lowering and toward 1 when raising,
    /// keeping X and Z.
    /// </summary>
    IEnumerator LerpLandingGear(bool State, GameObject WheelContainer)
    {
        Vector3 CachedWCPos = WheelContainer.transform.localPosition;

        // Starts from the current height, so a reversal midway continues from there. For example,
        // lowering from y 0.4 gives InverseLerp(1, 0, 0.4) = 0.6, leaving about 0.4 seconds of
        // travel.
        float WheelProgress = Mathf.InverseLerp(State ? 1.0f : 0.0f, State ? 0.0f : 1.0f, WheelContainer.transform.localPosition.y);

        // Stops early if the level leaves the Ingame state, so the wheels can be left part way.
        while (WheelProgress < 1.0f && LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame)
        {
            // Progress grows by scaled frame time, so a full travel takes about one second at
            // normal speed and longer in slow motion; Lerp clamps any overshoot to the end height.
            WheelProgress += Time.deltaTime;

            WheelContainer.transform.localPosition = new Vector3(CachedWCPos.x, Mathf.Lerp(State ? 1.0f : 0.0f, State ? 0.0f : 1.0f, WheelProgress), CachedWCPos.z);

            yield return null;
        }
    }

    /// <summary>
    /// A locked electric system ignores calls unless forced. Any call that gets through replaces
    /// the lock with the Locked argument, so a forced call can both lock and unlock.
    /// </summary>
    public void SetElectricState(bool State, bool Locked = false, bool Force = false)
    {
        if (IsElectricLocked && !Force)
        {
            return;
        }

        IsElectricLocked = Locked;
        IsElectricEnabled = State;

        if (!Force)
        {
            // Dont tween backlight if it's already off and we're turning the electricity off
            if (IsBacklightEnabled == State || !State)
            {
                StartCoroutine(CockpitManager.Instance.GetActiveCockpitHandler().TweenBacklight(State));
            }

            StartCoroutine(CockpitManager.Instance.GetActiveCockpitHandler().TweenElectric(State));
        }
        // Force on if plane is on the ground
        else
        {
            // The forced path sets the visuals at once with the backlight off, whatever
            // IsBacklightEnabled holds.
            CockpitManager.Instance.GetActiveCockpitHandler().ForceBacklight(false);
            CockpitManager.Instance.GetActiveCockpitHandler().ForceElectric(State);
        }
    }

    public void SetBacklightState(bool State)
    {
        // The flag is always stored, so a backlight switched on while the electrics are off will
        // show when the electrics come back on.
        IsBacklightEnabled = State;

        // Backlights always sent off when we turn off electric - only tween on
        if (IsElectricEnabled)
        {
            StartCoroutine(CockpitManager.Instance.GetActiveCockpitHandler().TweenBacklight(State));
        }
    }
    
    /// <summary>
    /// Used to keep the angle between -180 / 180 (Unity sometimes jumps between 0 and 360 for exact same values)
    /// </summary>
    public float GetFixedDegrees(float Angle)
    {
        // Brings the angle into 0 to 360, then moves anything above 180 down by 360. For example,
        // 300 becomes -60, -370 becomes -10, and 720 becomes 360 and then 0.
        while (Angle < 0.0f)
        {
            Angle += 360.0f;
        }
        while (Angle > 360.0f)
        {
            Angle -= 360.0f;
        }
        if (Angle > 180)
        {
            Angle = Angle - 360.0f;
        }
        return Angle;
    }

    public bool IsValidPitch(float XRotation)
    {
        return true;
    }

    public bool IsValidYaw(float YRotation)
    {
        // Checks the folded yaw against 180 degrees.
        return Mathf.Abs(GetFixedDegrees(YRotation)) < 180.0f;
    }

    public bool IsValidRoll(float ZRotation, int Direction)
    {
        // Fix it ourselves now, fixed values such as 300 should now register below MaxRoll properly (which is -20 really)
        return Direction == 1 ? GetFixedDegrees(ZRotation) < GetActivePlaneConfig().MaxRoll : GetFixedDegrees(ZRotation) > -GetActivePlaneConfig().MaxRoll;
    }

    public float GetRollPercent(float ZRotation, int Direction)
    {
        // Gives how far the roll has gone toward the limit in the given direction, clamped to
        // 0..1. With MaxRoll 45, 30 degrees gives 0.67 for Direction 1, and -30 gives 0.67 for the
        // other direction; a roll the opposite way comes out negative and clamps to 0.
        return Mathf.Clamp(Direction == 1 ? GetFixedDegrees(ZRotation) / GetActivePlaneConfig().MaxRoll : GetFixedDegrees(ZRotation) / -GetActivePlaneConfig().MaxRoll, 0.0f, 1.0f);
    }
    
}
