/*
 * Checks the game's outside services and timed systems through GameRun. These are push
 * notifications that give coins or discounts, loading a save from a cloud server, the ad banner, a
 * level's sky clock and weather, and the star unlock of a plane. The cloud test points the game at
 * a local HTTP address through FLIGHTGAME_CLOUD_URL and first checks the no-connection message.
 * Only then does it start CloudServer there, and it fills the server's saves file under the bundle
 * ID the server logged. Several tests quit and start a new GameRun on the same data path to check
 * what was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ServiceTests
    {
        // A player past training with the first two levels done (what those flights leave in the save), on the intro screen.
        private static GameRun TrainedAtIntro()
        {
            GameRun Run = GameRun.AtIntro();
            SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining = true;
            SaveDataManager.Instance.LevelInfo[0].HasCompleted = true;
            SaveDataManager.Instance.LevelInfo[1].HasCompleted = true;
            return Run;
        }

        /// <summary>
        /// Returns the first line of the screen dump that holds only a clock, H:MM or HH:MM.
        /// Multiline makes ^ and $ match at every line, and an empty string comes back when no line
        /// matches.
        /// </summary>
        private static string Clock(string Screen)
        {
            return Regex.Match(Screen, @"^\d{1,2}:\d\d$", RegexOptions.Multiline).Value;
        }

        [Fact]
        public void PushRewardGivesCoinsAndDiscountLowersAPlanesPriceUntilItEnds()
        {
            string DataPath;
            using (GameRun Run = TrainedAtIntro())
            {
                DataPath = Run.DataPath;
                // A 5000 coin gift adds the coins at once and opens the reward popup over the
                // intro.
                Run.Do("notify Gift reward 5000", "wait 2");
                string Shown = Run.Look();
                Assert.Contains("screens: Intro, RewardPopup", Shown);
                Assert.Contains("[FFCA28]5000[-]\nhas been added to your total coins!", Shown);
                Assert.Contains("[FFFFFF]5,000[-]", Shown);
                Assert.Equal(5000, SaveDataManager.Instance.CoinInfo);

                // "25:2:24" gives 25% off plane 2, the Cessna Skyhawk, for 24 hours, as the popup
                // text shows.
                Run.Do("tap CloseRewardsNotify", "wait 1", "notify Sale discount 25:2:24", "wait 1");
                Shown = Run.Look();
                Assert.Contains("-25% off the\n[FFCA28]cessna skyhawk[-]\n\nfor the next\n[FFCA28]24 hours![-]", Shown);
                // Neither discount may take effect or open a popup. "50:7" has no hours field, and
                // "10:12:1" names plane 12 while the list holds planes 0 to 11.
                Run.Do("tap CloseRewardsNotify", "wait 1", "notify Sale discount 50:7", "notify Sale discount 10:12:1", "wait 1");
                Assert.Equal(0, SaveDataManager.Instance.PlaneInfo[7].DiscountPercentage);
                Assert.DoesNotContain("RewardPopup", Run.Look());

                Shown = Run.Do("tap CloseRewardsNotify", "wait 1", "tap IntroPlay", "wait 1", "tap Level0", "wait 1", "tap BriefContinue", "wait 1", "tap Plane2", "wait 1", "look");
                Assert.Contains("-25%", Shown);
                // The Cessna's 1,000 less 25% shows as 750, and the full price is gone.
                Assert.Contains("750", Shown);
                Assert.DoesNotContain("1,000", Shown);
                Run.Do("quit");
            }
            using (GameRun Again = new GameRun(DataPath))
            {
                Again.Do("wait 5");
                // The discount is kept in the save and read back on the next start.
                Assert.Equal(25, SaveDataManager.Instance.PlaneInfo[2].DiscountPercentage);
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port. The listener is stopped at once,
            // which leaves the port for CloudServer.
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            return Port;
        }

        /// <summary>
        /// Maps each PlayerPrefs key of the save to its field name in a cloud save record. The test
        /// copies the old run's values through this map to build OldSave.
        /// </summary>
        private static readonly Dictionary<string, string> CloudFields = new Dictionary<string, string>
        {
            { "SavedData_Plane", "planedata" }, { "SavedData_Level", "leveldata" }, { "SavedData_Settings", "settingsdata" },
            { "SavedData_Analytics", "analyticsdata" }, { "SavedData_IABInventory", "iabdata" }, { "SavedData_Coins", "coindata" }
        };

        [Fact]
        public void CloudTransferLoadsTheServersSaveOrSaysWhyNot()
        {
            JsonObject OldSave = new JsonObject();
            using (GameRun Old = GameRun.AtIntro())
            {
                // A separate run with 7000 coins supplies the cloud copy. The next run starts
                // fresh at 0 coins, so 7000 after the transfer can only come from the server.
                Old.Do("notify Gift reward 7000", "wait 2", "quit");
                foreach (KeyValuePair<string, string> Field in CloudFields)
                {
                    OldSave[Field.Value] = PlayerPrefs.GetString(Field.Key);
                }
            }

            string Url = "http://127.0.0.1:" + FreePort() + "/";
            // A GUID-named file in the temp folder keeps this run's server saves apart from any
            // other. The finally block deletes it.
            string SavesFile = Path.Combine(Path.GetTempPath(), "flightgame-cloud-" + Guid.NewGuid().ToString("N") + ".json");
            Environment.SetEnvironmentVariable("FLIGHTGAME_CLOUD_URL", Url);
            HttpListener Server = null;
            try
            {
                using (GameRun Run = GameRun.AtIntro())
                {
                    string[] AskAndSayYes = { "tap Options", "wait 1", "tap ShowCloudLoadDataPopup", "wait 1", "tap QuestionPopupYes", "wait 1", "look" };
                    // The first try has nothing listening at the URL.
                    string Shown = Run.Do(AskAndSayYes);
                    Assert.Contains("could not connect to cloud!", Shown);
                    Run.Do("tap CloseMessagePopup", "wait 1", "key Escape", "wait 1");

                    Server = CloudServer.Start(Url, SavesFile);
                    // The server now answers but holds no save under this app's ID. The transfer
                    // offer shows, coins stay 0, and the server's log line gives the bundle ID to
                    // key the saves file with.
                    Shown = Run.Do(AskAndSayYes);
                    Assert.Contains("Transfer your progress!", Shown);
                    Assert.Equal(0, SaveDataManager.Instance.CoinInfo);
                    string BundleID = Regex.Match(Shown, @"CloudServer: request for (\S+): LOAD_FAILURE").Groups[1].Value;
                    Assert.NotEqual(string.Empty, BundleID);
                    Run.Do("tap QuestionPopupNo", "wait 1", "key Escape", "wait 1");

                    // The old save written under that bundle ID is what the next attempt is
                    // expected to load.
                    File.WriteAllText(SavesFile, new JsonObject { [BundleID] = OldSave }.ToJsonString());
                    Shown = Run.Do(AskAndSayYes);
                    Assert.Contains("progress transferred!", Shown);
                    Assert.Equal(7000, SaveDataManager.Instance.CoinInfo);
                    Assert.True(SaveDataManager.Instance.PlayerAnalytics.HasTransferredSave);

                    // Cloud data that can't be read asks to clear the save, as on startup.
                    string Coins = (string)OldSave["coindata"];
                    OldSave["coindata"] = Coins.Substring(0, Coins.Length / 2);
                    // DeepClone is needed because OldSave still belongs to the JsonObject built
                    // above, and System.Text.Json throws when a node that already has a parent is
                    // added to another.
                    File.WriteAllText(SavesFile, new JsonObject { [BundleID] = OldSave.DeepClone() }.ToJsonString());
                    Run.Do("tap CloseMessagePopup", "wait 1", "key Escape", "wait 1");
                    Assert.Contains("screens: Intro, Options, InvalidSaveScreen", Run.Do(AskAndSayYes));
                }
            }
            finally
            {
                // Cleared even when an assertion fails, since the environment variable is
                // process-wide and later tests would otherwise see the URL.
                Environment.SetEnvironmentVariable("FLIGHTGAME_CLOUD_URL", null);
                if (Server != null)
                {
                    Server.Close();
                }
                // File.Delete does not throw when the file was never written, as when the test
                // fails before the saves file exists.
                File.Delete(SavesFile);
            }
        }

        [Fact]
        public void BannerShowsOnTheIntroAndHidesForOtherScreensAndPopups()
        {
            using (GameRun Run = GameRun.AtIntro())
            {
                Assert.True(AdMob_Manager.Instance.BannerVisible);
                Assert.Contains("AdMob: banner hidden", Run.Do("tap Options", "wait 1"));
                Assert.Contains("AdMob: banner shown", Run.Do("key Escape", "wait 1"));
                Assert.Contains("AdMob: banner hidden", Run.Do("tap IABMoreCoins", "wait 1"));
                Assert.Contains("AdMob: banner shown", Run.Do("tap CloseIABMoreCoins", "wait 1"));
                // Escape on the intro opens the back screen, which hides the banner. A second
                // Escape closes it and shows the banner again.
                Assert.Contains("AdMob: banner hidden", Run.Do("key Escape", "wait 1"));
                Assert.Contains("Backscreen", Run.Look());
                Assert.Contains("AdMob: banner shown", Run.Do("key Escape", "wait 1"));
                Run.Do("tap IntroPlay", "wait 1");
                Assert.Contains("screens: PlaneSelect", Run.Look());
                Assert.False(AdMob_Manager.Instance.BannerVisible);
            }
        }

        [Fact]
        public void TimeOfDayMovesFromTheBriefsDepartureWithTheLevelsWeather()
        {
            using (GameRun Run = TrainedAtIntro())
            {
                string Brief = Run.Do("tap IntroPlay", "wait 1", "tap Level2", "wait 1", "look");
                Assert.Contains("weather: [FFA400]heavy thunder storms[-]", Brief);
                // The brief gives a departure hour of 14 or 15 for level 2. The flight's clock
                // must then start with that same hour.
                string Departure = Regex.Match(Brief, @"departure time: \[4CAF50\](\d\d):(\d\d)").Groups[1].Value;
                Assert.InRange(int.Parse(Departure), 14, 15);

                string Flight = Run.Do("tap BriefContinue", "wait 1", "tap Plane0", "wait 1", "tap RightPlaneSelectButton", "wait 3", "look");
                string Start = Clock(Flight);
                Assert.StartsWith(int.Parse(Departure) + ":", Start);
                Assert.Equal(LevelManager.WeatherStates.ThunderStorms, SkyboxManager.Instance.CurrentWeatherState);
                Assert.True(SkyboxManager.Instance.RainWorld.emission.enabled);
                Assert.True(SoundManager.Instance.SourceList[(int)SoundManager.SoundList.RainLoop].isPlaying);

                float Before = SkyboxManager.Instance.TimeOfDay;
                string Later = Clock(Run.Do("wait 20", "look"));
                // Twenty seconds of flight must move TimeOfDay by between 0.5 and 1.01 and change
                // the clock shown.
                Assert.InRange(SkyboxManager.Instance.TimeOfDay - Before, 0.5f, 1.01f);
                Assert.NotEqual(Start, Later);
            }
        }

        [Fact]
        public void FiftyFiveStarsUnlockTheBigPlaneOnce()
        {
            string DataPath;
            using (GameRun Run = GameRun.AtIntro())
            {
                DataPath = Run.DataPath;
                // Levels 0 to 17 get 3 stars each, 54 in all, and level 18 gets 0. That is one
                // short of the 55 needed to unlock plane 4.
                for (int i = 0; i < 19; i++)
                {
                    SaveDataManager.Instance.LevelInfo[i].HasCompleted = true;
                    SaveDataManager.Instance.LevelInfo[i].StarsUnlocked = i < 18 ? 3 : 0;
                }
                Run.Do("quit");
            }
            using (GameRun Below = new GameRun(DataPath))
            {
                Below.Do("wait 5");
                Assert.DoesNotContain("plane unlocked!", Below.Look());
                Assert.False(SaveDataManager.Instance.PlaneInfo[4].IsOwned);
                // One star on level 18 brings the total to 55. It is set before quitting so the
                // next run reads it from the save.
                SaveDataManager.Instance.LevelInfo[18].StarsUnlocked = 1;
                Below.Do("quit");
            }
            using (GameRun At = new GameRun(DataPath))
            {
                At.Do("wait 5");
                string Shown = At.Look();
                Assert.Contains("plane unlocked!", Shown);
                Assert.Contains("you've earned 55 stars", Shown);
                Assert.Contains("[FFFFFF]55[-]", Shown);
                Assert.True(SaveDataManager.Instance.PlaneInfo[4].IsOwned);
                At.Do("quit");
            }
            using (GameRun After = new GameRun(DataPath))
            {
                After.Do("wait 5");
                // A third start with the same 55 stars must not announce the unlock again.
                Assert.DoesNotContain("plane unlocked!", After.Look());
            }
        }
    }
}
