// Stand-in for Unity's Application (headless; see README).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string DataPath;

        public static event LogCallback logMessageReceived;

        public static string persistentDataPath
        {
            get
            {
                if (DataPath == null)
                {
                    string Chosen = Environment.GetEnvironmentVariable("FLIGHTGAME_DATA");
                    if (string.IsNullOrEmpty(Chosen))
                    {
                        Chosen = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "flightgame");
                    }
                    Directory.CreateDirectory(Chosen);
                    DataPath = Chosen;
                }
                return DataPath;
            }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static string bundleIdentifier
        {
            get { return "com.example.flightgame"; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static bool genuineCheckAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Unity reports true here unless the build was altered after it was made; this stub always
        /// reports false.
        /// </summary>
        public static bool genuine
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// Unity exits the player here, but this stub only sends OnApplicationQuit once and sets
        /// QuitRequested, which stops Engine.Run.
        /// </summary>
        public static void Quit()
        {
            if (Engine.QuitRequested)
            {
                return;
            }
            Engine.SendToAll("OnApplicationQuit");
            Engine.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback Handlers = logMessageReceived;
            if (Handlers != null)
            {
                Handlers(condition, stackTrace, type);
            }
        }

        internal static void ResetPaths()
        {
            DataPath = null;
        }
    }
}
