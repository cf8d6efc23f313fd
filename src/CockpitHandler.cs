/*
 * Drives one cockpit's instruments, lights, switches and buttons from the shared flight state.
 * Each frame, Update runs PlaneCalculations to derive clamped pitch, roll, altitude and speed,
 * then drains fuel, then eases each needle and display toward those values in DoRotations, and
 * finally blinks any flashing lights. NotifySwitchChange and NotifyButtonChange turn a reported
 * state change into calls on the FlightManager, SoundManager and other singletons. SetSwitch,
 * SetButton and SetLightState work the other way, finding an entry by its action reference with a
 * linear search. The Tween and Force methods change the electrical and backlight materials, either
 * gradually as coroutines or all at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//Handles lighting states, and all cockpit logic
public class CockpitHandler : MonoBehaviour
{    
    /// <summary>
    /// Each needle below is optional: DoRotations skips any that is left null and drives the rest
    /// through their local Z rotation.
    /// </summary>
    [Header("Needles")]
    public GameObject AltimeterLong;
    /// <summary>
    /// Turns at a tenth of the long hand's rate: for a converted Altitude of 360 the long hand
    /// completes a turn while this one sits at 36 degrees.
    /// </summary>
    public GameObject AltimeterShort;
    /// <summary>
    /// Rotated toward -4.2 times the clamped pitch, so at the 25 degree pitch limit it aims for
    /// -105 degrees.
    /// </summary>
    public GameObject FrontLift;
    /// <summary>
    /// Its target angle is Speed in degrees, from 0 up to about 299 with the full-power jitter.
    /// </summary>
    public GameObject Speedometer;
    /// <summary>
    /// Swings between -42 degrees when empty and 42 when full; a half tank puts it at 0.
    /// </summary>
    public GameObject Fuel;
    /// <summary>
    /// Set directly each frame, with no smoothing, to the negative of the current plane's world
    /// yaw.
    /// </summary>
    public GameObject Compass;

    [Header("Used if the plane is using an NGUI panel for the PFD")]
    public GameObject PrimaryFlightDisplay2D;
    [Space]
    public GameObject PrimaryFlightDisplayInnerCircle;
    /// <summary>
    /// Ball and plane turn by roll/1.6 in opposite directions; at the 40 degree roll limit that is
    /// 25 and -25 degrees.
    /// </summary>
    public GameObject TurnCoordinatorBall;
    public GameObject TurnCoordinatorPlane;
    /// <summary>
    /// Recoloured by SetFuelState; its starting colour is captured in Awake so the Full state can
    /// restore it.
    /// </summary>
    public GameObject LowFuelIndicator;
    /// <summary>
    /// Taken from sharedMaterial, so the texture offset change shows on every renderer that uses
    /// the same material.
    /// </summary>
    Material PrimaryFlightDisplayMat = null;

    public Camera CockpitCamera;
    Color LowFuelInitialColor;

    /// <summary>
    /// Shown while FlightManager reports a malfunction and hidden otherwise, checked in every
    /// Update.
    /// </summary>
    public GameObject SmokeContainer;

    //All Lights
    public List<LightStorage> Lights = new List<LightStorage>();
    //All Switches
    public List<SwitchHandler> Switches = new List<SwitchHandler>();
    //All Buttons
    public List<ButtonHandler> Buttons = new List<ButtonHandler>();
    //All Backlight Meshes
    public List<Material> BacklightMaterials = new List<Material>();
    //All Electrical Meshes
    public List<Material> ElectricalEquipment = new List<Material>();

    // Properties
    public float Altitude { get; set; } //Altitude

    /// <summary>
    /// Needle angle in degrees: engine percent clamped to 0–1, times 290, with a small alternating
    /// jitter near full power.
    /// </summary>
    public float Speed { get; set; } //Speed

    /// <summary>
    /// Clamped to ±25 degrees each frame before any needle uses it.
    /// </summary>
    public float PlaneXRotation { get; set; } //Pitch

    /// <summary>
    /// Clamped to ±40 degrees each frame.
    /// </summary>
    public float PlaneZRotation { get; set; } //Roll

    /// <summary>
    /// Kept within 0–1; DrainFuel lowers it while the engine runs, and nothing in this class raises
    /// it.
    /// </summary>
    public float FuelLevel { get; set; } // Fuel

    /// <summary>
    /// DrainFuel compares its computed level against this value and passes a mismatch to
    /// CockpitManager.SetFuelState; this class never assigns it.
    /// </summary>
    public CockpitManager.FuelStates FuelState { get; set; }

    /// <summary>
    /// Captures the low fuel indicator's starting colour and the PFD inner circle material once,
    /// before any Update, so both objects must be assigned beforehand to have an effect.
    /// </summary>
    void Awake()
    {
        if (LowFuelIndicator != null)
        {
            // Reading .material gives this renderer its own material instance, so recolouring it
            // later leaves other objects unchanged.
            LowFuelInitialColor = LowFuelIndicator.GetComponent<Renderer>().material.color;
        }

        if (PrimaryFlightDisplayInnerCircle != null)
        {
            //Store Inner Circle PFD material
            PrimaryFlightDisplayMat = PrimaryFlightDisplayInnerCircle.GetComponent<Renderer>().sharedMaterial;
        }
    }

    /// <summary>
    /// Gets the ID of the desired light by using its reference object
    /// </summary>
    /// <param name="LightRef">Light's reference object</param>
    /// <returns>The ID of the desired light</returns>
    public int GetLightIDByRef(CockpitManager.CockpitActionRefs LightRef)
    {
        // Linear search: when references are duplicated the first match wins, and -1 means no
        // light uses this reference.
        for (int i = 0; i < Lights.Count; i++)
        {
            if (Lights[i].LightReference == LightRef)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Sets the state of the given light
    /// </summary>
    /// <param name="LightRef">Light's reference object</param>
    /// <param name="State">On/Off</param>
    /// <param name="IsFlashing">Is the light flashing?</param>
    /// <param name="FlashInterval">Flash Interval</param>
    public void SetLightState(CockpitManager.CockpitActionRefs LightRef, bool State, bool IsFlashing = false, float FlashInterval = 1f)
    {
        // An unknown reference is ignored silently, which lets NotifySwitchChange pass references
        // that have no light in this cockpit.
        int LightID = GetLightIDByRef(LightRef);

        if (LightID >= 0)
        {
            LightStorage Temp = Lights[LightID];

            Temp.IsActive = State;
            Temp.IsFlashing = IsFlashing;
            Temp.FlashInterval = FlashInterval;
            // Zeroing the timer restarts the flash cycle, so the first toggle comes a full
            // interval after this call.
            Temp.LastFlashTime = 0f;

            // The renderer shows State at once; for flashing lights, Update then flips it every
            // FlashInterval.
            Temp.LightRenderer.enabled = State;
        }
    }

    //Buttons
    /// <summary>
    /// Gets the ID of the button by using its reference action
    /// </summary>
    /// <param name="ButtonRef">Button's reference action</param>
    /// <returns>The ID of the button</returns>
    public int GetButtonIDByRef(CockpitManager.CockpitActionRefs ButtonRef)
    {
        // Same first-match linear search as for lights, this time over ButtonAction.
        for (int i = 0; i < Buttons.Count; i++)
        {
            if (Buttons[i].ButtonAction == ButtonRef)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Sets the state of the given button
    /// </summary>
    /// <param name="ButtonRef">Button's reference object</param>
    /// <param name="State">On/Off</param>
    public void SetButton(CockpitManager.CockpitActionRefs ButtonRef, bool State)
    {
        // A missing reference does nothing; otherwise the ButtonHandler applies the state itself.
        int ButtonID = GetButtonIDByRef(ButtonRef);

        if (ButtonID >= 0)
        {
            ButtonHandler Temp = Buttons[ButtonID];

            Temp.SetButton(State);
        }
    }

    /// <summary>
    /// Notifies the button's change
    /// </summary>
    /// <param name="ButtonRef">Button's reference action</param>
    /// <param name="State">On/Off</param>
    public void NotifyButtonChange(CockpitManager.CockpitActionRefs ButtonRef, bool State)
    {
        // Most cases act only when State is false and just play a click when it is true; Coms acts
        // on both states.
        switch (ButtonRef)
        {
            case CockpitManager.CockpitActionRefs.EngineToggle:
                // The second argument differs by state (1.2 for true, 0.9 for false), so the two
                // clicks sound different.
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1.2f: 0.9f);

                if (!State)
                {
                    // Toggles rather than sets, then reads IsEngineStarted afterwards so the
                    // message reports the resulting state.
                    FlightManager.Instance.ToggleEngine();

                    IngameNotificationsManager.Instance.DisplayMessage("Engine " + (FlightManager.Instance.IsEngineStarted ? "started" : "stopped") + "!", IngameNotificationsManager.MessagePosition.Bottom, 3f, 3);
                }
                break;

            case CockpitManager.CockpitActionRefs.Pause:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1.4f: 1.3f);   //Volume and pitch is upped in this case because this button does not make sense to do in the tutorial

                if (!State)
                {
                    MenuScreenManager.Instance.OpenScreen(MenuScreenManager.ScreenNames.PauseScreen);
                    GameManager.Instance.TogglePause(true);
                }
                break;

            case CockpitManager.CockpitActionRefs.Help:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1.4f : 1.3f);   //Volume and pitch is upped in this case because this button does not make sense to do in the tutorial

                if (!State)
                {
                    // Only shows the question; nothing in this method reacts to the answer.
                    QuestionPopupManager.Instance.SetValues("Replay Tutorial?", "Would you like to replay the tutorial for this cockpit?\n\nYou'll be guided through the features of this plane step by step!", QuestionPopupManager.QuestionTypes.ReplayTutorialPT1, "Yes", "No", false);
                }
                break;

            case CockpitManager.CockpitActionRefs.SwitchCam1:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1.4f : 1.3f);   //Volume and pitch is upped in this case because this button does not make sense to do in the tutorial

                if (!State)
                {
                    // The camera buttons use the CameraFollow on FlightManager's cockpit camera,
                    // not this class's own CockpitCamera field; SwitchCam1 to 3 select views 0, 1
                    // and 2.
                    FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().SetCameraView(0);
                }
                break;

            case CockpitManager.CockpitActionRefs.SwitchCam2:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1.4f : 1.3f);   //Volume and pitch is upped in this case because this button does not make sense to do in the tutorial

                if (!State)
                {
                    FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().SetCameraView(1);
                }
                break;

            case CockpitManager.CockpitActionRefs.SwitchCam3:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1.4f : 1.3f);   //Volume and pitch is upped in this case because this button does not make sense to do in the tutorial

                if (!State)
                {
                    FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().SetCameraView(2);
                }
                break;

            case CockpitManager.CockpitActionRefs.NextCam:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1.4f : 1.3f);   //Volume and pitch is upped in this case because this button does not make sense to do in the tutorial

                if (!State)
                {
                    // Next and previous step through the views in whatever order CameraFollow
                    // defines.
                    FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().NextCameraView();
                }
                break;

            case CockpitManager.CockpitActionRefs.PrevCam:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1.4f : 1.3f);   //Volume and pitch is upped in this case because this button does not make sense to do in the tutorial

                if (!State)
                {
                    FlightManager.Instance.CockpitCamera.GetComponent<CameraFollow>().PrevCameraView();
                    
                }
                break;

            case CockpitManager.CockpitActionRefs.Coms:
                SoundManager.Instance.PlaySound(SoundManager.SoundList.ButtonClick, State ? 1f : 0.8f);

                // Unlike the other buttons, the light, FlightManager's coms state and the voice
                // clips all follow State in both directions.
                SetLightState(ButtonRef, State, false, 1f);

                FlightManager.Instance.SetComsState(State);

                // The active cockpit type picks the voice: the sea plane plays the landing-inbound
                // clip, and every other cockpit plays one random line out of four.
                switch (CockpitManager.Instance.GetCockpitByID(CockpitManager.Instance.ActiveCockpitID))
                {
                    case PlaneManager.CockpitReferences.SeaPlane:
                        //Voice Comms
                        if (State)
                        {
                            //play landing request on looping
                            SoundManager.Instance.PlaySound(SoundManager.SoundList.PilotLandingInbound, 1f, 1f, false);
                        }
                        else
                        {
                            //stop
                            SoundManager.Instance.StopSound(SoundManager.SoundList.PilotLandingInbound);
                        }
                        break;

                    default:
                        //Voice Comms
                        if (State)
                        {
                            //play longish clip + On Clip
                            int RandomID = UnityEngine.Random.Range(0, 4);
                            SoundManager.SoundList SoundID = SoundManager.SoundList.PilotVoiceLongIsland;

                            //decide
                            switch (RandomID)
                            {
                                case 0:
                                    SoundID = SoundManager.SoundList.PilotVoiceLongIsland;
                                    break;

                                case 1:
                                    SoundID = SoundManager.SoundList.PilotVoicePrepareCabin;
                                    break;

                                case 2:
                                    SoundID = SoundManager.SoundList.PilotVoiceThankPassengers;
                                    break;

                                case 3:
                                    SoundID = SoundManager.SoundList.PilotVoiceWeather;
                                    break;
                            }

                            SoundManager.Instance.PlaySound(SoundID, 1f, 1f, false);
                        }
                        else
                        {
                            //stop all
                            SoundManager.Instance.StopSound(SoundManager.SoundList.PilotVoiceLongIsland);
                            SoundManager.Instance.StopSound(SoundManager.SoundList.PilotVoicePrepareCabin);
                            SoundManager.Instance.StopSound(SoundManager.SoundList.PilotVoiceThankPassengers);
                            SoundManager.Instance.StopSound(SoundManager.SoundList.PilotVoiceWeather);
                        }
                        break;
                }

                break;

            case CockpitManager.CockpitActionRefs.DropCargo:
                // There are three outcomes: a refusal while the door is locked, a drop when no
                // jeep is already falling, or a refusal while one is still in the air.
                if (!State)
                {
                    if (FlightManager.Instance.IsDoorLocked)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuButtonDeny);
                        IngameNotificationsManager.Instance.DisplayMessage("Cargo door must be opened to drop cargo!", IngameNotificationsManager.MessagePosition.Bottom, 5f, 5);
                    }
                    else if (!JeepDropManager.Instance.IsJeepDropping)
                    {
                        //Make sure we have something to drop first
                        //alternatively, if we are in a tutorial, drop anyways, because getting out of the jeeps in the parking lot damages them.
                        if (JeepDropManager.Instance.TotalCargo > 0 || LevelManager.Instance.ActiveLevelID < 0)
                        {
                            SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuButtonClick);
                            JeepDropManager.Instance.DropJeep();
                            // Tutorial runs get an extra note that cargo is unlimited.
                            IngameNotificationsManager.Instance.DisplayMessage("Cargo dropped!" + (LevelManager.Instance.ActiveLevelID < 0 ? " (Unlimited cargo for tutorial)" : string.Empty), IngameNotificationsManager.MessagePosition.Bottom, 3f, 3);
                        }
                    }
                    else
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuButtonDeny);
                        IngameNotificationsManager.Instance.DisplayMessage("Wait for the previous cargo to land before dropping more!", IngameNotificationsManager.MessagePosition.Bottom, 5f, 5);
                    }
                }
                break;

            //Gears
            case CockpitManager.CockpitActionRefs.LandingGear:
                if (!State)
                {
                    // The gear sticks are toggled through their own singleton instances, so those
                    // instances must exist in any cockpit that has these buttons.
                    GearStick_LandingGear3D.Instance.TogglePosition();
                }
                break;

            //Gears
            case CockpitManager.CockpitActionRefs.DrivingGear:
                if (!State)
                {
                    GearStick_DrivingGear3D.Instance.TogglePosition();
                }
                break;

            //Old wipers - Not Used
            case CockpitManager.CockpitActionRefs.Wipers:
                break;

            case CockpitManager.CockpitActionRefs.Door:
                if (!State)
                {
                    // Turns the press into a door toggle: passing the inverse of IsDoorLocked
                    // through NotifySwitchChange applies the same speed and ground checks and can
                    // show the refusal message.
                    NotifySwitchChange(ButtonRef, !FlightManager.Instance.IsDoorLocked);
                }
                break;

            default:
                // References with no case here are only logged.
                Debug.Log("Button notification for unknown button!");
                break;
        }
    }

    // Switches
    /// <summary>
    /// Gets the ID of the switch by using its reference action
    /// </summary>
    /// <param name="SwitchRef">Switch's reference action</param>
    /// <returns>The ID of the switch</returns>
    public int GetSwitchIDByRef(CockpitManager.CockpitActionRefs SwitchRef)
    {
        // First-match linear search over SwitchAction; returns -1 when no switch matches.
        for (int i = 0; i < Switches.Count; i++)
        {
            if (Switches[i].SwitchAction == SwitchRef)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Sets the state of the given switch
    /// </summary>
    /// <param name="SwitchRef">Switch's reference action</param>
    /// <param name="State">On/Off</param>
    public void SetSwitch(CockpitManager.CockpitActionRefs SwitchRef, bool State, bool WasChangedByScript = false)
    {
        // A missing reference does nothing; WasChangedByScript is passed on to the SwitchHandler
        // as given.
        int SwitchID = GetSwitchIDByRef(SwitchRef);

        if (SwitchID >= 0)
        {
            SwitchHandler Temp = Switches[SwitchID];

            Temp.SetSwitch(State, WasChangedByScript);
        }
    }

    /// <summary>
    /// Notifies the switch's change
    /// </summary>
    /// <param name="SwitchRef">Switch's reference action</param>
    /// <param name="State">On/Off</param>
    /// <returns>if the actions was completed</returns>
    public bool NotifySwitchChange(CockpitManager.CockpitActionRefs SwitchRef, bool State, bool WasChangedByScript = false)
    {
        // Returns false only for a refused door change or an unknown reference. WasChangedByScript
        // silences sounds and messages, and its inverse is the second argument to the engine, door
        // and seatbelt setters on FlightManager.
        switch (SwitchRef)
        {
            case CockpitManager.CockpitActionRefs.EngineToggle:
                FlightManager.Instance.SetEngine(State, !WasChangedByScript);

                if (!WasChangedByScript)
                {
                    IngameNotificationsManager.Instance.DisplayMessage("Engine " + (FlightManager.Instance.IsEngineStarted ? "started" : "stopped") + "!", IngameNotificationsManager.MessagePosition.Bottom, 3f, 3);
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Switch);
                }
                break;

            case CockpitManager.CockpitActionRefs.ChatterToggle:
                // The setting is saved at once through SaveSingle on every change, script-driven
                // ones included.
                SaveDataManager.Instance.PlayerSettings.RadioChatterEnabled = State;
                SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);

                if (!WasChangedByScript)
                {
                    IngameNotificationsManager.Instance.DisplayMessage("[FFFFFF]Voice comms radio " + (State ? "unmuted" : "muted") + "![-]", IngameNotificationsManager.MessagePosition.Bottom, 1f, 0);
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Seatbelt, State ? 1.1f : 1.0f);

                    // Muting stops chatter that is already playing, but only for player changes; a
                    // script mute leaves it running.
                    if (!State)
                    {
                        SoundManager.Instance.StopChatter();
                    }
                }
                break;

            case CockpitManager.CockpitActionRefs.Coms:
                //Lights for both

                SetLightState(SwitchRef, State, false, 1f);

                FlightManager.Instance.SetComsState(State);

                if (!WasChangedByScript)
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Seatbelt, State? 1.1f : 1.0f);
                }

                break;

            case CockpitManager.CockpitActionRefs.Door:
                // Allowed when the current plane is at speed 10 or below, on the ground, with the
                // lever's Y at or below 0; or when a script makes the change; or at any time in
                // the Beluga cockpit.
                if (((FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].PlaneSpeed <= 10f && FlightManager.Instance.IsOnGround && Lever_3DNGUI.Instance.PercentMovement.y <= 0f) || WasChangedByScript) || CockpitManager.Instance.GetCockpitByID(CockpitManager.Instance.ActiveCockpitID)  == PlaneManager.CockpitReferences.Beluga) //cargo door can be opened while the plane is moving
                {
                    //Lights for both
                    SetLightState(SwitchRef, State, false, 1f);

                    //Set active state
                    FlightManager.Instance.SetDoorState(State, !WasChangedByScript);

                    if (!WasChangedByScript)
                    {
                        // State true reads as closed for the Beluga's cargo door and as locked for
                        // other cabins.
                        if (CockpitManager.Instance.GetCockpitByID(CockpitManager.Instance.ActiveCockpitID) == PlaneManager.CockpitReferences.Beluga)
                        {
                            IngameNotificationsManager.Instance.DisplayMessage("Cargo door " + (State ? "closed" : "opened"), IngameNotificationsManager.MessagePosition.Bottom, 3f, 3);
                        }
                        else
                        {
                            IngameNotificationsManager.Instance.DisplayMessage("Cabin door " + (State ? "locked" : "unlocked"), IngameNotificationsManager.MessagePosition.Bottom, 3f, 3);
                        }

                        SoundManager.Instance.PlaySound(SoundManager.SoundList.Switch);
                    }
                }
                else
                {
                    // Reached only for player changes, since script changes always pass; returning
                    // false tells the caller the change was not applied.
                    IngameNotificationsManager.Instance.DisplayMessage("[FF0000]The door is not safe to be unlocked right now![-]", IngameNotificationsManager.MessagePosition.Bottom, 2f, 5);
                    return false;
                }
                break;

            case CockpitManager.CockpitActionRefs.Seatbelts:
                //Lights for both
                SetLightState(SwitchRef, State, false, 1f);

                //Set active state
                FlightManager.Instance.SetSeatbeltState(State, !WasChangedByScript);

                if (!WasChangedByScript)
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Seatbelt, State? 1f : 0.8f);
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Switch);
                }
                break;

            //Lights only
            case CockpitManager.CockpitActionRefs.BattTemp:
            // These warnings flash at a 0.2 second interval: the renderer flips each interval, so
            // one on-off cycle lasts 0.4 seconds. No other system state changes.
            case CockpitManager.CockpitActionRefs.FireWarn:
            case CockpitManager.CockpitActionRefs.HighAlt:
            case CockpitManager.CockpitActionRefs.LowAlt:
            case CockpitManager.CockpitActionRefs.EngineFire:
                SetLightState(SwitchRef, State, true, 0.2f);
                break;

            // Generic switches have no effect beyond the click sound.
            case CockpitManager.CockpitActionRefs.Generic:
                if (!WasChangedByScript)
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Switch);
                }
                break;

            case CockpitManager.CockpitActionRefs.Electric:
                //Set active state
                FlightManager.Instance.SetElectricState(State, false, false);

                if (!WasChangedByScript)
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Switch);
                }
                break;

            case CockpitManager.CockpitActionRefs.Backlights:
                //Set active state
                FlightManager.Instance.SetBacklightState(State);

                if (!WasChangedByScript)
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundList.Switch);
                }
                break;

            default:
                Debug.Log("Unknown switch action!");
                return false;
        }

        return true;
    }

    /// <summary>
    /// Jumps the electrical materials straight to fully lit (1) or dark (0); materials without
    /// _Lighting are skipped silently, unlike in TweenElectric.
    /// </summary>
    public void ForceElectric(bool State)
    {
        if (ElectricalEquipment.Count > 0)
        {
            //Instant change
            foreach (Material ElectricDevice in ElectricalEquipment)
            {
                if (ElectricDevice.HasProperty("_Lighting"))
                {
                    ElectricDevice.SetFloat("_Lighting", State ? 1 : 0);
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that fades _Lighting at 3 units per second, so a full fade takes about a third of
    /// a second. It reads its start value from the first material, so ElectricalEquipment must not
    /// be empty, and it stops early once the level leaves the Ingame state.
    /// </summary>
    public IEnumerator TweenElectric(bool State)
    {
        float CurVal = ElectricalEquipment[0].GetFloat("_Lighting");

        // The cockpit camera is switched on before fading in so the fade can be seen; switching it
        // off happens only after fading out.
        if (State)
        {
            //on
            FlightManager.Instance.CockpitCamera.gameObject.SetActive(true);
        }

        // Clamp lands exactly on 0 or 1, so the exact comparison ends the loop. Example: at 60
        // frames per second each step adds 0.05, reaching 1 from 0 after 20 frames.
        while ((State && CurVal != 1 && LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame) || (!State && CurVal != 0 && LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame))
        {
            CurVal = Mathf.Clamp(CurVal + ((State ? Time.deltaTime : -Time.deltaTime) * 3f), 0f, 1f);

            foreach (Material ElectricDevice in ElectricalEquipment)
            {
                if (ElectricDevice.HasProperty("_Lighting"))
                {
                    ElectricDevice.SetFloat("_Lighting", CurVal);
                }
                else
                {
                    // A warning is logged every frame for each material that lacks the property.
                    Debug.LogWarning("Lighting propery not found for electric tween!");
                }
            }

            yield return null;
        }

        if (!State && !FlightManager.Instance.IsElectricEnabled)
        {
            //off, unless switched back on meanwhile
            FlightManager.Instance.CockpitCamera.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gives every backlight material the first material's colour with alpha 1 or 0, so all of them
    /// also take that material's RGB.
    /// </summary>
    public void ForceBacklight(bool State)
    {
        if (BacklightMaterials.Count > 0)
        {
            Color BacklightColor = BacklightMaterials[0].color;
            BacklightColor.a = State ? 1f : 0f;

            //Instant change
            foreach (Material Backlight in BacklightMaterials)
            {
                Backlight.color = BacklightColor;
            }
        }
    }

    /// <summary>
    /// Fades backlight alpha at 3 per second from the first material's current alpha, and every
    /// material receives the first one's RGB. BacklightMaterials must not be empty, and the fade
    /// ends early outside Ingame.
    /// </summary>
    public IEnumerator TweenBacklight(bool State)
    {
        Color BacklightColor = BacklightMaterials[0].color;

        float CurBacklightVal = BacklightMaterials[0].color.a;
        float WantedAlpha = State ? 1f : 0f;
        
        while (CurBacklightVal != WantedAlpha && LevelManager.Instance.ActiveLevelState == LevelManager.PlayerLevelStates.Ingame)
        {
            CurBacklightVal = Mathf.Clamp(CurBacklightVal + ((State ? Time.deltaTime : -Time.deltaTime) * 3), 0f, 1f);
            BacklightColor.a = CurBacklightVal;

            foreach (Material Backlight in BacklightMaterials)
            {
                Backlight.color = BacklightColor;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Order matters: PlaneCalculations runs before DoRotations so the needles chase this frame's
    /// values.
    /// </summary>
    void Update()
    {
        PlaneCalculations();
        DrainFuel();
        DoRotations();

        // The smoke object is switched only when its active state differs from the malfunction
        // flag.
        if (FlightManager.Instance.IsMalfunctionActive)
        {
            if (SmokeContainer != null)
            {
                if (!SmokeContainer.activeInHierarchy)
                {
                    SmokeContainer.SetActive(true);
                }
            }
        }
        else
        {
            if (SmokeContainer != null)
            {
                if (SmokeContainer.activeInHierarchy)
                {
                    SmokeContainer.SetActive(false);
                }
            }
        }

        //Timed flash lights update
        for (int i = 0; i < Lights.Count; i++)
        {
            // Only active flashing lights advance their timer; steady or inactive lights keep
            // theirs unchanged.
            LightStorage CurrentSlot = Lights[i];

            if (CurrentSlot.IsActive && CurrentSlot.IsFlashing)
            {
                CurrentSlot.LastFlashTime += Time.deltaTime;

                if (CurrentSlot.LastFlashTime >= CurrentSlot.FlashInterval)
                {
                    CurrentSlot.LastFlashTime = 0f;
                    // The light is flipped rather than set, so the flash carries on from whatever
                    // the renderer currently shows.
                    CurrentSlot.LightRenderer.enabled = !CurrentSlot.LightRenderer.enabled;
                }
            }
        }
    }

    /// <summary>
    /// Derives the instrument targets from the current plane. Example: an engine percent of 0.5
    /// makes Speed 145 degrees, and an altitude of 1000 below the limit becomes 1000 / 2.7777777,
    /// about 360.
    /// </summary>
    void PlaneCalculations()
    {
        //Get pitch
        PlaneXRotation = Mathf.Clamp(FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].GetPitchDegrees(), -25f, 25f);

        //Get roll
        PlaneZRotation = Mathf.Clamp(FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].GetRollDegrees(), -40f, 40f);

        //Get the correct altitude
        Altitude = Mathf.Clamp((float)FlightManager.Instance.GetPublicAltitude(), 0f, FlightManager.Instance.PlaneSettings.MaxLimitAltitude);

        //Get the speed
        Speed = Mathf.Clamp(FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].EnginePercent, 0f, 1f);

        // At full power the value alternates by ±0.03 on even and odd frames, so at engine percent
        // 1 the needle flickers between about 281 and 299 degrees.
        if (Speed >= 0.99f)
        {
            Speed += Time.frameCount % 2 == 0 ? -0.03f : 0.03f;
        }

        //Convert to speed
        Speed *= 290f;

        //At the altitude limit the needle jitters
        if (Altitude >= FlightManager.Instance.PlaneSettings.MaxLimitAltitude)
        {
            // After the clamp, altitude can at most equal the limit, so this check catches exactly
            // that value and jitters it by ±20 before the conversion.
            Altitude += Time.frameCount % 2 == 0 ? -20f : 20f;
        }

        //Convert to CC
        Altitude /= 2.7777777f;
    }

    /// <summary>
    /// Free flight levels never drain fuel. The drain per second is the throttle lever's Y times
    /// 0.001; with Y at 1, a full tank lasts 1000 seconds.
    /// </summary>
    void DrainFuel()
    {
        if (LevelManager.Instance.IsLevelFreeFlight(LevelManager.Instance.ActiveLevelID))
        {
            return;
        }

        if (FlightManager.Instance.IsEngineStarted)
        {
            FuelLevel = Mathf.Clamp(FuelLevel - ((Lever_3DNGUI.Instance.PercentMovement.y * 0.001f) * Time.deltaTime), 0f, 1f);

            if (FuelLevel <= 0f)
            {
                // Once the tank is empty, the engine is shut down through ToggleEngine, and a
                // message plus a shake tween tell the player.
                FlightManager.Instance.ToggleEngine(true);

                IngameNotificationsManager.Instance.DisplayMessage("[FFFFFF]You're out of fuel! The engines have been shut down.[-]", IngameNotificationsManager.MessagePosition.Bottom, 5f, 15);
                IngameNotificationsManager.Instance.PlayTweenGroup(IngameNotificationsManager.Instance.GetTweenGroupName(IngameNotificationsManager.TweenActions.OutOfFuelShake), false);
            }

            // Above 0.05 is Full, above 0 is Low, and exactly 0 is Empty; for example, 0.03 gives
            // Low.
            CockpitManager.FuelStates CurState = (FuelLevel > 0.05f) ? CockpitManager.FuelStates.Full : (FuelLevel > 0f) ? CockpitManager.FuelStates.Low : CockpitManager.FuelStates.Empty;

            if (FuelState != CurState)
            {
                CockpitManager.Instance.SetFuelState(CurState);
            }
        }

        // Clamps even when the engine is off, keeping any outside change to FuelLevel within 0–1.
        FuelLevel = Mathf.Clamp(FuelLevel, 0f, 1f);
    }

    /// <summary>
    /// Most parts ease toward their targets with Lerp or LerpAngle and a frame-time factor (10 for
    /// the altimeters, 6 for the speedometer, 1 for the rest), closing part of the gap each frame;
    /// LerpAngle takes the shorter way round 360, and the compass alone snaps.
    /// </summary>
    void DoRotations()
    {
        if (AltimeterLong != null)
        {
            AltimeterLong.transform.localEulerAngles = new Vector3(AltimeterLong.transform.localEulerAngles.x, AltimeterLong.transform.localEulerAngles.y, Mathf.LerpAngle(AltimeterLong.transform.localEulerAngles.z, Altitude, 10f * Time.deltaTime));
        }

        if (AltimeterShort != null)
        {
            AltimeterShort.transform.localEulerAngles = new Vector3(AltimeterShort.transform.localEulerAngles.x, AltimeterShort.transform.localEulerAngles.y, Mathf.LerpAngle(AltimeterShort.transform.localEulerAngles.z, Altitude / 10f, 10f * Time.deltaTime));
        }

        if (PrimaryFlightDisplayMat != null)
        {
            // The texture offset Y target is -pitch/230; at 23 degrees of pitch that is -0.1.
            PrimaryFlightDisplayMat.SetTextureOffset("_MainTex", Vector2.Lerp(PrimaryFlightDisplayMat.GetTextureOffset("_MainTex"), new Vector2(0f, -(PlaneXRotation / 230f)), Time.deltaTime));
        }
        
        if (PrimaryFlightDisplay2D != null)
        {
            // The 2D panel rolls opposite to the plane and moves up by pitch/230 in local units.
            PrimaryFlightDisplay2D.transform.localRotation = Quaternion.Lerp(PrimaryFlightDisplay2D.transform.localRotation, Quaternion.Euler(new Vector3(0f, 0f, -PlaneZRotation)), Time.deltaTime);
            PrimaryFlightDisplay2D.transform.localPosition = new Vector3(PrimaryFlightDisplay2D.transform.localPosition.x, Mathf.Lerp(PrimaryFlightDisplay2D.transform.localPosition.y, PlaneXRotation / 230f, Time.deltaTime), PrimaryFlightDisplay2D.transform.localPosition.z);
        }

        //Needles
        if (PrimaryFlightDisplayInnerCircle != null)
        {
            PrimaryFlightDisplayInnerCircle.transform.localEulerAngles = new Vector3(PrimaryFlightDisplayInnerCircle.transform.localEulerAngles.x, PrimaryFlightDisplayInnerCircle.transform.localEulerAngles.y, Mathf.LerpAngle(PrimaryFlightDisplayInnerCircle.transform.localEulerAngles.z, PlaneZRotation, Time.deltaTime));
        }


        if (Speedometer != null)
        {
            Speedometer.transform.localEulerAngles = new Vector3(Speedometer.transform.localEulerAngles.x, Speedometer.transform.localEulerAngles.y, Mathf.LerpAngle(Speedometer.transform.localEulerAngles.z, Mathf.Abs(Speed), 6f * Time.deltaTime));
        }

        if (Fuel != null)
        {
            Fuel.transform.localEulerAngles = new Vector3(Fuel.transform.localEulerAngles.x, Fuel.transform.localEulerAngles.y, Mathf.LerpAngle(Fuel.transform.localEulerAngles.z, FuelLevel * 42f * 2f - 42, Time.deltaTime));
        }

        if (TurnCoordinatorBall != null)
        {
            TurnCoordinatorBall.transform.localEulerAngles = new Vector3(TurnCoordinatorBall.transform.localEulerAngles.x, TurnCoordinatorBall.transform.localEulerAngles.y, Mathf.LerpAngle(TurnCoordinatorBall.transform.localEulerAngles.z, PlaneZRotation / 1.6f, Time.deltaTime));
        }

        if (TurnCoordinatorPlane != null)
        {
            TurnCoordinatorPlane.transform.localEulerAngles = new Vector3(TurnCoordinatorPlane.transform.localEulerAngles.x, TurnCoordinatorPlane.transform.localEulerAngles.y, Mathf.LerpAngle(TurnCoordinatorPlane.transform.localEulerAngles.z, -PlaneZRotation / 1.6f, Time.deltaTime));
        }

        if (FrontLift != null)
        {
            FrontLift.transform.localEulerAngles = new Vector3(FrontLift.transform.localEulerAngles.x, FrontLift.transform.localEulerAngles.y, Mathf.LerpAngle(FrontLift.transform.localEulerAngles.z, -PlaneXRotation * 4.2f, Time.deltaTime));
        }

        if (Compass != null)
        {
            Compass.transform.localRotation = Quaternion.Euler(new Vector3(Compass.transform.localRotation.x, Compass.transform.localRotation.y, -FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane].transform.eulerAngles.y));
        }
    }

    /// <summary>
    /// Recolours the low fuel indicator for the given state and returns early when no indicator is
    /// assigned. Full restores the colour captured in Awake.
    /// </summary>
    public void SetFuelState(CockpitManager.FuelStates State)
    {
        if (LowFuelIndicator == null)
        {
            return;
        }

        // Uses the renderer's own instance material, the same one whose colour was read in Awake.
        Material FuelIndicatorMat = LowFuelIndicator.GetComponent<Renderer>().material;

        switch (State)
        {
            case CockpitManager.FuelStates.Full:
                FuelIndicatorMat.SetColor("_Color", LowFuelInitialColor);
                break;

            case CockpitManager.FuelStates.Low:
                // Low shows orange (red 1, green 0.27) and Empty shows pure red.
                FuelIndicatorMat.SetColor("_Color", new Color(255f / 255f, 0.27f, 0f));
                break;

            case CockpitManager.FuelStates.Empty:
                FuelIndicatorMat.SetColor("_Color", new Color(255f / 255f, 0f, 0f));
                break;
        }
    }
}
