using System;
using System.IO;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Drives the game through player/'s own scenes and typed commands, with its saves in a
    // fresh folder, and hands back what each command printed.
    public sealed class GameRun : IDisposable
    {
        private readonly StringWriter Output = new StringWriter();
        private readonly TextWriter OldOut = Console.Out;
        public readonly string DataPath;

        public GameRun(string DataPath = null)
        {
            this.DataPath = DataPath ?? Path.Combine(Path.GetTempPath(), "flightgame-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.DataPath);
            Environment.SetEnvironmentVariable("FLIGHTGAME_DATA", this.DataPath);
            Console.SetOut(Output);
            GameHost.Start();
        }

        // Runs the commands and returns what they printed.
        public string Do(params string[] Lines)
        {
            int Mark = Output.GetStringBuilder().Length;
            foreach (string Line in Lines)
            {
                GameHost.Execute(Line);
            }
            return Output.GetStringBuilder().ToString(Mark, Output.GetStringBuilder().Length - Mark);
        }

        public string Look()
        {
            return Do("look");
        }

        // A new player past the loading scene and the first-visit message, on the intro screen.
        public static GameRun AtIntro(string DataPath = null)
        {
            GameRun Run = new GameRun(DataPath);
            Run.Do("wait 5", "tap CloseMessagePopup", "wait 1");
            return Run;
        }

        // A player past the plane-0 training (set through the save data) with the given controls
        // chosen in the options, on the intro screen; DataPath names a saved game to start from.
        public static GameRun Trained(string Controls = "SetButtonControls", string DataPath = null)
        {
            GameRun Run = AtIntro(DataPath);
            SaveDataManager.Instance.PlaneInfo[0].HasCompletedTraining = true;
            SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Plane);
            Run.Do("tap Options", "wait 1", "tap " + Controls, "wait 1", "tap Back", "wait 1");
            return Run;
        }

        // From the intro through level select, the brief and plane select into the level's cockpit.
        public GameRun EnterLevel(int Level)
        {
            Do("tap IntroPlay", "wait 2", "tap Level" + Level, "wait 2", "tap BriefContinue", "wait 2", "tap RightPlaneSelectButton", "wait 5");
            return this;
        }

        // A volume of the game's audio mixer, as SoundManager set it.
        public static float Mixer(string Name)
        {
            float Value;
            Assert.True(SoundManager.Instance.MainAudioMixer.GetFloat(Name, out Value));
            return Value;
        }

        public void Dispose()
        {
            Console.SetOut(OldOut);
        }
    }
}
