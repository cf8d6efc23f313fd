// Stand-in for Unity's GameObject (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;
        internal bool KeepOnLoad;
        internal bool IsPrefab;
        private readonly Transform OwnTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            OwnTransform = new Transform();
            OwnTransform.Attach(this);
            Components.Add(OwnTransform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type ComponentType in components)
            {
                AddComponent(ComponentType);
            }
        }

        public Transform transform
        {
            get { return OwnTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool isStatic { get; set; }

        public bool activeSelf
        {
            get { return ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform Current = OwnTransform;
                while (true)
                {
                    GameObject Go = Current.gameObject;
                    if (!Go.ActiveSelf || Go.IsDestroyed)
                    {
                        return false;
                    }
                    if (Current.ParentTransform == null)
                    {
                        return !Go.IsPrefab;
                    }
                    Current = Current.ParentTransform;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (ActiveSelf == value || IsDestroyed)
            {
                return;
            }
            bool Was = activeInHierarchy;
            ActiveSelf = value;
            if (Was != activeInHierarchy)
            {
                Engine.RefreshTree(this);
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return OwnTransform;
            }
            Component Created = (Component)Activator.CreateInstance(componentType, true);
            Created.Attach(this);
            Components.Add(Created);
            Created.Internal_OnCreate();
            MonoBehaviour Behaviour = Created as MonoBehaviour;
            if (Behaviour != null && activeInHierarchy)
            {
                Engine.Refresh(Behaviour);
            }
            return Created;
        }

        public T GetComponent<T>()
        {
            foreach (Component C in Components)
            {
                if (C is T)
                {
                    return (T)(object)C;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component C in Components)
            {
                if (type.IsInstanceOfType(C))
                {
                    return C;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component C in Components)
            {
                if (C.GetType().Name == type)
                {
                    return C;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> Result = new List<T>();
            GetComponents(Result);
            return Result.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component C in Components)
            {
                if (C is T)
                {
                    results.Add((T)(object)C);
                }
            }
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> Result = new List<Component>();
            foreach (Component C in Components)
            {
                if (type.IsInstanceOfType(C))
                {
                    Result.Add(C);
                }
            }
            return Result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> Result = new List<T>();
            CollectInChildren(Result, includeInactive, true);
            return Result.Count > 0 ? Result[0] : default(T);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            List<Component> Result = new List<Component>();
            CollectInChildren(Result, includeInactive, false);
            foreach (Component C in Result)
            {
                if (type.IsInstanceOfType(C))
                {
                    return C;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> Result = new List<T>();
            CollectInChildren(Result, includeInactive, false);
            return Result.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(results, includeInactive, false);
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            GetComponentsInChildren(false, results);
        }

        private bool CollectInChildren<T>(List<T> results, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return false;
            }
            foreach (Component C in Components)
            {
                if (C is T)
                {
                    results.Add((T)(object)C);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform Child in OwnTransform.Children)
            {
                if (Child.gameObject.CollectInChildren(results, includeInactive, firstOnly) && firstOnly)
                {
                    return true;
                }
            }
            return false;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform Current = OwnTransform; Current != null; Current = Current.ParentTransform)
            {
                if (Current.gameObject.activeInHierarchy)
                {
                    T Found = Current.gameObject.GetComponent<T>();
                    if (Found != null)
                    {
                        return Found;
                    }
                }
            }
            return default(T);
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform Current = OwnTransform; Current != null; Current = Current.ParentTransform)
            {
                if (Current.gameObject.activeInHierarchy)
                {
                    Component Found = Current.gameObject.GetComponent(type);
                    if (Found != null)
                    {
                        return Found;
                    }
                }
            }
            return null;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> Result = new List<T>();
            for (Transform Current = OwnTransform; Current != null; Current = Current.ParentTransform)
            {
                if (includeInactive || Current.gameObject.activeInHierarchy)
                {
                    foreach (Component C in Current.gameObject.Components)
                    {
                        if (C is T)
                        {
                            Result.Add((T)(object)C);
                        }
                    }
                }
            }
            return Result.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool Received = activeInHierarchy && Engine.SendToObject(this, methodName, value);
            if (!Received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool Received = activeInHierarchy && Broadcast(methodName, parameter);
            if (!Received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        private bool Broadcast(string methodName, object parameter)
        {
            if (!ActiveSelf || IsDestroyed)
            {
                return false;
            }
            bool Received = Engine.SendToObject(this, methodName, parameter);
            foreach (Transform Child in OwnTransform.Children.ToArray())
            {
                Received |= Child.gameObject.Broadcast(methodName, parameter);
            }
            return Received;
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool Received = false;
            for (Transform Current = OwnTransform; Current != null; Current = Current.ParentTransform)
            {
                if (Current.gameObject.activeInHierarchy)
                {
                    Received |= Engine.SendToObject(Current.gameObject, methodName, value);
                }
            }
            if (!Received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string Path = name.TrimStart('/');
                int Slash = Path.IndexOf('/');
                string RootName = Slash < 0 ? Path : Path.Substring(0, Slash);
                foreach (GameObject Go in Engine.Objects)
                {
                    if (Go.OwnTransform.ParentTransform == null && Go.name == RootName && Go.activeInHierarchy)
                    {
                        if (Slash < 0)
                        {
                            return Go;
                        }
                        Transform Found = Go.OwnTransform.Find(Path.Substring(Slash + 1));
                        if (Found != null && Found.gameObject.activeInHierarchy)
                        {
                            return Found.gameObject;
                        }
                    }
                }
                return null;
            }
            foreach (GameObject Go in Engine.Objects)
            {
                if (Go.name == name && Go.activeInHierarchy)
                {
                    return Go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject Go in Engine.Objects)
            {
                if (Go.tag == tag && Go.activeInHierarchy)
                {
                    return Go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> Result = new List<GameObject>();
            foreach (GameObject Go in Engine.Objects)
            {
                if (Go.tag == tag && Go.activeInHierarchy)
                {
                    Result.Add(Go);
                }
            }
            return Result.ToArray();
        }
    }
}
