/*
 * Drives the level select screen through a scripted GameRun. Each test starts from progress that
 * SavedGame writes with a first start, an edit of the SaveDataManager singleton and a quit, then
 * reopens that data at the intro. One test turns pages and walks a level's brief, help view and
 * continue button into plane select. The other checks which taps are refused with a lock popup and
 * which open a brief. Locked and Opens each end by closing the popup or backing out, so the next
 * tap starts again from the level select page.
 */
using System;
using Xunit;

namespace Game.Tests
{
    // A player's progress written by the game's own save code: a first start, values set, quit (which saves).
    internal static class SavedGame
    {
        /// <summary>
        /// The callback runs after the first start has had five seconds to settle and before the
        /// quit, so what it sets is what the quit writes. The path is read inside the using block,
        /// before the run is disposed.
        /// </summary>
        public static string Make(Action<SaveDataManager> Set)
        {
            using (GameRun Run = new GameRun())
            {
                Run.Do("wait 5");
                Set(SaveDataManager.Instance);
                Run.Do("quit");
                return Run.DataPath;
            }
        }

        /// <summary>
        /// Marking plane 0's training as done matters: MenuTests shows that without it, Play leads
        /// to training in plane select instead of the level select. Each listed level gets the same
        /// star count and one attempt.
        /// </summary>
        public static void Complete(SaveDataManager Save, int Stars, params int[] Levels)
        {
            Save.PlaneInfo[0].HasCompletedTraining = true;
            foreach (int Level in Levels)
            {
                Save.LevelInfo[Level].HasCompleted = true;
                Save.LevelInfo[Level].StarsUnlocked = Stars;
                Save.LevelInfo[Level].TotalAttempts = 1;
            }
        }
    }

    public class LevelSelectTests
    {
        [Fact]
        public void PagesTurnAndAnOpenLevelShowsItsBriefThenPlaneSelect()
        {
            string DataPath = SavedGame.Make(Save =>
            {
                SavedGame.Complete(Save, 3, 0, 1, 2, 4);
                // Level 3 is given 119.6 of play time, and the page is expected to show 01 : 59,
                // so the fraction is dropped rather than rounded up to 02 : 00.
                Save.LevelInfo[3].TotalTimePlayed = 119.6f;
            });
            using (GameRun Run = GameRun.AtIntro(DataPath))
            {
                string Screen = Run.Do("tap IntroPlay", "wait 1", "look");
                Assert.Contains("screens: LevelSelect", Screen);
                Assert.Contains("rookie - [459F49]$[-]:space:250 per :star:", Screen);
                Assert.Contains("cadet >", Screen);
                // The first page has no previous-page arrow, so no "< " appears anywhere on the
                // screen.
                Assert.DoesNotContain("< ", Screen);
                Assert.Contains("total flight time: [FF8800]01 : 59[-]", Screen);

                Screen = Run.Do("tap LevelSelectNextPage", "wait 1", "look");
                Assert.Contains("cadet - [459F49]$[-]:space:500 per :star:", Screen);
                Assert.Contains("< rookie", Screen);
                Assert.Contains("junior pilot >", Screen);
                Assert.Contains("pine ridge", Screen);
                // Each page shows only its own levels: the second page lists pine ridge but not
                // the first page's maple field.
                Assert.DoesNotContain("maple field", Screen);

                Screen = Run.Do("tap LevelSelectPrevPage", "wait 1", "look");
                Assert.Contains("rookie - ", Screen);
                Assert.Contains("maple field", Screen);

                Screen = Run.Do("tap Level1", "wait 1", "look");
                Assert.Contains("screens: LevelSelect, Brief", Screen);
                Assert.Contains("flight briefing - [FFA400]cedar valley[-]", Screen);
                Assert.Contains("weather: [FFA400]", Screen);
                Assert.Contains("departure time: ", Screen);
                Assert.Contains("estimated arrival time: ", Screen);
                Assert.Contains("[459F49]$[-]:space:500 + [459F49]$[-]:space:250 per :star:", Screen);
                Assert.Contains("fly to cedar valley", Screen);

                // Help replaces the brief's text and Return brings it back, with no wait needed
                // between the tap and the look.
                Screen = Run.Do("tap HelpButton", "look");
                Assert.Contains("land in the landing zone.", Screen);
                Assert.DoesNotContain("fly to cedar valley", Screen);
                Screen = Run.Do("tap ReturnButton", "look");
                Assert.Contains("fly to cedar valley", Screen);

                Screen = Run.Do("tap BriefContinue", "wait 1", "look");
                Assert.Contains("screens: PlaneSelect", Screen);
                // Continuing from the brief leaves the tapped level as LevelManager's active one.
                Assert.Equal(1, LevelManager.Instance.ActiveLevelID);
            }
        }

