// Stand-in for Unity's Resources (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static void Register(string path, Object obj)
        {
            GameObject Prefab = obj as GameObject;
            if (Prefab != null)
            {
                Engine.MakePrefab(Prefab);
            }
            Assets[path] = obj;
        }

        public static Object Load(string path)
        {
            Object Found;
            return Assets.TryGetValue(path, out Found) && Found ? Found : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object Found = Load(path);
            return Found != null && systemTypeInstance.IsInstanceOfType(Found) ? Found : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest { asset = Load(path), progress = 1f, isDone = true };
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest { asset = Load(path, type), progress = 1f, isDone = true };
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { progress = 1f, isDone = true };
        }

        internal static void Clear()
        {
            Assets.Clear();
        }
    }
}
