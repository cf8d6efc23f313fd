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

        public static ResourceRequest LoadAsync(string path)
        {
            // The request is already done when it is returned, while Unity's completes on a later
            // frame.
            return new ResourceRequest { asset = Load(path), progress = 1f, isDone = true };
        }

        internal static void Clear()
        {
            Assets.Clear();
        }
    }
}
