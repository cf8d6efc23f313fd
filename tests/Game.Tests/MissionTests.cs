using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Free flight and its rings, and the special missions: waypoints (19), cargo (14), fire (4),
    // and the stages of levels 9, 12, 24, 34 and 39.
    public class MissionTests
    {
        // A player who has finished training and every level (saved through the game's own save
        // code, read back on a new start), owns the planes the special missions allow, and has
        // collected the given number of rings; on the intro screen.
        private static GameRun Veteran(int Rings = 0)
        {
            string DataPath;
            using (GameRun First = GameRun.AtIntro())
            {
                DataPath = First.DataPath;
                SaveDataManager Save = SaveDataManager.Instance;
                foreach (PlaneDataStore Plane in Save.PlaneInfo)
                {
                    Plane.HasCompletedTraining = true;
                }
                foreach (int Owned in new[] { 1, 2, 3, 7, 9, 10 })
                {
                    Save.PlaneInfo[Owned].IsOwned = true;
                }
                for (int i = 0; i < 40; i++)
                {
                    Save.LevelInfo[i].HasCompleted = true;
                    Save.LevelInfo[i].StarsUnlocked = 1;
                }
                Save.PlayerAnalytics.TotalRingsCollected = Rings;
                Save.SaveData();
                First.Do("quit");
            }
            GameRun Run = new GameRun(DataPath);
            Run.Do("wait 5", "tap Options", "wait 1", "tap SetButtonControls", "wait 1", "tap Back", "wait 1");
            return Run;
        }

        // Engine, door lock, full throttle down the runway until the wheels lift.
        private static readonly string[] TakeOff = { "tap EngineToggle", "wait 1", "tap DoorSwitch", "wait 1", "drag Throttle 0 400", "wait 20" };

        // Pulls the nose up for some seconds, lets go (the plane holds that pitch) and raises the gear.
        private static string[] Climb(int Seconds)
        {
            return new[] { "press Joystick", "drag Joystick 0 -60", "wait " + Seconds, "release Joystick", "tap LandingGear" };
        }

        // Pushes the nose down for some seconds and lets go.
        private static readonly string[] Descend = { "press Joystick", "drag Joystick 0 60", "wait 4", "release Joystick" };

        // Gear down, a last pull before touchdown, throttle back and roll to a stop.
        private static readonly string[] Touchdown =
        {
            "tap LandingGear", "press Joystick", "drag Joystick 0 -60", "wait 1.5", "release Joystick", "drag Throttle 0 -400", "wait 20"
        };

        private static string Fly(GameRun Run, params string[][] Parts)
        {
            string Said = string.Empty;
            foreach (string[] Part in Parts)
            {
                Said += Run.Do(Part);
            }
            return Said;
        }

        // From the intro through the level select, the brief and the plane select into the level.
        private static string Enter(GameRun Run, int Level, int Plane)
        {
            string Said = Run.Do("tap IntroPlay", "wait 1", "tap Level" + Level, "wait 1", "tap BriefContinue", "wait 1",
                "tap Plane" + Plane, "wait 1", "tap RightPlaneSelectButton", "wait 2");
            // The level's opening hints pause the game while they show.
            for (int i = 0; i < 40 && Time.timeScale == 0f; i++)
            {
                Said += Run.Do("wait 1");
            }
            return Said;
        }

        private static FlightHandler Flown
        {
            get { return FlightManager.Instance.FlightHandlerList[PlaneManager.Instance.CurrentPlane]; }
        }

        // Puts the plane at a spot (through the game's own SetPlanePosition) and lets the physics run.
        private static string Touch(GameRun Run, Vector3 At, float Seconds = 0.1f)
        {
            Flown.SetPlanePosition(At, Quaternion.identity);
            Flown.SelfRigidbody.velocity = Vector3.zero;
            // Not a fall: the plane's falling speed is measured from the last height it flew at.
            FlightManager.Instance.FixedAltitude = At.y;
            return Run.Do("wait " + Seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "look");
        }

        private static LevelDataHandler Level
        {
            get { return FlightManager.Instance.LoadedLevelPrefab; }
        }

        // Flies as a player watching the heading and the altimeter: each quarter second the held stick
        // steers back to the line x = Line on a heading of 0 or 180 (Bias: a steady push to one side) and
        // pitches towards a height, until the plane passes Z or stops.
        private static string FlyTo(GameRun Run, float Z, float Height, float Heading = 0f, float Bias = 0f, float Line = 0f)
        {
            string Said = Run.Do("press Joystick");
            int StickX = 0;
            int StickY = 0;
            float Way = Heading == 0f ? 1f : -1f;
            for (int i = 0; i < 2000 && FlightManager.Instance.IsControllable && (Z - Flown.transform.position.z) * Way > 0f
                && !(FlightManager.Instance.IsOnGround && Flown.PlaneSpeed < 1f); i++)
            {
                Transform Plane = Flown.transform;
                float Off = Mathf.Clamp((Plane.position.x - Line) * Way / 20f, -45f, 45f);
                int X = Mathf.RoundToInt(Mathf.Clamp(Bias - 10f * (Mathf.DeltaAngle(Heading, Plane.eulerAngles.y) + Off), -60f, 60f));
                float Climb = Mathf.Clamp((Height - Plane.position.y) / 15f, -12f, 15f);
                float Pitch = Mathf.Clamp(Climb + 1.5f * (Climb - Flown.SelfRigidbody.velocity.y), -15f, 15f);
                int Y = Mathf.RoundToInt(Mathf.Clamp(-15f * (Pitch + Flown.GetPitchDegrees()), -60f, 60f));
                Said += Run.Do("drag Joystick " + (X - StickX) + " " + (Y - StickY), "wait 0.25");
                StickX = X;
                StickY = Y;
            }
            return Said + Run.Do("release Joystick");
        }

        // Waits until the screen shows a text, at most some seconds.
        private static string Until(GameRun Run, string Text, int Seconds)
        {
            string Screen = Run.Look();
            for (int i = 0; i < Seconds && !Screen.Contains(Text); i++)
            {
                Screen = Run.Do("wait 1", "look");
            }
            return Screen;
        }

        [Fact]
        public void FreeFlightPlacesItsRingsAndCountsAndSavesTheOnesFlownThrough()
        {
            string DataPath;
            int Collected;
            using (GameRun Run = Veteran())
            {
                DataPath = Run.DataPath;
                Enter(Run, 3, 0);
                Assert.Contains("[4BAC4E]Entering[-] Free Flight", Run.Look());
                Assert.Equal(99, LevelManager.Instance.CollectableRings.Count);
                Assert.Equal(3, LevelManager.Instance.StartingCollectableRings.Count);
                Assert.Empty(Level.Collectables);

                // The first runway ring stands on the take-off run; its popups hold the game until closed.
                string Screen = Run.Do(TakeOff) + Run.Look();
                Assert.Contains("screens: MessagePopup, RingPopup", Screen);
                Assert.Contains("free flight rings", Screen);
                Assert.Contains("1 / 25", Screen);
                Assert.Empty(LevelManager.Instance.StartingCollectableRings);
                Assert.Contains(":ring: [FFFFFF]1 / 100[-]", Screen);
                Run.Do("tap CloseMessagePopup", "tap CloseRingPopup", "wait 1");

                // The climb ahead passes through the line of rings.
                Fly(Run, Climb(4), new[] { "wait 30" });
                Collected = SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected;
                Assert.True(Collected >= 3, "rings: " + Collected);
                Assert.DoesNotContain("RingPopup", Run.Look());
                Collected = SaveDataManager.Instance.PlayerAnalytics.TotalRingsCollected;
                Assert.Equal(100 - Collected, LevelManager.Instance.CollectableRings.FindAll(Ring => Ring.activeSelf).Count);
                Run.Do("quit");
            }
            using (GameRun Again = new GameRun(DataPath))
            {
                Again.Do("wait 5");
                Assert.Contains(":ring: [FFFFFF]" + Collected + " / 100[-]", Again.Look());
                Assert.Contains(Collected + " / 25", Again.Do("tap RingTotalClicked", "look"));
                Again.Do("tap CloseRingPopup");
                Enter(Again, 3, 0);
                Assert.Equal(100 - Collected, LevelManager.Instance.CollectableRings.Count);
                Assert.Empty(LevelManager.Instance.StartingCollectableRings);
            }
        }

        [Theory]
        [InlineData(24, "25 rings collected!", 30000)]
        [InlineData(99, "100 rings collected!", 0)]
        [InlineData(60, null, 0)]
        public void RingMilestonesGiveTheirRewardWithTheRingPopup(int Before, string Title, int Reward)
        {
            using (GameRun Run = Veteran(Before))
            {
                Enter(Run, 3, 0);
                Assert.Equal(100 - Before, LevelManager.Instance.CollectableRings.Count);
                Assert.Empty(LevelManager.Instance.StartingCollectableRings);
                int Coins = SaveDataManager.Instance.CoinInfo;

                // The rule, not the flight: the ring reaches the plane's own collision handler.
                Flown.PlaneCollisionEnter(LevelManager.Instance.CollectableRings[0]);
                string Screen = Run.Do("wait 0.1", "look");
                Assert.Contains("Ring collected! (" + (Before + 1) + " / 100)", Screen);
                Assert.Equal(Coins + Reward, SaveDataManager.Instance.CoinInfo);
                Assert.Equal(Before == 99, SaveDataManager.Instance.PlaneInfo[5].IsOwned);
                if (Title == null)
                {
                    Assert.DoesNotContain("RingPopup", Screen);
                    return;
                }
                Assert.Contains("screens: MessagePopup, RingPopup", Screen);
                Assert.Contains(Title, Screen);
                Assert.Equal((Before + 1) / 25, Screen.Split("Earned!").Length - 1);
                Assert.Contains(Math.Min(Before + 1, 25) + " / 25", Screen);
            }
        }

        [Fact]
        public void WaypointsFlownThroughInOrderAndTheBonusStarLeadToALandingWithAnExtraStar()
        {
            using (GameRun Run = Veteran())
            {
                Enter(Run, 19, 0);
                var Points = Level.Waypoints;
                Assert.Equal(4, Points.Count);
                AudioSource Chime = SoundManager.Instance.SourceList[(int)SoundManager.SoundList.WaypointCollected];

                string Said = Fly(Run, TakeOff, Climb(5), new[] { "wait 32" }, Descend, new[] { "wait 43" }, Touchdown);
                Assert.All(Points, Point => Assert.Equal(WaypointHandler.WaypointStates.Collected, Point.WaypointState));
                Assert.Equal(1.5f, Chime.pitch, 3);
                Assert.False(Level.Collectables[0].gameObject.activeSelf);
                string Screen = Run.Look();
                Assert.Contains("screens: Pass", Screen);
                Assert.Contains("Bonus star collected but", Screen);
                Assert.Equal(2, SaveDataManager.Instance.LevelInfo[19].StarsUnlocked);
            }
        }

        [Fact]
        public void OnlyTheActiveWaypointCountsAndAllMustBeCollectedBeforeTheLandingCounts()
        {
            using (GameRun Run = Veteran())
            {
                Enter(Run, 19, 0);
                var Points = Level.Waypoints;
                AudioSource Chime = SoundManager.Instance.SourceList[(int)SoundManager.SoundList.WaypointCollected];

                // Hits reach the level through the plane's own collision handler: an inactive or an
                // already collected waypoint does not count.
                Flown.PlaneCollisionEnter(Points[2].gameObject);
                Assert.Equal(WaypointHandler.WaypointStates.Inactive, Points[2].WaypointState);
                Flown.PlaneCollisionEnter(Points[0].gameObject);
                Assert.Equal(WaypointHandler.WaypointStates.Active, Points[1].WaypointState);
                Assert.Equal(Points[1].transform.position, FlightManager.Instance.CurrentTargetDestination);
                Assert.Equal(1.125f, Chime.pitch, 3);
                Flown.PlaneCollisionEnter(Points[0].gameObject);
                Flown.PlaneCollisionEnter(Points[1].gameObject);
                Flown.PlaneCollisionEnter(Points[2].gameObject);
                Assert.False(Level.HasCollectedAllWaypoints());
                Assert.Equal(1.375f, Chime.pitch, 3);

                // Landing with a waypoint missed does not complete the level.
                Touch(Run, Level.GoalPositions[0].position + new Vector3(0f, 3f, 0f), 2f);
                Assert.DoesNotContain("Pass", Run.Look());
                Flown.PlaneCollisionEnter(Points[3].gameObject);
                Assert.True(Level.HasCollectedAllWaypoints());
                Assert.Equal(Level.GoalPositions[0].position, FlightManager.Instance.CurrentTargetDestination);
            }
        }

        [Fact]
        public void CargoDropsLandInTheirZonesOneAfterAnotherToComplete()
        {
            using (GameRun Run = Veteran())
            {
                Enter(Run, 14, 9);
                Assert.Contains("Total Units: [55DDDD]3[-]", Run.Look());
                Assert.Contains("Cargo door must be opened to drop cargo!", Run.Do("tap DoorSwitch", "tap DropCargo", "look"));
                Run.Do("tap DoorSwitch");
                Fly(Run, TakeOff, Climb(4), new[] { "wait 15", "tap DoorSwitch" });
                for (int i = 0; i < 3; i++)
                {
                    Transform Zone = Level.GoalPositions[i];
                    Assert.Equal(Zone.position, FlightManager.Instance.CurrentTargetDestination);
                    Assert.Contains("Cargo dropped!", Run.Do("tap DropCargo", "look"));
                    Run.Do("wait 8");
                    Assert.False(Zone.gameObject.activeSelf);
                }
                Assert.Equal(0, JeepDropManager.Instance.TotalCargo);
                Assert.Contains("screens: Pass", Run.Look());
            }
        }

        [Fact]
        public void CargoMissedFarFromItsZoneFailsAndOnlyOneFallsAtATime()
        {
            using (GameRun Run = Veteran())
            {
                Enter(Run, 14, 9);
                Touch(Run, Level.GoalPositions[0].position + new Vector3(0f, 150f, -4000f), 0.05f);
                Run.Do("tap DropCargo");
                Assert.Contains("Wait for the previous cargo to land before dropping more!", Run.Do("tap DropCargo", "look"));
                Assert.Equal(2, JeepDropManager.Instance.TotalCargo);
                string Screen = Touch(Run, new Vector3(0f, 3.2f, 300f), 6f);
                Assert.Contains("screens: Fail", Screen);
                Assert.Contains("Level Failed", Screen);
                Assert.Contains("JeepMissed", Screen);
            }
        }

        [Fact]
        public void FireLevelWaterPutsOutEachFireInTurnAndTheLastCompletes()
        {
            using (GameRun Run = Veteran())
            {
                Enter(Run, 4, 7);
                FireManager Fires = FireManager.Instance;
                Assert.Equal(3, Fires.FireList.Count);
                Assert.Equal(Fires.FireList[0].transform.position, FlightManager.Instance.CurrentTargetDestination);
                Assert.Contains("WATER - 100%", Run.Look());
                Fly(Run, TakeOff, Climb(4), new[] { "wait 14", "tap WaterLever", "wait 2" });
                Assert.True(WaterSprayerManager.Instance.IsSpraying);
                Assert.Contains("WATER - 90%", Run.Look());
                // Flying on over the three fires puts them out in turn; the last completes the level.
                string Screen = string.Empty;
                for (int i = 0; i < 3; i++)
                {
                    for (int s = 0; s < 10 && Fires.FireList[i].activeSelf; s++)
                    {
                        Screen = Run.Do("wait 0.5", "look");
                    }
                    Assert.False(Fires.FireList[i].activeSelf);
                    if (i < 2)
                    {
                        Assert.Contains("Fire has been extinguished!", Screen);
                        Assert.Equal(Fires.FireList[i + 1].transform.position, FlightManager.Instance.CurrentTargetDestination);
                    }
                }
                Assert.Contains("screens: Pass", Run.Look());
            }
        }

        [Fact]
        public void WaterTankDrainsStopsWhenEmptyRefillsOnWaterAndPutsOutOnlyTheNextFire()
        {
            using (GameRun Run = Veteran())
            {
                Enter(Run, 4, 7);
                // A drag after the tap starts from the open lever and keeps it open.
                Run.Do("tap WaterLever", "wait 1", "drag WaterLever 0 5", "wait 3.8");
                Assert.True(WaterSprayerManager.Instance.IsSpraying);
                Run.Do("tap WaterLever", "wait 2");
                Assert.False(WaterSprayerManager.Instance.IsSpraying);
                Assert.Contains("WATER - 75%", Run.Look());
                Run.Do("tap WaterLever", "wait 16");
                Assert.False(WaterSprayerManager.Instance.IsSpraying);
                Run.Do("tap WaterLever", "tap WaterLever");
                Assert.False(WaterSprayerManager.Instance.IsSpraying);

                GameObject Water = GameObject.FindGameObjectWithTag("Water");
                Touch(Run, Water.transform.position + new Vector3(0f, 3.5f, 0f), 4f);
                Assert.False(FlightManager.Instance.IsCrashed);
                Assert.InRange(WaterSprayerManager.Instance.WaterLevel, 0.15f, 0.25f);

                // Water on the second fire before the first leaves it burning; the first goes out.
                FireManager Fires = FireManager.Instance;
                Run.Do("tap WaterLever", "tap WaterLever");
                Assert.True(WaterSprayerManager.Instance.IsSpraying);
                Touch(Run, Fires.FireList[1].transform.position + new Vector3(0f, 150f, 0f), 0.5f);
                Assert.True(Fires.FireList[1].activeSelf);
                Assert.Equal(0, Fires.TotalFiresPutOut);
                Touch(Run, Fires.FireList[0].transform.position + new Vector3(0f, 150f, 0f), 0.5f);
                Assert.False(Fires.FireList[0].activeSelf);
                Assert.Equal(1, Fires.TotalFiresPutOut);
            }
        }

        [Fact]
        public void SecondDestinationsOfLevels9And12AndTheWrongAirportAndEngineFailureOf39()
        {
            string[] Land = Touchdown[..^1];
            using (GameRun Run = Veteran())
            {
                // 9: stopping at the first airport sends the GPS on to the second, where landing completes.
                Enter(Run, 9, 2);
                Fly(Run, TakeOff, Climb(5), new[] { "wait 32" }, Descend, new[] { "wait 43" }, Touchdown);
                Assert.False(Level.GoalPositions[0].parent.gameObject.activeSelf);
                Assert.Equal(Level.GoalPositions[1].position, FlightManager.Instance.CurrentTargetDestination);
                Assert.DoesNotContain("screens: Pass", Run.Look());
                Fly(Run, new[] { "drag Throttle 0 400", "wait 20" }, Climb(3),
                    new[] { "wait 5", "press Joystick", "drag Joystick 0 60", "wait 3", "release Joystick", "wait 22" }, Touchdown);
                Assert.Contains("screens: Pass", Run.Look());
            }
            using (GameRun Run = Veteran())
            {
                // 12: 5000 out the weather turns the plane back to the home runway. It flies out on a line
                // 2900 left of the runway's (the width of a full-stick turn), so that a right turn back ends on it.
                Enter(Run, 12, 2);
                Run.Do("wait 5");
                Assert.False(Level.GoalPositions[1].gameObject.activeSelf);
                float Home = Level.GoalPositions[1].position.z;
                Run.Do(TakeOff);
                FlyTo(Run, 4300f, 150f, 0f, 0f, -2900f);
                Assert.Contains("way too dangerous to fly in!", Run.Look());
                Assert.False(Level.GoalPositions[0].gameObject.activeSelf);
                Assert.True(Level.GoalPositions[1].gameObject.activeSelf);
                Assert.Equal(Level.GoalPositions[1].position, FlightManager.Instance.CurrentTargetDestination);
                Run.Do("press Joystick", "drag Joystick 60 0", "wait 10", "release Joystick");
                FlyTo(Run, Home + 2600f, 150f, 180f);
                FlyTo(Run, Home + 800f, 8f, 180f);
                Run.Do("drag Throttle 0 -400");
                FlyTo(Run, Home - 900f, 0f, 180f);
                Assert.Contains("screens: Pass", Run.Look());
            }
            using (GameRun Run = Veteran())
            {
                // 39: the first airport is the wrong one; near the right one the engine fails, and any landing completes.
                Enter(Run, 39, 10);
                Vector3 Right = Level.GoalPositions[1].position;
                Fly(Run, TakeOff, Climb(5), new[] { "wait 32" }, Descend, new[] { "wait 43" }, Land);
                string Screen = Until(Run, "wrong airport", 20);
                Assert.Contains("wrong airport", Screen);
                Assert.DoesNotContain("screens: Pass", Screen);
                Assert.Equal(Right, FlightManager.Instance.CurrentTargetDestination);
                Assert.False(FlightManager.Instance.IsMalfunctionActive);
                // Up again: more than 6000 out the engine still runs, within 6000 it fails.
                Fly(Run, new[] { "wait 10", "drag Throttle 0 400", "wait 20" }, Climb(2));
                Assert.False(FlightManager.Instance.IsMalfunctionActive);
                Assert.Contains("Engine Malfunction!", Until(Run, "Engine Malfunction!", 30));
                Assert.True(SoundManager.Instance.SourceList[(int)SoundManager.SoundList.FireAlarm].isPlaying);
                // Holding the stick left against the pull of the failing engine, the plane sinks onto the ground.
                Run.Do("press Joystick", "drag Joystick -50 0");
                Assert.Contains("screens: Pass", Until(Run, "screens: Pass", 40));
            }
        }

        [Fact]
        public void SmokeLevelStartsInTheAirWithGearUpFullThrottleAndTheAlarm()
        {
            using (GameRun Run = Veteran())
            {
                Enter(Run, 34, 3);
                FlightManager Flight = FlightManager.Instance;
                Assert.False(Flight.IsOnGround);
                Assert.True(Flight.Altitude > 500f);
                Assert.Equal(1f, Lever_3DNGUI.Instance.PercentMovement.y);
                Assert.False(Flight.IsLandingGearDown);
                Assert.True(Flight.IsMalfunctionActive);
                Assert.True(SoundManager.Instance.SourceList[(int)SoundManager.SoundList.FireAlarm].isPlaying);
                Assert.Equal(Level.GoalPositions[0].position, Flight.CurrentTargetDestination);

                // The engine switch's first start has stopped the engine: started again, the plane glides down
                // to the runway with the stick held left against the smoking engine's pull, and lands.
                float Runway = Level.GoalPositions[0].position.z;
                Run.Do("tap EngineToggle", "wait 1");
                FlyTo(Run, Runway - 1200f, 10f, 0f, -50f);
                Run.Do("tap LandingGear", "drag Throttle 0 -400");
                FlyTo(Run, Runway + 1300f, 0f, 0f, -50f);
                Assert.Contains("screens: Pass", Run.Look());
            }
        }

        // Holds the plane at a height over a spot for some seconds, as level flight would.
        private static string Hold(GameRun Run, Vector3 At, int Seconds)
        {
            string Said = string.Empty;
            for (int i = 0; i < Seconds && FlightManager.Instance.IsControllable; i++)
            {
                Said = Touch(Run, At, 1f);
            }
            return Said;
        }

        // The radar's target altitude and seconds left, as its message shows them.
        private static int[] Radar(string Screen)
        {
            int At = Screen.IndexOf("Target altitude: ", StringComparison.Ordinal);
            Assert.True(At >= 0, Screen);
            string[] Parts = Screen.Substring(At + 17).Split(new[] { ":space:FT - (", ")" }, StringSplitOptions.None);
            return new[] { int.Parse(Parts[0]), int.Parse(Parts[1]) };
        }

        [Fact]
        public void RadarSetsTargetAltitudesAndShootsDownAPlaneThatMissesOne()
        {
            using (GameRun Run = Veteran())
            {
                Enter(Run, 24, 1);
                Assert.Contains("Not in radar range!", Run.Look());
                // Ten seconds off the ground the radar sets a first target.
                Fly(Run, TakeOff, Climb(2));
                int[] Target = Radar(Until(Run, "Target altitude: ", 20));
                Assert.InRange(Target[0], 1000, 5000);

                // Climbing to each target in its time earns a new one; dropping low instead misses the third and
                // gets the plane shot down.
                for (int i = 0; i < 2; i++)
                {
                    FlyTo(Run, Flown.transform.position.z + 56f * (Target[1] + 1), Target[0] / 4f);
                    int[] Next = Radar(Run.Look());
                    Assert.True(FlightManager.Instance.IsControllable);
                    Assert.NotEqual(Target[0], Next[0]);
                    Target = Next;
                }
                string Said = FlyTo(Run, Flown.transform.position.z + 56f * (Target[1] + 30), 30f) + Run.Do("wait 5");
                Assert.Contains("ShotDown", Said);
                Assert.Contains("screens: Fail", Run.Look());

                // Within 5000 of the destination the radar leaves the plane alone.
                Run.Do("tap RetryLevel", "wait 3");
                Assert.Contains("[33FF33]Reached safe zone![-]", Hold(Run, new Vector3(0f, 2000f, 16000f), 11));
            }
        }
    }
}
