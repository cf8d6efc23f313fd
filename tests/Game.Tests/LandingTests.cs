/*
 * Tests how a level ends: landing, crashing, skipping and quitting. It drives the game through
 * GameRun with scripted flights kept as command arrays that are passed straight to Do.
 * FlyLevelZero lands in the zone and Dive flies into the ground. The checks read the end screens,
 * the save data in SaveDataManager and the ad log lines the game prints. Fails count across the
 * session, including those after a retry, and that count decides when an interstitial is
 * requested. The boss-level test starts from a save built by SavedGame.Make instead of a fresh
 * player.
 */
using Xunit;

namespace Game.Tests
{
    public class LandingTests
    {
        // Level 0 from take-off to a stop in the landing zone.
        private static readonly string[] FlyLevelZero =
        {
            "tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1", "drag Throttle 0 400", "wait 20",
            "press Joystick", "drag Joystick 0 -60", "wait 4", "release Joystick", "tap LandingGear", "tap ComsSwitch", "wait 10", "tap ComsSwitch", "wait 22",
            "press Joystick", "drag Joystick 0 60", "wait 3", "release Joystick", "wait 27",
            "tap LandingGear", "press Joystick", "drag Joystick 0 -60", "wait 1.5", "release Joystick", "drag Throttle 0 -400", "wait 20"
        };

        // Take off, climb a little, then push the nose down into the ground.
        private static readonly string[] Dive =
        {
            "tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1", "drag Throttle 0 400", "wait 20",
            "press Joystick", "drag Joystick 0 -60", "wait 5", "release Joystick", "wait 8", "press Joystick", "drag Joystick 0 60", "wait 14",
            "release Joystick", "wait 6"
        };

        [Fact]
        public void LandingInTheZoneShowsThePassScreenAndSavesCoinsStarsAndTheNextLevel()
        {
            using (GameRun Run = GameRun.Trained().EnterLevel(0))
            {
                string Flight = Run.Do(FlyLevelZero);
                // The pass screen is opened during the scripted flight itself, before any further
                // look.
                Assert.Contains("OpenScreen Pass", Flight);
                string Screen = Run.Look();
                Assert.Contains("screens: Pass", Screen);
                Assert.Contains("Stars Unlocked!", Screen);
                Assert.Contains("(Score: ", Screen);
                Assert.Contains("Passenger comments:", Screen);
                // A pass at level 0 shows passenger comments but no co-pilot feedback.
                Assert.DoesNotContain("Co-pilot feedback:", Screen);
                Assert.Contains("Extremely friendly pilot", Screen);
                Assert.True(SaveDataManager.Instance.LevelInfo[0].HasCompleted);
                Assert.True(SaveDataManager.Instance.LevelInfo[0].StarsUnlocked >= 1);
                int Earned = SaveDataManager.Instance.LevelInfo[0].TotalMoneyEarned;
                Assert.True(Earned >= 500);
                // The money line must show the exact amount the save recorded, which is at least
                // 500.
                Assert.Contains("+:space:[459F49]$[-]:space:" + Earned, Screen);

                // A pass asks for an interstitial on the way back to the menu (none during the flight).
                Assert.DoesNotContain("AdMob: interstitial", Flight);
                // Returning to the menu both requests and shows an interstitial.
                string Back = Run.Do("tap CompleteReturnToMenu", "wait 2");
                Assert.Contains("AdMob: interstitial requested", Back);
                Assert.Contains("AdMob: interstitial shown", Back);
                Screen = Run.Look();
                Assert.Contains("screens: LevelSelect", Screen);
                // Takes the level list between "cedar valley" and "harbor point" and checks it
                // contains no "locked", which shows the next level is open. This relies on both
                // names appearing, in that order.
                int Cedar = Screen.IndexOf("cedar valley");
                Assert.DoesNotContain("locked", Screen.Substring(Cedar, Screen.IndexOf("harbor point") - Cedar));
            }
        }

