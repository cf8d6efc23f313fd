/*
 * Flies the trainer's training through GameRun scripts and checks its hints, the landing gear and
 * how the flight ends. StartTraining leads from the intro to the control choice. The first test
 * feeds FlyTraining one command at a time and reads the screen after each. The second test trains
 * another owned plane from its unlocked popup and checks the landing gear prompt near the island.
 * The third test crashes the trainer and checks the fail screen and the crash camera. It also
 * checks that a retry puts the plane, level and fuel back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TrainingTests
    {
        // From the intro: Play, the trainer's start button and the joystick choice.
        private static readonly string[] StartTraining =
        {
            "tap IntroPlay", "wait 2", "tap RightPlaneSelectButton", "wait 3"
        };

        // The training flight from the control choice to the stop in the landing zone.
        private static readonly string[] FlyTraining =
        {
            "tap SetButtonControls", "wait 1", "wait 34", "tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1", "drag Throttle 0 400", "wait 22",
            "press Joystick", "drag Joystick 0 -60", "wait 8", "release Joystick", "wait 26", "tap LandingGear", "wait 1",
            "press Joystick", "drag Joystick 0 60", "wait 4", "release Joystick", "wait 119",
            "press Joystick", "drag Joystick 0 60", "wait 1", "release Joystick", "wait 28",
            "press Joystick", "drag Joystick 0 -60", "wait 1", "release Joystick", "wait 2", "tap LandingGear", "wait 15",
            "drag Throttle 0 -400", "wait 30"
        };

        [Fact]
        public void TrainingFlightShowsItsHintsInOrderAndEndsTrained()
        {
            using (GameRun Run = GameRun.AtIntro())
            {
                Run.Do(StartTraining);
                Assert.Contains("screens: ControlSelection", Run.Look());
                // Hints are listed in the order they must appear. The while loop lets several show
                // on one screen, and a hint is counted only after all earlier ones were seen.
                string[] Hints =
                {
                    "welcome to", "red ignition switch", "lock switch", "throttle lever", "speedometer",
                    "safe altitude", "Raise the [c][FF0000]landing gear", "Lower the throttle", "training complete!"
                };
                int Next = 0;
                bool GearWentUp = false;
                foreach (string Command in FlyTraining)
                {
                    Run.Do(Command);
                    string Screen = Run.Look();
                    while (Next < Hints.Length && Screen.Contains(Hints[Next]))
                    {
                        Next++;
                    }
                    // The gear must be up at least once. Checking after every command catches this
                    // even though the gear is lowered again for the landing.
                    GearWentUp |= FlightManager.Instance.IsLandingGearDown == false;
                }
                Assert.Equal(Hints.Length, Next);
                Assert.True(GearWentUp);
                Assert.True(SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining);
                Assert.Contains("screens: LevelSelect, MessagePopup", Run.Look());
            }
        }

        [Fact]
        public void AnotherCockpitsTrainingAsksForTheLandingGearOnTheApproach()
        {
            using (GameRun Run = GameRun.Trained())
            {
                // Plane 3 has the default cockpit; an owned plane's training starts from its unlocked popup.
                SaveDataManager.Instance.PlaneInfo[3].IsOwned = true;
                Run.Do("tap IntroPlay", "wait 2", "tap Level0", "wait 2", "tap BriefContinue", "wait 2", "tap Plane3", "wait 1",
                    "tap RightPlaneSelectButton", "wait 2", "tap PlaneUnlockedPopupBox", "wait 35", "tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1",
                    "drag Throttle 0 400", "wait 22", "press Joystick", "drag Joystick 0 -60", "wait 8", "release Joystick", "wait 26", "tap LandingGear", "wait 125");
                string Screen = Run.Look();
                // The approach prompt is expected once the plane is within 3000 horizontal
                // distance of the destination. Up to 60 more one-second steps are allowed to get
                // there.
                for (int i = 0; i < 60 && DistanceFromDest.Instance.PlaneDistanceNoY >= 3000f; i++)
                {
                    Screen = Run.Do("wait 1", "look");
                }
                Assert.Contains("Approaching the island! [c][FF0000]Lower your landing gear", Screen);
                Assert.DoesNotContain("Lower your landing gear", Run.Do("tap LandingGear", "wait 1", "look"));
            }
        }

        [Fact]
        public void CrashingTheTrainingFlightShowsTheTrainingFailScreenWhileTheCrashCameraOrbitsTheTrainer()
        {
            using (GameRun Run = GameRun.AtIntro())
            {
                Run.Do(StartTraining);
                Vector3 Start = FlightManager.Instance.FlightHandlerList[0].transform.position;
                Run.Do("tap SetButtonControls", "wait 35", "tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1", "drag Throttle 0 400", "wait 20",
                    "press Joystick", "drag Joystick 0 -60", "wait 5", "release Joystick", "wait 8");
                // Holding the joystick pulled for 14 seconds ends in a crash. The output is kept
                // to check later that no exception was logged.
                string Crash = Run.Do("press Joystick", "drag Joystick 0 60", "wait 14");
                Assert.True(FlightManager.Instance.IsCrashed);
                Run.Do("wait 0.2");
                // 0.2 seconds after the crash, the follow camera must be within 300 of the plane.
                Assert.True((FlightManager.Instance.PlaneFollowCamera.transform.position - FlightManager.Instance.FlightHandlerList[0].transform.position).magnitude < 300f);
                string After = Run.Do("release Joystick", "wait 6");
                Assert.DoesNotContain("Exception", Crash + After);
                Assert.Contains("screens: TrainingFail", Run.Look());
                Assert.False(SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining);

                Run.Do("tap RetryLevel", "wait 3");
                Assert.Contains("screens: ControlSelection", Run.Look());
                // After the retry no level is active (-1), plane 0 is current, and the trainer is
                // within 1 of its start with fuel at 1.
                Assert.Equal(-1, LevelManager.Instance.ActiveLevelID);
                Assert.Equal(0, PlaneManager.Instance.CurrentPlane);
                Assert.True((FlightManager.Instance.FlightHandlerList[0].transform.position - Start).magnitude < 1f);
                Assert.Equal(1f, CockpitManager.Instance.GetActiveCockpitHandler().FuelLevel);
            }
        }
    }
}
