// Stand-in for Unity's SceneManager and Scene (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string SceneName;
        internal int Index;

        public string name
        {
            get { return SceneName; }
        }

        public int buildIndex
        {
            get { return Index; }
        }

        public bool isLoaded
        {
            get { return SceneName != null; }
        }

        public bool IsValid()
        {
            return SceneName != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> Roots = new List<GameObject>();
            foreach (GameObject Go in Engine.AllGameObjects)
            {
                if (Go.transform.parent == null && !Go.KeepOnLoad)
                {
                    Roots.Add(Go);
                }
            }
            return Roots.ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.SceneName == b.SceneName;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.SceneName != b.SceneName;
        }

        public override bool Equals(object other)
        {
            return other is Scene && (Scene)other == this;
        }

        public override int GetHashCode()
        {
            return SceneName == null ? 0 : SceneName.GetHashCode();
        }
    }

    public static class SceneManager
    {
        private sealed class PendingLoad
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
        }

        private static readonly List<string> Names = new List<string>();
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static readonly List<PendingLoad> Pending = new List<PendingLoad>();
        private static Scene Active;

        public static int sceneCount
        {
            get { return Active.IsValid() ? 1 : 0; }
        }

        public static int sceneCountInBuildSettings
        {
            get { return Names.Count; }
        }

        public static void Register(string name, Action build)
        {
            if (!Builders.ContainsKey(name))
            {
                Names.Add(name);
            }
            Builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return Active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Queue(sceneName, mode);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Queue(NameOf(sceneBuildIndex), mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Queue(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Queue(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Queue(NameOf(sceneBuildIndex), mode);
        }

        private static string NameOf(int index)
        {
            return index >= 0 && index < Names.Count ? Names[index] : "#" + index;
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
                    Active = new Scene { SceneName = Load.Name, Index = Names.IndexOf(Load.Name) };
                    Time.LevelLoaded();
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
            Active = default(Scene);
        }
    }
}
