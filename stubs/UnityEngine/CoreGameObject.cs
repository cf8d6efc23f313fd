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

        public Transform transform
        {
            get { return OwnTransform; }
        }

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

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
            // A [RequireComponent] attribute on the added type is ignored in this stub, whereas
            // Unity adds the required components as well.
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

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> Result = new List<T>();
            CollectInChildren(Result, includeInactive, false);
            return Result.ToArray();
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

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool Received = activeInHierarchy && Engine.SendToObject(this, methodName, value);
            if (!Received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined simply yields null in this stub, unlike Unity, which
            // throws.
            foreach (GameObject Go in Engine.Objects)
            {
                if (Go.tag == tag && Go.activeInHierarchy)
                {
                    return Go;
                }
            }
            return null;
        }
    }
}
