// Stand-in for Unity's Component, Behaviour and MonoBehaviour (headless; see README).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject Owner;

        internal void Attach(GameObject owner)
        {
            Owner = owner;
        }

        internal virtual void Internal_OnCreate()
        {
        }

        internal virtual void Internal_OnDestroy()
        {
        }

        public GameObject gameObject
        {
            get { return Owner; }
        }

        public Transform transform
        {
            get { return Owner.transform; }
        }

        public override string name
        {
            get { return Owner.name; }
            set { Owner.name = value; }
        }

        public string tag
        {
            get { return Owner.tag; }
            set { Owner.tag = value; }
        }

        public T GetComponent<T>()
        {
            return Owner.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Owner.GetComponentsInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return Owner.GetComponentsInParent<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool Enabled = true;

        public bool enabled
        {
            get { return Enabled; }
            set
            {
                if (Enabled == value)
                {
                    return;
                }
                Enabled = value;
                MonoBehaviour Script = this as MonoBehaviour;
                if (Script != null && !IsDestroyed)
                {
                    Engine.Refresh(Script);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return Enabled && !IsDestroyed && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal Engine.MessageTable Messages;
        internal bool Awoken;
        internal bool Running;
        internal bool Listed;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }
}
