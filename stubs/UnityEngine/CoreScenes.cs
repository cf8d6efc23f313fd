// Stand-in for Unity's SceneManager (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        /// <summary>
        /// Only Single is defined, unlike Unity, which also has Additive, so a scene cannot be
        /// loaded on top of the current one.
        /// </summary>
        Single = 0
    }

    public static class SceneManager
    {
        private sealed class PendingLoad
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
        }

        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static readonly List<PendingLoad> Pending = new List<PendingLoad>();

        public static void Register(string name, Action build)
        {
            Builders[name] = build;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Queue(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Queue(sceneName, LoadSceneMode.Single);
        }

        private static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            if (sceneName == null || !Builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation Operation = new AsyncOperation();
            Pending.Add(new PendingLoad { Name = sceneName, Mode = mode, Operation = Operation });
            return Operation;
        }

        internal static void RunPendingLoads()
        {
            while (Pending.Count > 0)
            {
                PendingLoad Load = Pending[0];
                Pending.RemoveAt(0);
                if (Load.Mode == LoadSceneMode.Single)
                {
                    foreach (GameObject Go in Engine.AllGameObjects)
                    {
                        if (!Go.IsDestroyed && Go.transform.parent == null && !Go.KeepOnLoad)
                        {
                            Object.DestroyImmediate(Go);
                        }
                    }
                }
                try
                {
                    Builders[Load.Name]();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                Load.Operation.progress = 1f;
                Load.Operation.isDone = true;
            }
        }

        internal static void ResetLoads()
        {
            Pending.Clear();
        }
    }
}
