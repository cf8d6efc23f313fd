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

        public void Dispose()
        {
            Console.SetOut(OldOut);
        }
    }
}
