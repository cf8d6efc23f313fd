/*
 * Checks the intro's menus from a scripted GameRun: the Escape quit dialog and its answers, where
 * Play leads with and without finished training, and the stats panel and feedback popup. Each
 * result is read from the screen list or from the OpenURL lines the taps print.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void BackOnTheIntroAsksToQuitAndTheQuitDialogAnswers()
        {
            using (GameRun Run = GameRun.AtIntro())
            {
                // Escape on the intro opens Backscreen over it and pauses the game; answering No
                // removes it and unpauses.
                string Screen = Run.Do("key Escape", "wait 1", "look");
                Assert.Contains("screens: Intro, Backscreen", Screen);
                Assert.True(GameManager.Instance.IsPaused);

                Screen = Run.Do("tap BackscreenNo", "wait 1", "look");
                // The newline after Intro checks that no other screen follows it in the list.
                Assert.Contains("screens: Intro\n", Screen);
                Assert.False(GameManager.Instance.IsPaused);

                Assert.Contains("OpenURL: " + GameManager.Instance.MoreGamesURL, Run.Do("tap IntroMoreGames"));

                Run.Do("key Escape", "wait 1");
                // Rate opens the store page built from the app's bundle identifier; the next
                // Escape closes the dialog and leaves the intro alone again.
                Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier, Run.Do("tap BackscreenRate"));
                Screen = Run.Do("key Escape", "wait 1", "look");
                Assert.Contains("screens: Intro\n", Screen);

                Run.Do("key Escape", "wait 1", "tap BackscreenYes");
                // Yes is checked through Engine.QuitRequested, read while the run is still open.
                Assert.True(Engine.QuitRequested);
            }
        }

        [Fact]
        public void PlayLeadsANewPlayerToTrainingAndATrainedOneToLevelSelectWithBackStepping()
        {
            // A fresh run with no saved progress sends Play to plane select for training, and Back
            // returns to the intro.
            using (GameRun Run = GameRun.AtIntro())
            {
                string Screen = Run.Do("tap IntroPlay", "wait 1", "look");
                Assert.Contains("screens: PlaneSelect", Screen);
                Assert.Contains("start\ntraining", Screen);
                Screen = Run.Do("tap Back", "wait 1", "look");
                Assert.Contains("screens: Intro\n", Screen);
            }

            string DataPath = SavedGame.Make(Save => SavedGame.Complete(Save, 3, 0));
            using (GameRun Run = GameRun.AtIntro(DataPath))
            {
                Assert.Contains("screens: LevelSelect", Run.Do("tap IntroPlay", "wait 1", "look"));
                Assert.Contains("screens: LevelSelect, Brief", Run.Do("tap Level0", "wait 1", "look"));
                // Escape closes the brief, and Back from plane select goes to the level select,
                // not the brief; a final Escape from the level select reaches the intro.
                Assert.Contains("screens: LevelSelect\n", Run.Do("key Escape", "wait 1", "look"));
                Run.Do("tap Level0", "wait 1", "tap BriefContinue", "wait 1");
                Assert.Contains("screens: LevelSelect\n", Run.Do("tap Back", "wait 1", "look"));
                Assert.Contains("screens: Intro\n", Run.Do("key Escape", "wait 1", "look"));
            }
        }

        [Fact]
        public void StatsPanelFeedbackPopupAndMail()
        {
            string DataPath = SavedGame.Make(Save =>
            {
                // 90061 seconds is 86400 + 3600 + 60 + 1, expected as 1d 1h 1m with the odd second
                // left out.
                Save.PlayerAnalytics.TotalPlayTime = 90061f;
                Save.PlayerAnalytics.TotalCompleted = 7;
                Save.PlayerAnalytics.TotalFails = 3;
                Save.PlayerAnalytics.TotalPlanesUnlocked = 2;
            });
            using (GameRun Run = GameRun.AtIntro(DataPath))
            {
                string Screen = Run.Do("tap Options", "wait 1", "look");
                Assert.Contains("[4BAC4E]Play Time:[-] 1d 1h 1m\n[4BAC4E]Levels Completed:[-] 7\n[4BAC4E]Levels Failed:[-] 3\n[4BAC4E]Planes Unlocked:[-] 2", Screen);
                Run.Do("key Escape", "wait 1");

                Assert.Contains("screens: Intro, FeedbackPopup", Run.Do("tap GiveFeedback", "look"));
                string Mail = Run.Do("tap FeedbackContactButton");
                // The recipients in the mailto link are percent-encoded and joined by an encoded
                // comma, and the link ends with an empty body.
                Assert.Contains("OpenURL: mailto:admin%40studio.example%2Csupport%40studio.example?subject=", Mail);
                Assert.Contains("%20Feedback&body=\n", Mail);
                Assert.Contains("screens: Intro\n", Run.Do("tap CloseFeedbackPopup", "look"));
            }
        }
    }
}
