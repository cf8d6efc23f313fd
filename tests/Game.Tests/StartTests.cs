/*
 * Checks a start on a fresh data path. The loading steps reach the intro with a
 * thanks-for-downloading message, and a second start on the same path reaches the intro without
 * that message.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRunsTheLoadingStepsToTheIntroWithItsFirstVisitMessage()
        {
            string DataPath;
            using (GameRun Run = new GameRun())
            {
                DataPath = Run.DataPath;
                string Started = Run.Do("wait 5.3");
                Assert.Contains("OpenScreen Intro", Started);
                string Screen = Run.Look();
                Assert.Contains("screens: Intro, MessagePopup", Screen);
                Assert.Contains("thanks for downloading!", Screen);
                Run.Do("quit");
            }
            using (GameRun Again = new GameRun(DataPath))
            {
                Again.Do("wait 5");
                string Screen = Again.Look();
                Assert.Contains("screens: Intro", Screen);
                Assert.DoesNotContain("thanks for downloading!", Screen);
            }
        }
    }
}