        [Fact]
        public void CrashesEndOnTheFailScreenAndRetryFliesTheSameLevelWithAnInterstitialEveryThirdFail()
        {
            using (GameRun Run = GameRun.Trained().EnterLevel(0))
            {
                // 5.5 km to go in the trainer: the fuel is measured from the spawn point, not from the hangar.
                Assert.Contains("\n61%\n", Run.Look());
                // Keeps the starting fuel to compare after the retry.
                float StartFuel = CockpitManager.Instance.GetActiveCockpitHandler().FuelLevel;
                // Never lifting off: the runway ends at the water.
                string Roll = Run.Do("tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1", "drag Throttle 0 400", "wait 80");
                // The water-crash sound plays straight away, before the fail screen opens.
                Assert.True(SoundManager.Instance.SourceList[(int)SoundManager.SoundList.WaterCrash].isPlaying);
                Run.Do("wait 5");
                string Screen = Run.Look();
                Assert.Contains("screens: Fail", Screen);
                Assert.Contains("Crashed!", Screen);
                Assert.Contains("Only Sea Planes can land on the water safely", Screen);
                // This first crash is recorded as one fail for level 0.
                Assert.Equal(1, SaveDataManager.Instance.LevelInfo[0].TotalFails);

                Run.Do("tap RetryLevel", "wait 3");
                Assert.Equal(LevelManager.PlayerLevelStates.Ingame, LevelManager.Instance.ActiveLevelState);
                Assert.Equal(0, LevelManager.Instance.ActiveLevelID);
                Assert.Equal(0, PlaneManager.Instance.CurrentPlane);
                // A z position under 10 puts the plane back at the spawn point.
                Assert.True(FlightManager.Instance.FlightHandlerList[0].transform.position.z < 10f);
                // Nor from where the crash left the plane.
                Assert.Equal(StartFuel, CockpitManager.Instance.GetActiveCockpitHandler().FuelLevel);

                // Body first into the ground; this is the third fail of the session (the retry counts).
                string Crash = Run.Do(Dive);
                Assert.Contains("screens: Fail", Run.Look());
                // No crash so far requested an ad. The interstitial comes with the retry tap after
                // the third fail, not with the crash.
                Assert.DoesNotContain("AdMob: interstitial requested", Roll + Crash);
                Assert.Contains("AdMob: interstitial requested", Run.Do("tap RetryLevel", "wait 1"));

                // The other way off the Fail screen: asked first, then level select.
                Run.Do(Dive);
                // Quitting from the fail screen asks first, the same as quitting from the pause
                // screen.
                Assert.Contains("Quit to menu?", Run.Do("tap QuitLevelToMenu", "wait 1", "look"));
                Run.Do("tap QuestionPopupYes", "wait 2");
                Assert.Contains("screens: LevelSelect", Run.Look());
            }
        }

        [Fact]
        public void ABossLevelFailedFiveTimesOffersASkipThatCompletesIt()
        {
            // Level 9 (a boss level) open after levels 0-8, failed four times, and the cash for the Cessna it needs.
            string DataPath = SavedGame.Make(Save =>
            {
                SavedGame.Complete(Save, 3, 0, 1, 2, 3, 4, 5, 6, 7, 8);
                // Four earlier fails make the coming crash the fifth.
                Save.LevelInfo[9].TotalFails = 4;
                Save.CoinInfo = 1000;
            });
            using (GameRun Run = GameRun.Trained(DataPath: DataPath))
            {
                // Closes a popup on level select, confirms the plane purchase, skips the unlock
                // popup and closes its message, then selects the plane again to enter level 9.
                Run.Do("tap IntroPlay", "wait 2", "tap CloseMessagePopup", "wait 1", "tap Level9", "wait 2", "tap BriefContinue", "wait 2",
                    "tap RightPlaneSelectButton", "wait 1", "tap QuestionPopupYes", "wait 2", "tap PlaneUnlockedPopupBoxSkip", "wait 1", "tap CloseMessagePopup", "wait 1",
                    "tap RightPlaneSelectButton", "wait 5");
                Assert.Equal(9, LevelManager.Instance.ActiveLevelID);
                Run.Do(Dive);
                string Screen = Run.Look();
                // The screen text is passed as the failure message so a failed run shows what was
                // on screen.
                Assert.True(Screen.Contains("screens: Fail, QuestionPopup"), Screen);
                Assert.Contains("Skip this level?", Screen);
                Assert.False(SaveDataManager.Instance.LevelInfo[9].HasCompleted);
                Run.Do("tap QuestionPopupYes", "wait 2");
                // Answering yes marks level 9 completed without a landing.
                Assert.True(SaveDataManager.Instance.LevelInfo[9].HasCompleted);
            }
        }

        [Fact]
        public void QuitToMenuAsksFirstThenReturnsToLevelSelectWithTheTimePlayedSaved()
        {
            using (GameRun Run = GameRun.Trained().EnterLevel(0))
            {
                // Twenty seconds in the level before pausing gives the time-played tally something
                // to save.
                Run.Do("tap EngineToggle", "wait 20", "tap Pause", "wait 1");
                Assert.Contains("screens: PauseScreen", Run.Look());
                Run.Do("tap QuitLevelToMenu", "wait 1");
                string Screen = Run.Look();
                Assert.Contains("QuestionPopup", Screen);
                Assert.Contains("Quit to menu?", Screen);
                // The question popup alone does not leave the level.
                Assert.Equal(LevelManager.PlayerLevelStates.Ingame, LevelManager.Instance.ActiveLevelState);
                Run.Do("tap QuestionPopupYes", "wait 2");
                Assert.Contains("screens: LevelSelect", Run.Look());
                // The quit saves the in-level time, which is at least 15 seconds after the
                // 20-second wait.
                Assert.True(SaveDataManager.Instance.LevelInfo[0].TotalTimePlayed >= 15f);
            }
        }
    }
}
