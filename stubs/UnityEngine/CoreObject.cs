// Stand-in for Unity's Object (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int NextInstanceId = 1;
        private int InstanceId;
        private string ObjectName = "";
        internal bool IsDestroyed;

        public Object()
        {
            InstanceId = NextInstanceId++;
        }

        public virtual string name
        {
            get { return ObjectName; }
            set { ObjectName = value; }
        }

        public int GetInstanceID()
        {
            return InstanceId;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.IsDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool ANull = IsNull(a);
            bool BNull = IsNull(b);
            if (ANull || BNull)
            {
                return ANull && BNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && ReferenceEquals(o, null))
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject Go = target as GameObject;
            if (ReferenceEquals(Go, null) && target is Component)
            {
                Go = ((Component)target).gameObject;
            }
            if (!IsNull(Go))
            {
                // For a GameObject that has a parent, its root is marked to survive scene loads,
                // whereas Unity only warns and keeps nothing, since DontDestroyOnLoad works only
                // on root objects.
                Go.transform.root.gameObject.KeepOnLoad = true;
            }
        }

        internal Object CloneShallow()
        {
            Object Copy = (Object)MemberwiseClone();
            Copy.InstanceId = NextInstanceId++;
            return Copy;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, false, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, null, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> Result = new List<T>();
            foreach (Object Found in Engine.FindLive(typeof(T), false))
            {
                Result.Add((T)Found);
            }
            return Result.ToArray();
        }
    }
}
