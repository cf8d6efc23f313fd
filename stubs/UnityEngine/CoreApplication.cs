// Stand-in for Unity's Application (headless; see README).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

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

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isMobilePlatform
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string bundleIdentifier
        {
            get { return "com.example.flightgame"; }
        }

        public static string identifier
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

        public static bool genuine
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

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
