/*
 * Tests flying level 0 by sending typed commands to a trained player and reading back both the
 * printed screen text and the state of the game's singletons. Each test uses AtLevelZero to set up
 * a player with the chosen controls, level the simulated device and enter level 0. It then sends
 * tap, drag, press, wait and tilt commands in order and checks FlightManager, the first
 * FlightHandler, the active cockpit, SoundManager and ScoreJudgement. The order matters: the
 * throttle stays at 0 until the engine is started and the cabin door is locked. The state checked
 * late in a test builds on everything that came before it.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class FlightTests
    {
        /// <summary>
        /// Sets the tilt to 0 0 -1 before entering the level. This is the same reading the tilt
        /// test returns to between manoeuvres, so tilt controls start from that resting position.
        /// </summary>
        private static GameRun AtLevelZero(string Controls)
        {
            GameRun Run = GameRun.Trained(Controls);
            Run.Do("tilt 0 0 -1");
            return Run.EnterLevel(0);
        }

        /// <summary>
        /// Indexes SourceList by the enum's integer value, so the sources must be laid out in enum
        /// order. The result is true only while the clip is playing at that moment, which is why it
        /// is checked right after a short wait.
        /// </summary>
        private static bool Playing(SoundManager.SoundList Sound)
        {
            return SoundManager.Instance.SourceList[(int)Sound].isPlaying;
        }

        [Fact]
        public void CockpitSwitchesLeversAndTheJoystickFlyThePlaneWithItsInstruments()
        {
            using (GameRun Run = AtLevelZero("SetButtonControls"))
            {
                FlightManager Flight = FlightManager.Instance;
                FlightHandler Plane = Flight.FlightHandlerList[0];
                // Before the engine is on and the door is locked, dragging the throttle shows the
                // message and leaves the lever's vertical movement at 0.
                Assert.Contains("Engine needs to be started and the cabin doors needs to be locked", Run.Do("drag Throttle 0 400", "look"));
                Assert.Equal(0f, Lever_3DNGUI.Instance.PercentMovement.y);
                Run.Do("wait 3");

                Assert.Contains("Engine started!", Run.Do("tap EngineToggle", "look"));
                // EngineToggle flips the engine each time it is tapped, so a second tap one second
                // later stops it. EngineToggleSwitch turns it back on.
                Assert.Contains("Engine stopped!", Run.Do("wait 1", "tap EngineToggle", "look"));
                Assert.False(Flight.IsEngineStarted);
                Assert.Contains("Engine started!", Run.Do("wait 1", "tap EngineToggleSwitch", "look"));
                Assert.True(Flight.IsEngineStarted);
                Assert.Contains("Cabin door locked", Run.Do("tap DoorSwitch", "look"));
                Run.Do("tap SeatbeltsSwitch", "tap ComsSwitch", "tap BacklightsSwitch", "tap ElectricSwitch");
                Assert.True(Flight.IsSeatbeltActive && Flight.IsComsActive && Flight.IsBacklightEnabled);
                CockpitHandler Cockpit = CockpitManager.Instance.GetActiveCockpitHandler();
                Assert.True(Cockpit.Lights[Cockpit.GetLightIDByRef(CockpitManager.CockpitActionRefs.Seatbelts)].LightRenderer.enabled);
                Assert.False(Cockpit.Lights[Cockpit.GetLightIDByRef(CockpitManager.CockpitActionRefs.HighAlt)].LightRenderer.enabled);
                // After the single ElectricSwitch tap above, electric is off. The next tap below
                // turns it on and, with it, the cockpit camera.
                Assert.False(Flight.IsElectricEnabled);
                Assert.Contains("Voice comms radio", Run.Do("tap ElectricSwitch", "wait 4", "tap ChatterToggleSwitch", "look"));
                Assert.True(Flight.IsElectricEnabled && Flight.CockpitCamera.gameObject.activeSelf);
                Run.Do("tap SwitchCam2");
                // SwitchCam2 selects ActiveCameraID 1, so camera IDs are numbered from zero.
                Assert.Equal(1, Flight.CockpitCamera.GetComponent<CameraFollow>().ActiveCameraID);
                // The side view turns the camera to face the plane.
                Run.Do("tap SwitchCam3", "wait 1");
                UnityEngine.Transform Camera = Flight.CockpitCamera.transform;
                // A dot product above 0.95 between the camera's forward vector and the direction
                // to the look-at point means the angle is under about 18 degrees.
                Assert.True(UnityEngine.Vector3.Dot(Camera.forward, (Plane.PlaneCameraLookAtPos.position - Camera.position).normalized) > 0.95f);
                // A drag after a tap starts from where the tap left the lever.
                Run.Do("tap SwitchCam1", "tap DrivingGearLever", "wait 1", "drag DrivingGearLever 5 0");
                // The short sideways drag leaves the gear as it was. Only the second tap, after a
                // wait, sets it forward.
                Assert.False(Flight.IsDrivingGearForward);
                Run.Do("tap DrivingGearLever", "wait 1");
                Assert.True(Flight.IsDrivingGearForward);

                // Throttling back into the 0.1-0.5 band on the ground slows the engine at the slow-down rate.
                Run.Do("drag Throttle 0 400", "wait 10");
                // A 400-unit upward drag puts the lever at the top of its range, 1.
                Assert.Equal(1f, Lever_3DNGUI.Instance.PercentMovement.y);
                Assert.Contains("GROUNDED", Run.Look());
                // Joins the speed display's digit labels in SelfDigit order. The result must equal
                // the plane speed rounded and padded to three digits; for example, 7.6 gives
                // "008".
                string Speed = string.Concat(UnityEngine.Object.FindObjectsOfType<DisplaySpeed>().OrderBy(Digit => Digit.SelfDigit).Select(Digit => Digit.GetComponent<UILabel>().text));
                Assert.Equal(UnityEngine.Mathf.RoundToInt(Plane.PlaneSpeed).ToString("000"), Speed);
                Assert.NotEqual("000", Speed);
                Run.Do("drag Throttle 0 -200", "wait 1");
                // One second after dragging back from full, the engine percent sits in the
                // 0.45–0.66 range rather than at the lever's new position.
                Assert.InRange(Plane.EnginePercent, 0.45f, 0.66f);
                Run.Do("drag Throttle 0 400", "wait 12");
                // The fuel reading is taken before take-off so the climb can be shown to burn
                // fuel.
                float FuelBefore = CockpitManager.Instance.GetActiveCockpitHandler().FuelLevel;

                Run.Do("press Joystick", "drag Joystick 0 -60", "wait 5", "release Joystick", "wait 3");
                Assert.False(Flight.IsOnGround);
                // Pulling the stick back climbs, and GetPitchDegrees reports a nose-up attitude as
                // negative.
                Assert.True(Plane.GetPitchDegrees() < -3f);
                string Screen = Run.Look();
                // The screen shows altitude and the fuel percentage, each on a line of its own.
                Assert.Matches(new Regex(@"\n\d+ FT\n"), Screen);
                Assert.Matches(new Regex(@"\n\d+%\n"), Screen);
                Assert.True(CockpitManager.Instance.GetActiveCockpitHandler().FuelLevel < FuelBefore);
                // In the air, the gear lever shows the message and the driving gear stays forward.
                Assert.Contains("You can't change driving gear while not on the ground!", Run.Do("press DrivingGearLever", "release DrivingGearLever", "look"));
                Assert.True(Flight.IsDrivingGearForward);

                // The first tap raises the landing gear and plays GearUp. The second tap lowers it
                // and plays GearDown.
                Run.Do("tap LandingGearLever", "wait 1");
                Assert.False(Flight.IsLandingGearDown);
                Assert.True(Playing(SoundManager.SoundList.GearUp));
                Assert.False(Playing(SoundManager.SoundList.GearDown));
                Run.Do("tap LandingGearLever", "wait 1");
                Assert.True(Flight.IsLandingGearDown);
                Assert.True(Playing(SoundManager.SoundList.GearDown));

                Run.Do("press Joystick", "drag Joystick 40 0", "wait 3", "release Joystick");
                // Stick to the right gives a negative roll, and the heading turns to between 3 and
                // 90 degrees.
                Assert.True(Plane.GetRollDegrees() < -3f);
                Assert.InRange(Plane.transform.eulerAngles.y, 3f, 90f);

                // A long climb bleeds the speed: the stall stops the engine and keeps it off while the nose is up.
                Run.Do("press Joystick", "drag Joystick 0 -60", "wait 40");
                // Restarting during the stall shows the message instead, and the engine stays off
                // while the TooFast sound plays.
                Assert.Contains("Stalled! Lower your pitch and restart the engine!", Run.Do("tap EngineToggle", "wait 0.2", "look"));
                Assert.True(Plane.IsStalled && !Flight.IsEngineStarted && Playing(SoundManager.SoundList.TooFast));

            }
        }

        [Fact]
        public void APoweredDiveBelow2000FeetShowsTheFastDescentWarningBeforeTheCrash()
        {
            using (GameRun Run = AtLevelZero("SetButtonControls"))
            {
                // Takes off, climbs for 22 seconds, flies level for 8, then holds the nose down
                // for 16, so the dive is well under way before the loop starts.
                Run.Do("tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1", "drag Throttle 0 400", "wait 20",
                    "press Joystick", "drag Joystick 0 -60", "wait 22", "release Joystick", "wait 8", "press Joystick", "drag Joystick 0 60", "wait 16");
                Assert.DoesNotContain("dropping altitude", Run.Look());
                StringBuilder Dive = new StringBuilder();
                // Polls in half-second steps, up to 40 times (20 seconds), and stops at the crash.
                // Every look is kept, so a warning shown only briefly still ends up in Dive.
                for (int i = 0; i < 40 && !FlightManager.Instance.IsCrashed; i++)
                {
                    Dive.Append(Run.Do("wait 0.5", "look"));
                }
                Assert.True(FlightManager.Instance.IsCrashed);
                Assert.Contains("Warning! You are dropping altitude quickly!", Dive.ToString());
            }
        }

        [Fact]
        public void TiltFliesAndTheLowAltitudeTerrainAndFuelWarningsAppearWhenTheirConditionsHold()
        {
            using (GameRun Run = AtLevelZero("SetTiltControls"))
            {
                FlightManager Flight = FlightManager.Instance;
                FlightHandler Plane = Flight.FlightHandlerList[0];
                // The tilt reading with -0.3 on the second axis pitches up for 1.5 seconds before
                // the device returns to the resting reading.
                Run.Do("tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1", "drag Throttle 0 400", "wait 20", "tilt 0 -0.3 -0.95", "wait 1.5", "tilt 0 0 -1");
                Assert.False(Flight.IsOnGround);
                Assert.True(Plane.GetPitchDegrees() < -1f);

                // Gear up this low: the low-altitude warning, and low flying is scored.
                string Screen = Run.Do("tap LandingGear", "wait 4", "look");
                Assert.Contains("Low Altitude! (Pull up or lower landing gear now)", Screen);
                Assert.True(ScoreJudgement.Instance.TotalLowFlightTime > 0f);

                // Gear down, then tilt right toward the ridge along the route; a steep bank with the
                // seatbelts on is not steady flight.
                Run.Do("tap SeatbeltsSwitch", "wait 1");
                // Takes a snapshot of the steady-flight tally so that only the growth during the
                // steep bank is measured.
                float Steady = ScoreJudgement.Instance.NoTurnWithSeatbelt;
                Run.Do("tap LandingGear", "tilt 0.5 0 -0.9", "wait 8");
                Assert.True(Plane.GetRollDegrees() < -10f);
                Assert.True(Plane.transform.eulerAngles.y > 15f);
                Assert.Contains("Terrain collision warning!", Run.Do("look"));
                // Over 8 seconds of banking, the tally grows by less than 2.
                Assert.True(ScoreJudgement.Instance.NoTurnWithSeatbelt - Steady < 2f);

                // A device held face down for a while reads normally again once it is level.
                Run.Do("tilt 0 0.3 0.5", "wait 3", "tilt 0 0 -1", "wait 1");
                // One second after returning level, the smoothed angle is back within ±0.1.
                Assert.InRange(AccelerometerManager.Instance.RawSmoothedAngle.y, -0.1f, 0.1f);

                // Out of fuel: the engine stops and the priority-15 message stays for its time.
                CockpitManager.Instance.SetFuelLevel(0.0001f);
                Screen = Run.Do("tilt 0 0 -1", "wait 1", "look");
                Assert.Contains("You're out of fuel!", Screen);
                Assert.False(Flight.IsEngineStarted);
                // A restart attempt is blocked. While the out-of-fuel message has priority,
                // "Engine started!" does not replace it.
                Screen = Run.Do("tap EngineToggle", "wait 1", "look");
                Assert.Contains("You're out of fuel!", Screen);
                Assert.DoesNotContain("Engine started!", Screen);
                // Five seconds later the out-of-fuel message has expired.
                Assert.DoesNotContain("You're out of fuel!", Run.Do("wait 5", "look"));
            }
        }
    }
}
