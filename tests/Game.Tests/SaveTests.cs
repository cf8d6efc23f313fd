/*
 * Checks what survives a restart. Each test runs the game once, changes progress or the stored
 * data, quits, and starts a new GameRun on the same data path. The first test expects coins,
 * stars, options and plane progress to come back, with a launch count of 2. It also expects a
 * plane list of 12 entries from a save that held 11. The second test truncates the stored coin
 * data and expects the invalid save screen. Choosing to clear there restarts at the intro with
 * nothing kept.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        [Fact]
        public void ProgressAndSettingsComeBackOnTheNextStart()
        {
            string DataPath;
            using (GameRun Run = GameRun.AtIntro())
            {
                DataPath = Run.DataPath;
                Run.Do("notify Gift reward 5000", "wait 2", "tap CloseRewardsNotify", "wait 1");
                SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining = true;
                SaveDataManager.Instance.PlaneInfo[2].IsOwned = true;
                SaveDataManager.Instance.LevelInfo[0].HasCompleted = true;
                SaveDataManager.Instance.LevelInfo[0].StarsUnlocked = 3;
                // The -100 SFX drag is expected back as volume 0.5 and -10 in the mixer. Music
                // comes back switched off, at -80.
                Run.Do("tap Options", "wait 1", "tap ToggleSoundMusic", "tap SetQualityLow", "tap SetButtonControls", "drag SFXVolume -100 0", "wait 1");
                // Saved as by a version with one plane fewer: an update keeps each plane's progress.
                SaveDataManager.Instance.PlaneInfo.RemoveAt(11);
                Run.Do("quit");
            }
            using (GameRun Again = new GameRun(DataPath))
            {
                Again.Do("wait 5", "tap Options", "wait 1");
                string Shown = Again.Look();
                Assert.Contains("[FFFFFF]5,000[-]", Shown);
                Assert.Contains(":star: [FFFFFF]3[-]", Shown);
                Assert.Contains("(ToggleSoundMusicToggle: ToggleOff)", Shown);
                Assert.Contains("(SetQualityLowToggle: ToggleOn)", Shown);
                Assert.Contains("(SetQualityHighToggle: ToggleOff)", Shown);
                Assert.Contains("(SetButtonControlsToggle: ToggleOn)", Shown);
                Assert.Equal(-80f, GameRun.Mixer("MusicVolume"));
                Assert.Equal(-10f, GameRun.Mixer("EffectVolume"), 3);
                Assert.Equal(0.5f, SaveDataManager.Instance.PlayerSettings.SoundEffectsVolume, 3);
                Assert.Equal(2, SaveDataManager.Instance.PlayerAnalytics.TotalLaunches);
                Assert.Equal(12, SaveDataManager.Instance.PlaneInfo.Count);
                Assert.True(SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining);
                Assert.True(SaveDataManager.Instance.PlaneInfo[2].IsOwned);
                Assert.Equal(3, SaveDataManager.Instance.LevelInfo[0].StarsUnlocked);
            }
        }

        [Fact]
        public void AnUnreadableSaveAsksToClearItAndStartsAfresh()
        {
            string DataPath;
            using (GameRun Run = GameRun.AtIntro())
            {
                DataPath = Run.DataPath;
                Run.Do("notify Gift reward 5000", "wait 2", "quit");
                string Coins = PlayerPrefs.GetString("SavedData_Coins");
                // Cutting the stored coin string to half its length makes it unreadable on the
                // next start. PlayerPrefs.Save writes the change to disk before the second run
                // begins.
                PlayerPrefs.SetString("SavedData_Coins", Coins.Substring(0, Coins.Length / 2));
                PlayerPrefs.Save();
            }
            using (GameRun Again = new GameRun(DataPath))
            {
                Again.Do("wait 5");
                Assert.Contains("screens: InvalidSaveScreen", Again.Look());
                Again.Do("tap ClearSaveData", "wait 5");
                string Shown = Again.Look();
                Assert.Contains("screens: Intro", Shown);
                Assert.Contains("[FFFFFF]0[-]", Shown);
                Assert.Equal(0, SaveDataManager.Instance.CoinInfo);
                // Clearing resets the analytics as well, so the launch count starts again at 1
                // instead of 2.
                Assert.Equal(1, SaveDataManager.Instance.PlayerAnalytics.TotalLaunches);
            }
        }
    }
}