        [Fact]
        public void LockRulesFollowCompletionStarsBossLevelsAndPages()
        {
            // Every mission done with one star (37 stars) except the boss of page 5, level 36 and free flight 38.
            string DataPath = SavedGame.Make(Save =>
            {
                // Skipping 29, 36 and 38 leaves 37 levels completed with one star each, so 37
                // stars in all.
                for (int i = 0; i < 40; i++)
                {
                    if (i != 29 && i != 36 && i != 38)
                    {
                        SavedGame.Complete(Save, 1, i);
                    }
                }
                // The saved page index makes the level select open on the captain page instead of
                // the first one.
                Save.PlayerSettings.LevelSelectPageID = 6;
            });
            using (GameRun Run = GameRun.AtIntro(DataPath))
            {
                string Screen = Run.Do("tap IntroPlay", "wait 1", "look");
                Assert.Contains("captain - ", Screen);
                Assert.Contains("complete [FFFF11]atr vs airbus[-] senior pilot mission to unlock!", Screen);
                // Level 30 is refused while the mission named in the page header is left
                // uncompleted.
                Assert.Contains("level locked!", Locked(Run, 30));

                Run.Do("tap LevelSelectNextPage", "wait 1");
                // Three checks on this page: 37 is refused while 36 before it is not done, 38 asks
                // for 30 stars beyond the 37 held, and the uncompleted 36 itself still opens.
                Assert.Contains("sorry but you must complete the previous levels first!", Locked(Run, 37));
                Assert.Contains("earn 30 more stars to unlock this level!", Locked(Run, 38));
                Assert.Contains("flight briefing - [FFA400]sunset strip[-]", Opens(Run, 35));
                Assert.Contains("flight briefing - [FFA400]blue ridge[-]", Opens(Run, 36));
                Assert.Contains("flight briefing - [FFA400]kenai fires[-]", Opens(Run, 39));
                Assert.Contains("flight briefing - [FFA400]free flight[-]", Opens(Run, 3));

                Screen = Run.Do("tap LevelSelectNextPage", "wait 1", "look");
                Assert.Contains("new exciting levels coming soon!", Screen);
                // The last page has no next arrow but keeps the previous arrow back to the ace
                // page.
                Assert.DoesNotContain("coming soon >", Screen);
                Assert.Contains("< ace", Screen);
                Assert.Contains("level locked!", Locked(Run, 40));
            }
        }

        private static string Locked(GameRun Run, int Level)
        {
            // No wait follows the tap, so the popup is expected at once, and Brief must not be in
            // the screen list.
            string Screen = Run.Do("tap Level" + Level, "look");
            Assert.Contains("MessagePopup", Screen);
            Assert.DoesNotContain("Brief", Screen);
            // Closing the popup lets the next Locked or Opens call tap a level button again.
            Run.Do("tap CloseMessagePopup");
            return Screen;
        }

        private static string Opens(GameRun Run, int Level)
        {
            string Screen = Run.Do("tap Level" + Level, "wait 1", "look");
            Assert.Contains("screens: LevelSelect, Brief", Screen);
            // Back and a one-second wait return to the level select page for the next check.
            Run.Do("tap Back", "wait 1");
            return Screen;
        }
    }
}
