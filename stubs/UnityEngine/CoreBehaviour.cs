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

        public bool CompareTag(string tag)
        {
            return Owner.tag == tag;
        }

        public T GetComponent<T>()
        {
            return Owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return Owner.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return Owner.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return Owner.GetComponents<T>();
        }

        public void GetComponents<T>(List<T> results)
        {
            Owner.GetComponents(results);
        }

        public Component[] GetComponents(Type type)
        {
            return Owner.GetComponents(type);
        }

        public T GetComponentInChildren<T>()
        {
            return Owner.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return Owner.GetComponentInChildren<T>(includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return Owner.GetComponentInChildren(type, includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Owner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Owner.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            Owner.GetComponentsInChildren(includeInactive, results);
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            Owner.GetComponentsInChildren(false, results);
        }

        public T GetComponentInParent<T>()
        {
            return Owner.GetComponentInParent<T>();
        }

        public Component GetComponentInParent(Type type)
        {
            return Owner.GetComponentInParent(type);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return Owner.GetComponentsInParent<T>(includeInactive);
        }

        public void SendMessage(string methodName)
        {
            Owner.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Owner.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Owner.SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Owner.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Owner.BroadcastMessage(methodName, parameter, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Owner.SendMessageUpwards(methodName, value, options);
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

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator Routine = Engine.Invoke(this, methodName, value, true) as IEnumerator;
            if (Routine == null)
            {
                return null;
            }
            return Engine.StartCoroutine(this, Routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, c => ReferenceEquals(c.Routine, routine));
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, c => ReferenceEquals(c, routine));
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, c => c.MethodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, c => c.InvokeName == null);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Coroutine Started = Engine.StartCoroutine(this, InvokeRoutine(methodName, time, repeatRate), null);
            if (Started != null && !Started.Done)
            {
                Started.InvokeName = methodName;
            }
        }

        private IEnumerator InvokeRoutine(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Invoke(this, methodName, null, true);
                if (repeatRate < 0f)
                {
                    yield break;
                }
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public void CancelInvoke()
        {
            Engine.StopCoroutines(this, c => c.InvokeName != null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.StopCoroutines(this, c => c.InvokeName == methodName);
        }

        public bool IsInvoking()
        {
            return Engine.HasCoroutine(this, c => c.InvokeName != null);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.HasCoroutine(this, c => c.InvokeName == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
