/*
 * Flies a Unity rigidbody plane for one level. Update reads the wheels, derives ground contact and
 * altitude, moves the throttle toward the lever target, and raises or clears cockpit, sound and
 * message alerts. FixedUpdate then applies rotation from player input, lift, damping and forward
 * thrust, using the speed and falling values Update stored on this component. The shared
 * FlightManager instance (FM) carries the flight state both loops read and write, and collision
 * callbacks report crashes, waypoints and collectables to it. ResetPlane freezes and clears
 * everything, and StartLevel must run before the plane can move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlightHandler : MonoBehaviour
{
    #region Variables
    public Rigidbody SelfRigidbody;
    public Transform CenterOfMassTransform;
    public GameObject WheelContainer;
    public Transform PlaneCameraLookAtPos;
    public AudioSource WindSource, EngineSource;
    /// <summary>
    /// Current throttle output, which trails EngineTarget. It scales the forward force every fixed
    /// step and is negative while reversing.
    /// </summary>
    public float EnginePercent
    {
        get;
        set;
    }
    public float AntiGravityValue
    {
        get;
        set;
    }
    /// <summary>
    /// Throttle goal built from the lever each frame plus a pitch-based bonus or penalty, clamped
    /// to [-1.5, 1.5] while airborne above 50.
    /// </summary>
    public float EngineTarget
    {
        get;
        set;
    }
    /// <summary>
    /// Forward speed along the plane's own nose, capped at the config MaxSpeed and negative when
    /// moving backwards.
    /// </summary>
    public float PlaneSpeed
    {
        get;
        private set;
    }
    /// <summary>
    /// World-height drop since the previous frame, never negative. Wind volume, lift correction and
    /// alerts read it.
    /// </summary>
    public float FallingSpeed
    {
        get;
        private set;
    }

    /// <summary>
    /// Seconds before the next low-altitude, high-altitude or terrain alert may fire. These three
    /// alerts share it, but the losing-altitude alert does not check it.
    /// </summary>
    public float AlertCooldown
    {
        get;
        private set;
    }
    /// <summary>
    /// Seconds spent low over water or with the gear up. Reaching 3 raises the low-altitude alert.
    /// </summary>
    public float LowAltitudeTime
    {
        get;
        private set;
    }
    public float TerrainWarnTime
    {
        get;
        private set;
    }
    public float LosingAltitudeWarnTime
    {
        get;
        private set;
    }

    public bool IsTerrainHitAlertActive
    {
        get;
        private set;
    }
    public bool IsLowAltitudeAlertActive
    {
        get;
        private set;
    }
    public bool IsHighAltitudeAlertActive
    {
        get;
        private set;
    }
    public bool IsLosingAltitudeAlertActive
    {
        get;
        private set;
    }
    public bool IsStalled
    {
        get;
        private set;
    }

    /// <summary>
    /// Reused by every wheel raycast in CalculateAltitude, so its contents only describe the last
    /// ray that hit.
    /// </summary>
    private RaycastHit GroundHit;

    private FlightManager FM;

    /// <summary>
    /// Wheels and WheelCollisions are parallel lists: entry i of WheelCollisions holds the collider
    /// wheel i touched on the previous frame, or null.
    /// </summary>
    public List<WheelCollider> Wheels = new List<WheelCollider>();
    private List<Collider> WheelCollisions = new List<Collider>();

    public List<CameraAngles> CameraData = new List<CameraAngles>();

    /// <summary>
    /// Smoothed roll angular velocity that carries over between fixed steps, so roll input eases in
    /// and out.
    /// </summary>
    private Vector3 PlaneRollValue = Vector3.zero;
    /// <summary>
    /// Vector3.zero marks "no previous position", so the first step after a reset skips the sweep
    /// test.
    /// </summary>
    private Vector3 PrevPlanePosition = Vector3.zero;
    #endregion

    /// <summary>
    /// FM is only assigned here, so StartLevel and the update loops depend on Start having run.
    /// </summary>
    private void Start()
    {
        FM = FlightManager.Instance;
    }
    /// <summary>
    /// OnEnable runs before Start the first time, so ResetPlane touches only SoundManager and
    /// CockpitManager and not FM.
    /// </summary>
    private void OnEnable()
    {
        ResetPlane();
    }
    public void ResetPlane()
    {
        // Freezing both position and rotation holds the plane in place until StartLevel clears the
        // constraints.
        SelfRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePosition;
        SelfRigidbody.velocity = Vector3.zero;
        SelfRigidbody.angularVelocity = Vector3.zero;
        // Resets the sweep sentinel so the first step after reset does not linecast from the old
        // position.
        PrevPlanePosition = Vector3.zero;

        LosingAltitudeWarnTime = TerrainWarnTime = AntiGravityValue = EnginePercent = EngineTarget = PlaneSpeed =
        FallingSpeed = LowAltitudeTime = AlertCooldown = 0;
        IsLowAltitudeAlertActive = IsHighAltitudeAlertActive = IsTerrainHitAlertActive = IsLosingAltitudeAlertActive =
        IsStalled = false;

        WindSource.Stop();
        EngineSource.Stop();
        WheelCollisions.Clear();

        SoundManager.Instance.StopSound(SoundManager.SoundList.Alarm1);
        SoundManager.Instance.StopSound(SoundManager.SoundList.TooFast);
        SoundManager.Instance.StopSound(SoundManager.SoundList.Alarm2);
        SoundManager.Instance.StopSound(SoundManager.SoundList.PullUpWarn);
        SoundManager.Instance.StopSound(SoundManager.SoundList.TerrainWarn);
        SoundManager.Instance.StopSound(SoundManager.SoundList.FireAlarm);

        // The cockpit may not exist in this scene, so it is null-checked. The lights are set
        // without the arguments used when an alert raises them.
        if (CockpitManager.Instance != null)
        {
            CockpitManager.Instance.SetLightState(CockpitManager.CockpitActionRefs.HighAlt);
            CockpitManager.Instance.SetLightState(CockpitManager.CockpitActionRefs.LowAlt);
            CockpitManager.Instance.SetLightState(CockpitManager.CockpitActionRefs.FireWarn);
            CockpitManager.Instance.SetFireState(false, false);
        }
        IsHighAltitudeAlertActive = IsLowAltitudeAlertActive = false;
    }
    /// <summary>
    /// Places the plane at the level start from FM, then releases the constraints set by
    /// ResetPlane. Both audio sources start at volume 0, and the engine tween raises the engine
    /// volume later.
    /// </summary>
    public void StartLevel()
    {
        SetPlanePosition(FM.GetStartingPosition(), FM.GetStartingRotation());
        SelfRigidbody.constraints = RigidbodyConstraints.None;
        
        WindSource.Play();
        EngineSource.Play();
        WindSource.volume = 0;
        EngineSource.volume = 0;
    }

    /// <summary>
    /// Does nothing outside the in-game state, so alerts and engine values stop updating while
    /// paused or in menus.
    /// </summary>
    void Update()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
            return;

        // Reapplied every frame, so moving the marker transform shifts the mass centre at runtime.
        SelfRigidbody.centerOfMass = CenterOfMassTransform.localPosition;
        
        if (FM.IsControllable)
        {
            //first we update the flight checks
            bool IsGroundedPrev = FM.IsOnGround;
            // The previous grounded value is kept first so that FM gets exactly one
            // OnPlaneGrounded or OnPlaneLiftOff call on each transition.
            FM.IsOnGround = CheckPlaneGrounded();
            MonitorWheelForce();
            if(FM.IsOnGround && !IsGroundedPrev)
                FM.OnPlaneGrounded();
            else if (!FM.IsOnGround && IsGroundedPrev)
                FM.OnPlaneLiftOff();

            //then we calculate the engine values
            UpdateEngineTarget();
            // The target is updated before the percent, because the percent moves toward the
            // target computed this frame.
            UpdateEnginePercent();

            //then we calculate flight information
            CalculateSpeed();
            // Speed is computed before altitude, and both are computed before the alerts, which
            // read PlaneSpeed, FallingSpeed and the fresh altitude values.
            CalculateAltitude();

            //then we do the warnings
            AltitudeAlertCheck();
            // Speed ratio plus a falling bonus capped at 0.2. With speed 60 of max 120 and a drop
            // of 10 per frame: 0.5 + 0.05 = 0.55.
            WindSource.volume = Mathf.Clamp((PlaneSpeed / FM.GetActivePlaneConfig().MaxSpeed) + Mathf.Clamp(FallingSpeed / 200, 0, 0.2f), 0, 1);
            // A new random pitch every frame makes the wind sound flutter.
            WindSource.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
        }
    }
    /// <summary>
    /// The coroutine can only start while the component is active. It fades toward on or off
    /// depending on FM.IsEngineStarted at call time.
    /// </summary>
    public void UpdateEngineSFXState()
    {
        if (isActiveAndEnabled)
            StartCoroutine(TweenEngineSFX(FM.IsEngineStarted));
    }
    /// <summary>
    /// Stops once the volume reaches its goal, the engine state no longer matches State, or the
    /// level leaves the in-game state. A later call with the opposite state therefore ends an older
    /// fade.
    /// </summary>
    IEnumerator TweenEngineSFX(bool State)
    {
        while (EngineSource.volume != (State ? 1.0f : 0) && (FM.IsEngineStarted == State && LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame))
        {
            // Steps the volume by deltaTime per frame and clamps it to 0 or 1, so a full fade
            // takes about one second. Pitch copies the volume, so the engine spools up or down
            // with it.
            EngineSource.volume = State ? EngineSource.volume + Time.deltaTime >= 1 ? 1 : EngineSource.volume+Time.deltaTime : EngineSource.volume - Time.deltaTime <= 0 ? 0 : EngineSource.volume - Time.deltaTime;
            EngineSource.pitch = EngineSource.volume;
            yield return null;
        }
    }

    /// <summary>
    /// Runs after Update each frame, so rotations use the axis, speed and altitude values Update
    /// just refreshed.
    /// </summary>
    void FixedUpdate()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame)
            return;

        //and finally we do the rotations(make sure this is run after the main update for the pitch and roll checks
        if (FM.IsControllable)
        {
            DoRotations();
            RaycastCollisionTest();
        }
        // Lift and damping run even when the plane is not controllable. After a crash this lets
        // the decay values settle the body.
        CalculateUpLift();
        // Damping runs before thrust is added. The thrust that follows is ForwardForce times
        // EnginePercent, so a negative percent pushes the plane backwards.
        DampenPlane();
        //finally we apply the forward force for movement
        SelfRigidbody.AddForce(transform.forward * FM.GetActivePlaneConfig().ForwardForce * EnginePercent * Time.deltaTime, ForceMode.Acceleration);
    }
    /// <summary>
    /// Sweeps from last step's position to the current one, which catches ground the body passed
    /// through within a single step.
    /// </summary>
    private void RaycastCollisionTest()
    {
        RaycastHit RayHit = new RaycastHit();
        // The ray is skipped when the plane has not moved or when no previous position is
        // recorded. A plane sitting exactly at the world origin also counts as having no previous
        // position.
        if (PrevPlanePosition != transform.position && PrevPlanePosition != Vector3.zero && Physics.Linecast(PrevPlanePosition, transform.position, out RayHit, FM.GroundLayerMask, QueryTriggerInteraction.Collide))
        {
            // sqrMagnitude above 100 means faster than 10 units per second. Such a velocity is cut
            // to 10 along the same direction before the crash is reported.
            if (SelfRigidbody.velocity.sqrMagnitude > 100)
                SelfRigidbody.velocity = SelfRigidbody.velocity.normalized * 10;
            FM.OnCrashed(FlightManager.CrashTypes.Other);
        }
        // Stored every step, so the next sweep covers exactly one step of motion.
        PrevPlanePosition = transform.position;
    }

    /// <summary>
    /// Raises and clears four alerts: low altitude, high altitude, terrain ahead, and fast descent.
    /// The first three are exclusive through the else chain and the shared cooldown, and they
    /// override one another's bottom message in slot 3.
    /// </summary>
    private void AltitudeAlertCheck()
    {
        // Counts down to 0 and stops there. Each alert that fires refills it from
        // PlaneSettings.AlertCooldownTime.
        AlertCooldown = AlertCooldown > 0 ? AlertCooldown - Time.deltaTime : 0;
        // Low means at or below 100 while over water or with the gear up. Flying low over land
        // with the gear down is treated as an approach and gives no alert.
        if (FM.GetPublicAltitude() <= 100 && (FM.IsOverWater || !FM.IsLandingGearDown))
        {
            LowAltitudeTime += Time.deltaTime;
            // LowAltitudeTime is reset only where an active low alert is cleared, so separate low
            // dips add up until the alert fires.
            if (LowAltitudeTime >= 3 && !IsLowAltitudeAlertActive && AlertCooldown <= 0)
            {
                AlertCooldown = FM.PlaneSettings.AlertCooldownTime;
                TerrainWarnTime = 0;
                CockpitManager.Instance.SetLightState(CockpitManager.CockpitActionRefs.LowAlt, true, true, 0.2f);
                IngameNotificationsManager.Instance.DisplayMessage("[FF0000]Low Altitude! (Pull up or lower landing gear now)[-]", IngameNotificationsManager.MessagePosition.Bottom, 0, 3);
                IsTerrainHitAlertActive = false;
                SoundManager.Instance.StopSound(SoundManager.SoundList.TerrainWarn);
                SoundManager.Instance.PlaySound(SoundManager.SoundList.PullUpWarn, 1, 1, true);
                IsLowAltitudeAlertActive = true;
            }
        }
        else
        {
            // Leaving the low zone clears the low alert at once. No cooldown applies to clearing.
            if (IsLowAltitudeAlertActive)
            {
                LowAltitudeTime = 0;
                CockpitManager.Instance.SetLightState(CockpitManager.CockpitActionRefs.LowAlt);
                IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Bottom, 3);
                SoundManager.Instance.StopSound(SoundManager.SoundList.PullUpWarn);
                IsLowAltitudeAlertActive = false;
            }
            // The high-altitude alert shows a light and a message but starts no looping sound. It
            // also silences any terrain warning.
            if (FM.GetPublicAltitude() >= 5000)
            {
                if (!IsHighAltitudeAlertActive && AlertCooldown <= 0)
                {
                    AlertCooldown = FM.PlaneSettings.AlertCooldownTime;
                    CockpitManager.Instance.SetLightState(CockpitManager.CockpitActionRefs.HighAlt, true, true, 0.2f);
                    IngameNotificationsManager.Instance.DisplayMessage("[FF0000]Cabin pressure too high! Lower altitude now![-]", IngameNotificationsManager.MessagePosition.Bottom, 0, 3);
                    IsTerrainHitAlertActive = false;
                    SoundManager.Instance.StopSound(SoundManager.SoundList.TerrainWarn);
                    IsHighAltitudeAlertActive = true;
                }
            }
            else
            {
                if (IsHighAltitudeAlertActive)
                {
                    CockpitManager.Instance.SetLightState(CockpitManager.CockpitActionRefs.HighAlt);
                    IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Bottom, 3);
                    IsHighAltitudeAlertActive = false;
                }
                // The terrain check needs at least 30% of max speed and no active low alert.
                // Otherwise the timer and any active terrain alert are cleared below.
                if (FM.IsControllable && !IsLowAltitudeAlertActive && (PlaneSpeed / FM.GetActivePlaneConfig().MaxSpeed) >= 0.3f)
                {
                    // The ray starts 20 units ahead and 8 units up. Its direction takes the nose's
                    // x and z with a y of Vector3.forward.y, which is 0, so it points level and
                    // ignores pitch. It reaches 1500 units.
                    if (Physics.Raycast(transform.position + (transform.forward * 20) + (transform.up * 8), new Vector3(transform.forward.x, Vector3.forward.y, transform.forward.z), 1500, FM.GroundLayerMask) && !FlightManager.Instance.IsOnGround)
                    {
                        TerrainWarnTime += Time.deltaTime;
                        // Ground must stay ahead for a full second of accumulated frames before
                        // the alert fires.
                        if (!IsTerrainHitAlertActive && TerrainWarnTime >= 1 && AlertCooldown <= 0)
                        {
                            AlertCooldown = FM.PlaneSettings.AlertCooldownTime;
                            IsTerrainHitAlertActive = true;
                            IngameNotificationsManager.Instance.DisplayMessage("[FF0000]Terrain collision warning! (Pull up to avoid collision)[-]", IngameNotificationsManager.MessagePosition.Bottom, 0, 3);
                            SoundManager.Instance.PlaySound(SoundManager.SoundList.TerrainWarn, 1, 1, true);
                        }
                    }
                    else
                    {
                        TerrainWarnTime = 0;
                        if (IsTerrainHitAlertActive)
                        {
                            SoundManager.Instance.StopSound(SoundManager.SoundList.TerrainWarn);
                            IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Bottom, 3);
                            IsTerrainHitAlertActive = false;
                        }
                    }
                }
                else
                {
                    TerrainWarnTime = 0;
                    if (IsTerrainHitAlertActive)
                    {
                        SoundManager.Instance.StopSound(SoundManager.SoundList.TerrainWarn);
                        IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Bottom, 3);
                        IsTerrainHitAlertActive = false;
                    }
                }
            }
        }
        // A drop of at least 1 unit in one frame counts as falling fast. Below 2000 the timer
        // builds, and after 1 second the alert fires once and stays up until the drop rate eases.
        if((FM.PrevFixedAltitude-FM.FixedAltitude) >= 1)
        {
            if (FM.GetPublicAltitude() <= 2000)
            {
                LosingAltitudeWarnTime += Time.deltaTime;
                // This alert ignores AlertCooldown and uses its own message slot 15, so it can
                // show together with the other alerts.
                if (LosingAltitudeWarnTime >= 1 && !IsLosingAltitudeAlertActive)
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Alarm1,1,1,false);
                    IngameNotificationsManager.Instance.DisplayMessage("[FF0000]Warning! You are dropping altitude quickly![-]", IngameNotificationsManager.MessagePosition.Bottom, 0,15);
                    IsLosingAltitudeAlertActive = true;
                }
            }
        }
        else if (IsLosingAltitudeAlertActive)
        {
            SoundManager.Instance.StopSound(SoundManager.SoundList.Alarm1);
            IngameNotificationsManager.Instance.RemoveMessage(IngameNotificationsManager.MessagePosition.Bottom, 15);
            IsLosingAltitudeAlertActive = false;
        }
        else if (FM.FixedAltitude > FM.PrevFixedAltitude)
            LosingAltitudeWarnTime = 0;
    }
    /// <summary>
    /// Reads every wheel's ground contact, stores the strongest contact force in FM.GroundHitForce,
    /// and builds per-wheel enter, stay and exit events from colliders that change between frames.
    /// </summary>
    private void MonitorWheelForce()
    {
        FM.GroundHitForce = 0;
        for (int i = 0; i < Wheels.Count; i++)
        {
            WheelHit OutHit = new WheelHit();
            Wheels[i].GetGroundHit(out OutHit);
            // Only hits that have a collider count toward the strongest force.
            if (OutHit.force > FM.GroundHitForce && OutHit.collider)
                FM.GroundHitForce = OutHit.force;

            // The first pass for each wheel index grows the list, so WheelCollisions ends up with
            // one entry per wheel.
            if (WheelCollisions.Count <= i)
            {
                WheelCollisions.Add(OutHit.collider);
                if (WheelCollisions[i] != null)
                    WheelCollisionEnter(WheelCollisions[i].gameObject);
            }
            else
            {
                if(WheelCollisions[i] == null)
                {
                    WheelCollisions[i] = OutHit.collider;
                    if (WheelCollisions[i] != null)
                        WheelCollisionEnter(WheelCollisions[i].gameObject);
                }
                else if (WheelCollisions[i] != OutHit.collider)
                {
                    // Changing directly from collider A to collider B sends exit for A, then enter
                    // for B. The same collider on both frames sends stay, and contact ending sends
                    // only exit.
                    if (WheelCollisions[i] != null)
                    {
                        WheelCollisionExit(WheelCollisions[i].gameObject);
                        WheelCollisions[i] = null;
                    }
                    if (OutHit.collider != null)
                        WheelCollisionEnter(OutHit.collider.gameObject);
                }
                else if (WheelCollisions[i] != null)
                    WheelCollisionStay(WheelCollisions[i].gameObject);

                // Always stores this frame's collider, null included, so the next frame compares
                // against it.
                WheelCollisions[i] = OutHit.collider;
            }
        }
        // The crash limit is GroundHitForceForGroundCrash times gravity, halved with the gear up.
        // With a setting of 10 and gravity 9.81: 98.1 with the gear down, 49.05 with it up.
        if (FM.GroundHitForce >= FM.PlaneSettings.GroundHitForceForGroundCrash * Mathf.Abs(Physics.gravity.y) * (FM.IsLandingGearDown ? 1 : 0.5f))
        {
            GoogleAnalytics.Instance.LogEvent("Landed too hard", "ControlMode: " + GameManager.Instance.ActiveControlMode.ToString() + 
            " Level: " + LevelManager.Instance.ActiveLevelID, "Landing gear down? " + (FM.IsLandingGearDown ? "YES" : "NO"));
            FM.OnCrashed(FlightManager.CrashTypes.Other);
        }
    }
    /// <summary>
    /// The plane counts as grounded if any single wheel touches ground. A plane with no wheels is
    /// never grounded, and each call logs about it.
    /// </summary>
    private bool CheckPlaneGrounded()
    {
        if (Wheels.Count > 0)
        {
            foreach (WheelCollider C in Wheels)
                if (C.isGrounded)
                    return true;
        }
        else
            Debug.Log("This plane has not been assigned any wheels!", this.gameObject);
        return false;
    }

    /// <summary>
    /// Builds a target angular velocity from player input, auto-levelling, malfunction noise and
    /// weather turbulence, then blends the rigidbody toward it. Must run after Update, which sets
    /// speed and ground state.
    /// </summary>
    private void DoRotations()
    {
        //here we do the main rotations that use inputs
        Vector3 AngularRotate = Vector3.zero;
        // Rate scale from throttle: EnginePercent^4 clamped to [0.2, 0.45], then times
        // deltaTime/0.033. At a 0.02 step, 0.9 throttle gives 0.45 × 0.606 ≈ 0.27, and any
        // throttle under about 0.67 gives the floor of 0.2 × 0.606 ≈ 0.12.
        float IndividualSpeedModifier = Mathf.Clamp(Mathf.Pow(EnginePercent, 4), 0.2f, 0.45f) * (Time.deltaTime / 0.033f);
            bool PlaneIsRollingLeft = false;
        bool PlaneIsRollingRight = false;
        bool PlaneIsPitchingUp = false;
        bool PlaneIsPitchingDown = false;
            Vector3 RollValue = Vector3.zero;
        Vector2 Axis = Vector2.zero;

        // When this check holds, fixed yaw and roll speeds replace the config values and both
        // limits become 360, which turns off the pitch limit factor below.
        bool IsTutorialLevel = LevelManager.Instance.ActiveLevelID == 19;

        float YawSpeedFinal = 0;
        float RollSpeedFinal = 0;
        float PitchSpeedFinal = 0;
        // Button mode reads axes already clamped to [-1, 1]. Tilt mode doubles the roll angle and
        // quadruples the pitch angle before clamping, so small tilts reach full input.
        switch (GameManager.Instance.ActiveControlMode)
        {
            case GameManager.ControlModes.Buttons:
            default:
                Axis.x = Mathf.Clamp(InputManager.Instance.GetAxis("Horizontal"), -1, 1);
                Axis.y = Mathf.Clamp(InputManager.Instance.GetAxis("Vertical"), -1, 1);
                YawSpeedFinal = (IsTutorialLevel ? 0.8f : FM.GetActivePlaneConfig().ButtonYawSpeed) * IndividualSpeedModifier;
                RollSpeedFinal = (IsTutorialLevel ? 0.003f : FM.GetActivePlaneConfig().ButtonRollSpeed) * IndividualSpeedModifier;
                PitchSpeedFinal = FM.GetActivePlaneConfig().ButtonPitchSpeed * IndividualSpeedModifier;
                break;
            case GameManager.ControlModes.Accelerometer:
                Vector3 Angle = AccelerometerManager.Instance.GetAngle();
                Axis.x = Mathf.Clamp(Angle.x * 2, -1, 1);
                Axis.y = Mathf.Clamp(Angle.y * 4, -1, 1);
                YawSpeedFinal = (IsTutorialLevel ? 0.8f : FM.GetActivePlaneConfig().AccelerometerYawSpeed) * IndividualSpeedModifier;
                RollSpeedFinal = (IsTutorialLevel ? 0.003f : FM.GetActivePlaneConfig().AccelerometerRollSpeed) * IndividualSpeedModifier;
                PitchSpeedFinal = FM.GetActivePlaneConfig().AccelerometerPitchSpeed * IndividualSpeedModifier;
                break;
        }
        // Input is ignored for the first 2 seconds of the level.
        if (FM.TotalTimeInLevel < 2)
            Axis = Vector2.zero;

        float PlanePitch = GetPitchDegrees();
        float MaxPitch = IsTutorialLevel ? 360 : FM.GetActivePlaneConfig().MaxPitchAngle;
        float PlaneRoll = GetRollDegrees();
        float MaxRoll = IsTutorialLevel ? 360 : FM.GetActivePlaneConfig().MaxRoll;
        float Percent = PlaneSpeed / FM.GetActivePlaneConfig().MaxSpeed;

        float RandomFactor = 0;
        // A malfunction in the air adds a random 0.2–0.8 each step. It is added to the yaw input
        // and a third of it to pitch, and it is subtracted from roll in the turbulence term.
        if(FlightManager.Instance.IsMalfunctionActive && !FlightManager.Instance.IsOnGround) //Malfunction-Hint
            RandomFactor += UnityEngine.Random.Range(0.2f, 0.8f);

        // A dead zone of 0.05 on each axis separates real input from drift, and these flags decide
        // whether auto-levelling runs.
        PlaneIsRollingRight = Axis.x > 0.05f;
        PlaneIsRollingLeft = Axis.x < -0.05f;
        PlaneIsPitchingUp = Axis.y > 0.05f;
        PlaneIsPitchingDown = Axis.y < -0.05f;

        if (FM.IsOnGround)
        {
            // On the ground the plane steers by yaw about world up only, with the gear down or on
            // water. The rate is Axis.x × clamp(2×|EnginePercent|, 0, 0.1), so throttle of 0.05 or
            // more gives full steering, and reversing flips the direction.
            if (FM.IsLandingGearDown || FM.IsOverWater) //Malfunction-Hint
                AngularRotate += Quaternion.identity * ((EnginePercent < 0 ? -1 : 1) * Vector3.up * Axis.x * Mathf.Clamp(Mathf.Abs(EnginePercent) * 2, 0, 0.1f));
        }
        else
        {
            // The second argument is 2 for right roll and 1 otherwise.
            float PlaneRollPercentValue = FM.GetRollPercent(transform.localRotation.eulerAngles.z, PlaneIsRollingRight ? 2 : 1);

            if (PlaneIsRollingRight || PlaneIsRollingLeft)
            {
                // Both branches reduce to input minus current roll percent. Example: Axis.x 0.6
                // with percent 0.2 gives 0.4 × RollSpeedFinal × MaxRoll about the nose, negated
                // for right roll.
                if (PlaneIsRollingRight)
                    RollValue = Quaternion.identity * transform.forward * (-MaxRoll * (((PlaneRollPercentValue >= Axis.x ? -(PlaneRollPercentValue - Axis.x) : Axis.x - PlaneRollPercentValue) * RollSpeedFinal)));
                else if (PlaneIsRollingLeft)
                    RollValue = Quaternion.identity * transform.forward * (MaxRoll * (((PlaneRollPercentValue >= Mathf.Abs(Axis.x) ? -(PlaneRollPercentValue - Mathf.Abs(Axis.x)) : Mathf.Abs(Axis.x) - PlaneRollPercentValue) * RollSpeedFinal)));

                // Pre-blends the stored roll toward the new input roll here. It is blended again,
                // more strongly, after the turbulence step.
                PlaneRollValue = Vector3.Lerp(PlaneRollValue, RollValue, Time.deltaTime);
            }
            // The tutorial case yaws about the plane's own up axis, while normal flight yaws about
            // world up, so banking does not tilt the turn.
            AngularRotate += Quaternion.identity * (((IsTutorialLevel ? transform.up : Vector3.up) * YawSpeedFinal) * (Axis.x + RandomFactor)); //Malfunction-Hint

        }

        if (FM.IsDrivingGearForward)
        {
            // During the ground roll, pitch input is scaled by InverseLerp(0, UpliftFactor,
            // Percent), so the nose cannot rise until speed nears lift speed. In reverse gear no
            // pitch is applied at all.
            if (FM.IsOnGround)
                AngularRotate += Quaternion.identity * ((transform.right * PitchSpeedFinal * Axis.y) * Mathf.InverseLerp(0, FM.GetActivePlaneConfig().UpliftFactor, Percent));
            else
            {
                // Above MinLimitAltitude, pitch authority for the other pitch direction shrinks as
                // MinLimitAltitude / altitude, floored at 0.2. With a limit of 1000, altitude 2000
                // gives 0.5 and altitude 8000 gives 0.2.
                float ModifierValue = FM.GetPublicAltitude() >= FM.PlaneSettings.MinLimitAltitude ? Mathf.Clamp(FM.PlaneSettings.MinLimitAltitude / FM.GetPublicAltitude(), 0.2f, 1) : 1;
                // Valid means pulling up while upright, or pushing down while inverted. Valid
                // input gets full rate.
                bool valid = (PlaneRoll > -90 && PlaneRoll <= 90 && PlaneIsPitchingUp || ((PlaneRoll <= -90 || PlaneRoll > 90) && PlaneIsPitchingDown)); //Malfunction-Hint
                // Other input is also scaled by speed ratio, the altitude modifier and 1 −
                // |pitch|/MaxPitch. For example, pitch 15 with a limit of 30 halves the rate. With
                // MaxPitch 360 that last factor is skipped.
                AngularRotate += Quaternion.identity * ((transform.right * PitchSpeedFinal * (Axis.y + RandomFactor / 3)) *
                    (valid ? 1 : Percent * ModifierValue) * (valid || MaxPitch == 360 ? 1 : 1 - (Mathf.Abs(PlanePitch) / MaxPitch)));
            }
        }

        // With no roll input and a roll outside ±1 degree, a small opposite roll of ±0.1 eases the
        // wings back to level. In the air it is scaled by half the speed ratio.
        if (!PlaneIsRollingLeft && !PlaneIsRollingRight)
        {
            if (PlaneRoll < -1 || PlaneRoll > 1)
            {
                float Helper = PlaneRoll / MaxRoll > 0 ? -0.1f : 0.1f;
                RollValue = transform.forward * (0.5f * (!FM.IsOnGround ? Percent : 1)) * Helper * (FM.PlaneSettings.RollAutoResetSpeed * FM.GetActivePlaneConfig().RollResetSpeedMultiplier * Time.deltaTime);
            }
        }
        // With no pitch input, pitch beyond ±2 degrees is eased back with ±0.1. While airborne at
        // or below half speed it instead uses (0.5 − Percent) × 0.25, for example 0.075 at 0.2.
        // Both are scaled by PitchAutoResetSpeed times YawResetSpeedMultiplier.
        if (!PlaneIsPitchingDown && !PlaneIsPitchingUp)
        {
            if (PlanePitch < -2 || PlanePitch > 2 || (Percent <= 0.5f && !FM.IsOnGround))
            {
                float value = Percent <= 0.5f && !FM.IsOnGround ? (0.5f - Percent) * 0.25f : PlanePitch / MaxPitch > 0 ? -0.1f : 0.1f;
                AngularRotate += Quaternion.identity * ((transform.right * value) * (FM.PlaneSettings.PitchAutoResetSpeed * FM.GetActivePlaneConfig().YawResetSpeedMultiplier * Time.deltaTime));
            }
        }
        // The turbulence range is weather state × 0.2 × speed ratio. Weather state 2 at half speed
        // gives random roll within ±0.2.
        float TurbulenceFactor = ((int)SkyboxManager.Instance.CurrentWeatherState * 0.2f) * Percent;
        RollValue = Vector3.Lerp(RollValue, RollValue + (transform.forward * (UnityEngine.Random.Range(-TurbulenceFactor, TurbulenceFactor)-RandomFactor)), 5 * Time.deltaTime); //Malfunction-Hint
        PlaneRollValue = Vector3.Lerp(PlaneRollValue, RollValue, 5 * Time.deltaTime);
        AngularRotate += PlaneRollValue;
        // At a 0.02 step the factor is 0.6, so the body moves most of the way to the target each
        // step without snapping.
        SelfRigidbody.angularVelocity = Vector3.Lerp(SelfRigidbody.angularVelocity, AngularRotate, 30 * Time.deltaTime);
    }

    /// <summary>
    /// Picks the rate for the target's band (reverse, ≥0.8, ≥0.5, ≥0.1, &lt;0.1), then the grounded
    /// or airborne variant and the speed-up or slow-down variant. Slowing down in the air uses the
    /// throttle-dependent rate.
    /// </summary>
    private void UpdateEnginePercent()
    {
        // In reverse both values are negative, so target ≤ percent means more reverse thrust and
        // uses the speed-up rate.
        if (!FM.IsDrivingGearForward)
        {
            if (EngineTarget <= EnginePercent)
                EnginePercent = CalculateEnginePercent(FM.GetActivePlaneConfig().AccelSpeedUpReverseGrounded);
            else
                EnginePercent = CalculateEnginePercent(FM.GetActivePlaneConfig().AccelSlowDownReverseGrounded, !FM.IsOnGround);
        }
        else if (EngineTarget >= 0.8f)
        {
            if (EngineTarget >= EnginePercent)
                EnginePercent = CalculateEnginePercent(FM.IsOnGround ? FM.GetActivePlaneConfig().AccelSpeedUpMaxGrounded : FM.GetActivePlaneConfig().AccelSpeedUpMax);
            else
                EnginePercent = CalculateEnginePercent(FM.IsOnGround ? FM.GetActivePlaneConfig().AccelSlowDownMaxGrounded : FM.GetActivePlaneConfig().AccelSlowDownMax, !FM.IsOnGround);
        }
        else if(EngineTarget >= 0.5f)
        {
            if (EngineTarget >= EnginePercent)
                EnginePercent = CalculateEnginePercent(FM.IsOnGround ? FM.GetActivePlaneConfig().AccelSpeedUpMidHighGrounded : FM.GetActivePlaneConfig().AccelSpeedUpMidHigh);
            else
                EnginePercent = CalculateEnginePercent(FM.IsOnGround ? FM.GetActivePlaneConfig().AccelSlowDownMidHighGrounded : FM.GetActivePlaneConfig().AccelSlowDownMidHigh, !FM.IsOnGround);
        }
        else if (EngineTarget >= 0.1f)
        {
            if (EngineTarget >= EnginePercent)
                EnginePercent = CalculateEnginePercent(FM.IsOnGround ? FM.GetActivePlaneConfig().AccelSpeedUpMidLowGrounded : FM.GetActivePlaneConfig().AccelSpeedUpMidLow);
            else
                EnginePercent = CalculateEnginePercent(FM.IsOnGround ? FM.GetActivePlaneConfig().AccelSlowDownMidLowGrounded : FM.GetActivePlaneConfig().AccelSlowDownMidLow, !FM.IsOnGround);
        }
        else if (EngineTarget < 0.1f)
        {
            if (EngineTarget >= EnginePercent)
                EnginePercent = CalculateEnginePercent(FM.IsOnGround ? FM.GetActivePlaneConfig().AccelSpeedUpMinGrounded : FM.GetActivePlaneConfig().AccelSpeedUpMin);
            else
                EnginePercent = CalculateEnginePercent(FM.IsOnGround ? FM.GetActivePlaneConfig().AccelSlowDownMinGrounded : FM.GetActivePlaneConfig().AccelSlowDownMin, !FM.IsOnGround);
        }
        else
            EnginePercent = CalculateEnginePercent(1);
    }
    /// <summary>
    /// Turns the lever and the pitch into EngineTarget and handles the stall state. It also sets
    /// ground drag for gear-up landings.
    /// </summary>
    private void UpdateEngineTarget()
    {
        if (FM.IsControllable)
        {
            // Forward uses lever y clamped to [0, 1]. Reverse uses −10% of lever y, so a full
            // lever gives −0.1. With the engine off the target is 0.
            if (FM.IsEngineStarted)
                EngineTarget = FM.IsDrivingGearForward
                    ? Mathf.Clamp(Lever_3DNGUI.Instance.PercentMovement.y, 0, 1)
                    : -(Lever_3DNGUI.Instance.PercentMovement.y * 0.1f);
            else
                EngineTarget = 0;
            // The pitch effect applies only airborne above 50. Pitch below −20 lowers the target
            // linearly to −1.5 at −45, for example −0.75 at −32.5. Above 20 it raises the target
            // to 0.5 at 45, or to 0.25 with the gear down.
            if (FM.GetPublicAltitude() >= 50 && !FM.IsOnGround)
            {
                float Helper = 0;
                if (GetPitchDegrees() < -20)
                {
                    Helper = Mathf.Lerp(0, -1.5f,
                        Mathf.InverseLerp(-20, -45,
                        GetPitchDegrees()));
                    // A stall is flagged when pitch is below −20 at speed 50 or less. It starts a
                    // looping sound, shows the message each frame and calls FM.ToggleEngine(true).
                    // Regaining speed or pitching above 20 clears it.
                    if (PlaneSpeed <= 50)
                    {
                        if (!IsStalled)
                        {
                            IsStalled = true;
                            SoundManager.Instance.PlaySound(SoundManager.SoundList.TooFast, 1, 1, true);
                        }
                        IngameNotificationsManager.Instance.DisplayMessage("Stalled! Lower your pitch and restart the engine!", IngameNotificationsManager.MessagePosition.Bottom, 5, 10);
                        FM.ToggleEngine(true);
                    }
                    else if (IsStalled)
                    {
                        IsStalled = false;
                        SoundManager.Instance.StopSound(SoundManager.SoundList.TooFast);
                    }
                }
                else if (GetPitchDegrees() > 20)
                {
                    Helper = Mathf.Lerp(0, FM.IsLandingGearDown ? 0.25f :
                        0.5f, 
                        Mathf.InverseLerp(20, 45,
                        GetPitchDegrees()));
                    if (IsStalled)
                    {
                        IsStalled = false;
                        SoundManager.Instance.StopSound(SoundManager.SoundList.TooFast);
                    }
                }
                EngineTarget += Helper;
                EngineTarget = Mathf.Clamp(EngineTarget, -1.5f, 1.5f);
            }
            // Sitting on the ground with the gear up sets drag to 2, so a belly landing slides to
            // a stop. Every other case sets drag to 0.
            if (FM.IsOnGround && !FM.IsLandingGearDown)
                SelfRigidbody.drag = 2;
            else
                SelfRigidbody.drag = 0;
        }
    }
    /// <summary>
    /// Moves EnginePercent toward EngineTarget by Lerp, whose factor is clamped to [0, 1]. The
    /// factor is AccelerationSpeed × rate × deltaTime.
    /// </summary>
    private float CalculateEnginePercent(float ThrottleAcceleration, bool IsSlower = false)
    {
        // The slower factor is also scaled by EnginePercent × (1 − EngineTarget). Easing from 0.8
        // toward 0.5 multiplies it by 0.4, and the slowdown fades as the throttle drops.
        if (IsSlower)
            return Mathf.Lerp(EnginePercent, EngineTarget, FM.GetActivePlaneConfig().AccelerationSpeed * (ThrottleAcceleration * (EnginePercent - EnginePercent * EngineTarget)) * Time.deltaTime);
        else
            return Mathf.Lerp(EnginePercent, EngineTarget, FM.GetActivePlaneConfig().AccelerationSpeed * ThrottleAcceleration * Time.deltaTime);
    }
    /// <summary>
    /// Multiplies linear and angular velocity by a config decay factor every fixed step. One of
    /// four pairs is chosen by (crashed or uncontrollable) and grounded.
    /// </summary>
    private void DampenPlane()
    {
        if(FM.IsCrashed || !FM.IsControllable)
        {
            if(FM.IsOnGround)
            {
                SelfRigidbody.angularVelocity *= FM.GetActivePlaneConfig().GroundAngVeloNoControlDecay;
                SelfRigidbody.velocity *= FM.GetActivePlaneConfig().GroundVeloNoControlDecay;
            }
            else
            {
                SelfRigidbody.angularVelocity *= FM.GetActivePlaneConfig().FlightAngVeloNoControlDecay;
                SelfRigidbody.velocity *= FM.GetActivePlaneConfig().FlightVeloNoControlDecay;
            }
        }
        else
        {
            if (FM.IsOnGround)
            {
                SelfRigidbody.angularVelocity *= FM.GetActivePlaneConfig().GroundAngVeloControlDecay;
                SelfRigidbody.velocity *= FM.GetActivePlaneConfig().GroundVeloControlDecay;
            }
            else
            {
                SelfRigidbody.angularVelocity *= FM.GetActivePlaneConfig().FlightAngVeloControlDecay;
                SelfRigidbody.velocity *= FM.GetActivePlaneConfig().FlightVeloControlDecay;
            }
        }
    }
    private void CalculateSpeed()
    {
        // Converts velocity into local space, where z is speed along the nose, so sideslip and
        // vertical motion are left out.
        Vector3 RelativePos = transform.InverseTransformDirection(SelfRigidbody.velocity);
        PlaneSpeed = Mathf.Clamp(RelativePos.z, float.MinValue, FM.GetActivePlaneConfig().MaxSpeed);
    }
    /// <summary>
    /// Measures FallingSpeed from world height and averages the wheel raycasts into FM.Altitude. It
    /// also sets FM.IsOverWater and FM.HasLeftGround.
    /// </summary>
    private void CalculateAltitude()
    {
        FM.PrevFixedAltitude = FM.FixedAltitude;
        FM.FixedAltitude = transform.position.y;
        // Drop per frame, not per second, so the same descent gives larger values at lower frame
        // rates.
        FallingSpeed = FM.PrevFixedAltitude - FM.FixedAltitude;
        if (FallingSpeed < 0)
            FallingSpeed = 0;

        // Smoothed before Altitude is cleared, so PrevAltitude trails the previous frame's
        // altitude.
        FM.PrevAltitude = Mathf.Lerp(FM.PrevAltitude, FM.Altitude, 5 * Time.deltaTime);
        FM.Altitude = 0;
        FM.IsOverWater = false;
        int NumValidWheels = 0;
        if (Wheels.Count > 0)
        {
            foreach (WheelCollider C in Wheels)
            {
                // Each ray reaches the wheel's half height plus MaxLimitAltitude. Above that, no
                // wheel hits and altitude falls back to world height.
                if (Physics.Raycast(C.transform.position, Vector3.down, out GroundHit, C.bounds.extents.y+FM.PlaneSettings.MaxLimitAltitude, FM.GroundLayerMask))
                {
                    // Water hits only set IsOverWater and are left out of the average, so over
                    // water the altitude uses the world-height fallback.
                    if(GroundHit.collider.tag == "Water")
                    {
                        FM.IsOverWater = true;
                    }
                    else
                    {
                        FM.Altitude += GroundHit.distance;
                        NumValidWheels++;
                    }
                }
            }

            // The average minus 0.05 is clamped to be at least 0, and it is 0 while grounded. Hits
            // of 10.2 and 9.8 give 9.95.
            if (NumValidWheels > 0)
                FM.Altitude = Mathf.Clamp(FM.IsOnGround ? 0 : FM.Altitude / NumValidWheels - 0.05f, 0, int.MaxValue);
            else
                FM.Altitude = FM.FixedAltitude;

            // After the clamp this can only fire through the world-height fallback, when the plane
            // is more than 10 below world zero.
            if (FM.Altitude < -10)
                FM.OnCrashed(FlightManager.CrashTypes.Other);
        }

        // Set once, after the plane first climbs to 30 while airborne, and never cleared here.
        if (!FM.HasLeftGround && FM.GetPublicAltitude() >= 30 && !FM.IsOnGround)
            FM.HasLeftGround = true;
    }

    /// <summary>
    /// Adds vertical force each fixed step, only while controllable and in forward gear. Lift grows
    /// with speed ratio up to full weight, and a falling correction pushes down.
    /// </summary>
    private void CalculateUpLift()
    {
        if (FM.IsControllable)
        {
            // Weight times InverseLerp(0, UpliftFactor, speed ratio). With UpliftFactor 0.5 at a
            // 0.25 ratio, lift is half the weight. At or above the factor it equals the full
            // weight.
            float Downforce = Mathf.InverseLerp(0, FM.GetActivePlaneConfig().UpliftFactor, (PlaneSpeed / FM.GetActivePlaneConfig().MaxSpeed))*Mathf.Abs(Physics.gravity.y * SelfRigidbody.mass);
            if (Downforce > Mathf.Abs(Physics.gravity.y * SelfRigidbody.mass))
                Downforce = Mathf.Abs(Physics.gravity.y * SelfRigidbody.mass);
            // After a valid touchdown, lift becomes a downward pull equal to weight, which keeps
            // the plane on the runway.
            if (FM.HasMadeValidLandingTouchDown)
                Downforce = -1*Mathf.Abs(Physics.gravity.y * SelfRigidbody.mass);
            // Under 40% speed above 6000, lift becomes a downward pull of three times the weight.
            if (((PlaneSpeed / FM.GetActivePlaneConfig().MaxSpeed) < 0.4f) && FM.GetPublicAltitude() > 6000)
                Downforce = -3 * Mathf.Abs(Physics.gravity.y * SelfRigidbody.mass);

            // Pushes down by FallingSpeed × weight. With the engine off this is multiplied by 15 ×
            // InverseLerp(1, 0, 3 × ratio), so at ratio 0.1 the factor is 10.5, and it reaches 0
            // at a third of max speed.
            float Additionalforce = FallingSpeed * Mathf.Abs(Physics.gravity.y * SelfRigidbody.mass) *
                (FM.IsEngineStarted ? 1 : (Mathf.InverseLerp(1, 0, Mathf.Clamp(PlaneSpeed / FM.GetActivePlaneConfig().MaxSpeed*3,0,1))*15));

            if (FM.IsDrivingGearForward)
                SelfRigidbody.AddForce(Vector3.down * Additionalforce + Vector3.up * Downforce, ForceMode.Force);
        }
    }

    /// <summary>
    /// Moves the transform directly. Callers reset velocity or constraints themselves.
    /// </summary>
    public void SetPlanePosition(Vector3 Position, Quaternion Rotation)
    {
        transform.position = Position;
        transform.rotation = Rotation;
    }

    /// <summary>
    /// Real collisions pass their first contact point, which the water case uses for the splash.
    /// </summary>
    public void OnCollisionEnter(Collision CollisionData) { PlaneCollisionEnter(CollisionData.gameObject, CollisionData.contacts[0].point); }
    public void OnCollisionExit(Collision CollisionData) { PlaneCollisionExit(CollisionData.gameObject); }
    public void OnCollisionStay(Collision CollisionData) { PlaneCollisionStay(CollisionData.gameObject); }
    /// <summary>
    /// Triggers pass no point, so the impact point stays at its default zero and the water case
    /// falls back to the closest bounds point.
    /// </summary>
    public void OnTriggerEnter(Collider CollisionData) { PlaneCollisionEnter(CollisionData.gameObject); }
    public void OnTriggerExit(Collider CollisionData) { PlaneCollisionExit(CollisionData.gameObject); }
    public void OnTriggerStay(Collider CollisionData) { PlaneCollisionStay(CollisionData.gameObject); }

    /// <summary>
    /// A sea plane touching water with its wheels refills WaterLevel, clamped to [0, 1]. Each wheel
    /// adds the drain speed divided by the wheel count, so all wheels together add the full rate
    /// per second.
    /// </summary>
    public void WheelCollisionStay(GameObject CollisionObj)
    {
        if (!FM.IsControllable) return;
        switch (CollisionObj.tag)
        {
            case "Water":
            {
                if (PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].IsSeaPlane)
                    WaterSprayerManager.Instance.WaterLevel = Mathf.Clamp(WaterSprayerManager.Instance.WaterLevel + (WaterSprayerManager.Instance.WaterDrainSpeed / Wheels.Count) * Time.deltaTime, 0, 1);
                break;
            }
        }
    }
    /// <summary>
    /// Unlike stay and exit, enter is not gated on controllability. A wheel touching water on a
    /// non-sea plane crashes it as a water crash and spawns a splash at the water's closest point.
    /// </summary>
    public void WheelCollisionEnter(GameObject CollisionObj)
    {
        switch (CollisionObj.tag)
        {
            case "Water":
            {
                if (!PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].IsSeaPlane)
                {
                    FM.OnCrashed(FlightManager.CrashTypes.Water);
                    FM.ActiveSplashEffects.Add((GameObject)Instantiate(FM.SplashEffect,
                        CollisionObj.GetComponent<Collider>().ClosestPointOnBounds(transform.position),
                        Quaternion.Euler(new Vector3(-90, 0, 0))));
                }
                break;
            }
        }
    }
    public void WheelCollisionExit(GameObject CollisionObj)
    {
        if (!FM.IsControllable) return;
    }

    /// <summary>
    /// The hull touching water refills a sea plane at the full drain rate per second, not split per
    /// wheel.
    /// </summary>
    public void PlaneCollisionStay(GameObject CollisionObj)
    {
        if (!FM.IsControllable) return;
        switch (CollisionObj.tag)
        {
            case "Water":
            {
                if (PlaneManager.Instance.Planes[PlaneManager.Instance.CurrentPlane].IsSeaPlane)
                    WaterSprayerManager.Instance.WaterLevel = Mathf.Clamp(WaterSprayerManager.Instance.WaterLevel + WaterSprayerManager.Instance.WaterDrainSpeed * Time.deltaTime, 0, 1);
                break;
            }
        }
    }
    /// <summary>
    /// Dispatches on the hit object's tag. Waypoint, Landing Zone and collectables need a
    /// controllable plane. Ground, Water and Untagged always report a crash.
    /// </summary>
    public void PlaneCollisionEnter(GameObject CollisionObj, Vector3 ImpactPoint = default(Vector3))
    {
        switch (CollisionObj.tag)
        {
            case "Waypoint":
            {
                if (FM.IsControllable)
                    FM.LoadedLevelPrefab.WaypointHit(CollisionObj.GetComponent<WaypointHandler>());
                break;
            }
            case "Collectable":
            {
                // The collectable's component is read for its type. The star and ring cases each
                // check controllability themselves.
                CollectableHandler.CollectableType Type = CollisionObj.GetComponent<CollectableHandler>().Type;
                switch (Type)
                {
                    case CollectableHandler.CollectableType.Star:
                        {
                            // The star counts once per flight. Later hits return before anything
                            // runs, and the collected star is hidden.
                            if (FlightManager.Instance.BonusStarCollected || !FM.IsControllable) return;

                            SoundManager.Instance.PlaySound(SoundManager.SoundList.StarCollected, 1, 1, false);
                            FlightManager.Instance.BonusStarCollected = true;
                            CollisionObj.SetActive(false);

                            if (LevelManager.Instance.ActiveLevelID == 0)
                                MessagePopupHandler.Instance.SetValues("Bonus Stars", "[c][FF8800]all missions have bonus stars.[-][/c]\nCollect them and you'll earn an extra star at the end of the flight! (Allowing you to earn up to 3 stars!)", "Tap to continue!", true);

                            IngameNotificationsManager.Instance.DisplayMessage("Bonus star collected!", IngameNotificationsManager.MessagePosition.Bottom, 3, 10);
                            break;
                        }
                    case CollectableHandler.CollectableType.Ring:
                        {
                            if (!FM.IsControllable) return;
                            // A starting ring clears all starting rings through LevelManager. Any
                            // other ring is just hidden.
                            if(CollisionObj.GetComponent<CollectableHandler>().IsStartingRing)
                                LevelManager.Instance.CleanupStartingRings();
                            else
                                CollisionObj.SetActive(false);
                            SoundManager.Instance.PlaySound(SoundManager.SoundList.StarCollected, 1, 1, false);
                            // The total is saved right away, so a quit later in the flight still
                            // keeps the ring.
                            SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected++;
                            SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);

                            GameManager.Instance.UpdateCurrentRings();

                            // Milestones match exact counts (1, 25, 50, 75, 100). Each one fires
                            // only on the hit that reaches it, and the reward is paid right there.
                            if (SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected == 1)
                            {
                                RingPopupHandler.Instance.ShowRingPopup(true);
                                MessagePopupHandler.Instance.SetValues("Free flight Rings", "[c][ff8800]Collect 100 rings throughout free flight![-][/c]\nYou'll be rewarded every 25 rings collected and will receive an exclusive plane for collecting all 100!", "Tap to view progress!",false);
                                GoogleAnalytics.Instance.LogEvent("Ring Collection Milestones", "First ring collected", "Free flight time: " + LevelManager.Instance.GetTotalTimeInAllFreeFlights().ToString() + " - PID: CLIENT_ID");
                            }
                            else if (SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected == 25)
                            {
                                RingPopupHandler.Instance.ShowRingPopup(true);
                                MessagePopupHandler.Instance.SetValues("25 Rings Collected!", "[c][FF8800]You've collected 25 rings and earned a reward![-][/c]\n\nYou've received a reward of [c][459F49]$[-]:space:[FFFFFF]30,000[-][/c]!", "Tap to view progress!",false);
                                CoinsManager.Instance.GiveCoins(30000);
                                GoogleAnalytics.Instance.LogEvent("Ring Collection Milestones", "25 rings collected", "Free flight time: " + LevelManager.Instance.GetTotalTimeInAllFreeFlights().ToString() + " - PID: CLIENT_ID");
                            }
                            else if (SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected == 50)
                            {
                                RingPopupHandler.Instance.ShowRingPopup(true);
                                MessagePopupHandler.Instance.SetValues("50 Rings Collected!", "[c][FF8800]You've collected 50 rings and earned a reward![-][/c]\n\nYou've received a reward of [c][459F49]$[-]:space:[FFFFFF]75,000[-][/c]!", "Tap to view progress!",false);
                                CoinsManager.Instance.GiveCoins(75000);
                                GoogleAnalytics.Instance.LogEvent("Ring Collection Milestones", "50 rings collected", "Free flight time: " + LevelManager.Instance.GetTotalTimeInAllFreeFlights().ToString() + " - PID: CLIENT_ID");
                            }
                            else if (SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected == 75)
                            {
                                RingPopupHandler.Instance.ShowRingPopup(true);
                                MessagePopupHandler.Instance.SetValues("75 Rings Collected!", "[c][FF8800]You've collected 75 rings and earned a reward![-][/c]\n\nYou've received a reward of [c][459F49]$[-]:space:[FFFFFF]150,000[-][/c]!", "Tap to view progress!",false);
                                CoinsManager.Instance.GiveCoins(150000);
                                GoogleAnalytics.Instance.LogEvent("Ring Collection Milestones", "75 rings collected", "Free flight time: " + LevelManager.Instance.GetTotalTimeInAllFreeFlights().ToString() + " - PID: CLIENT_ID");
                            }
                            else if (SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected == 100)
                            {
                                RingPopupHandler.Instance.ShowRingPopup(true);
                                MessagePopupHandler.Instance.SetValues("100 Rings Collected!", "[c][FF8800]You've collected 100 rings and earned a reward![-][/c]\n\nCongratulations! You've collected all the free flight collectable rings and unlocked the Boing 737!", "Tap to view progress!",false);
                                PlaneManager.Instance.SilentPurchaseMarkUsedPlane(5);
                                GoogleAnalytics.Instance.LogEvent("Ring Collection Milestones", "100 rings collected", "Free flight time: " + LevelManager.Instance.GetTotalTimeInAllFreeFlights().ToString() + " - PID: CLIENT_ID");
                            }
                            IngameNotificationsManager.Instance.DisplayMessage("Ring collected! (" + SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected + " / 100)", IngameNotificationsManager.MessagePosition.Bottom, 3, 10);
                            break;
                        }
                }
                break;
            }
            case "Landing Zone":
            {
                if(FM.IsControllable)
                    FM.IsInLandingZone = true;
                break;
            }
            
            case "Ground":
            {
                FM.OnCrashed(FlightManager.CrashTypes.Other);
                // Fire spawns only if the crash call left FM in the crashed state. It is parented
                // to the plane so it moves with the wreck, and it is tracked in
                // FM.ActiveFireEffects.
                if (FM.IsCrashed)
                {
                    GameObject FireEffectObj = (GameObject)Instantiate(FM.FireEffect,
                    CollisionObj.GetComponent<Collider>().ClosestPointOnBounds(transform.position),
                    Quaternion.Euler(new Vector3(-90, -180, 0)));
                    FireEffectObj.transform.parent = transform;
                    FM.ActiveFireEffects.Add(FireEffectObj);
                }
                break;
            }

            case "Water":
            {
                FM.OnCrashed(FlightManager.CrashTypes.Water);
                if (FM.IsCrashed)
                {
                    // A zero point means none was given, because trigger hits pass the default.
                    if (ImpactPoint != default(Vector3))
                        FM.ActiveSplashEffects.Add((GameObject)Instantiate(FM.SplashEffect,
                            ImpactPoint,
                            Quaternion.Euler(new Vector3(-90, 0, 0))));
                    else
                        FM.ActiveSplashEffects.Add((GameObject)Instantiate(FM.SplashEffect,
                            CollisionObj.GetComponent<Collider>().ClosestPointOnBounds(transform.position),
                            Quaternion.Euler(new Vector3(-90, 0, 0))));
                }
                break;
            }

            case "Untagged":
            {
                FM.OnCrashed(FlightManager.CrashTypes.Other);
                if (FM.IsCrashed)
                {
                    GameObject FireEffectObj = (GameObject)Instantiate(FM.FireEffect,
                    CollisionObj.GetComponent<Collider>().ClosestPointOnBounds(transform.position),
                    Quaternion.Euler(new Vector3(-90, -180, 0)));
                    FireEffectObj.transform.parent = transform;
                    FM.ActiveFireEffects.Add(FireEffectObj);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Leaving a landing zone clears the flag only while controllable, so the flag is kept after
    /// control ends.
    /// </summary>
    public void PlaneCollisionExit(GameObject CollisionObj)
    {
        if (!FM.IsControllable) return;
        switch (CollisionObj.tag)
        {
            case "Waypoint":
                {
                    break;
                }
            case "Landing Zone":
                {
                    FM.IsInLandingZone = false;
                    break;
                }
        }
    }

    /// <summary>
    /// Local roll (z Euler) mapped through FM.GetFixedDegrees. DoRotations compares the result
    /// against ±90 and MaxRoll.
    /// </summary>
    public float GetRollDegrees()
    {
        return FM.GetFixedDegrees(transform.localEulerAngles.z);
    }
    /// <summary>
    /// Local pitch (x Euler) mapped the same way. Stall checks, auto-levelling and pitch limits all
    /// read it.
    /// </summary>
    public float GetPitchDegrees()
    {
        return FM.GetFixedDegrees(transform.localEulerAngles.x);
    }

}
