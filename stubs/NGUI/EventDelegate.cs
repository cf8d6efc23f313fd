// Stand-in for NGUI's EventDelegate (headless; see README).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;

    private Callback mCallback;
    /// <summary>
    /// Nothing in this stub sets mTarget or mMethodName, so Execute only runs mCallback, while NGUI
    /// can also build a delegate from a target and method name.
    /// </summary>
    private MonoBehaviour mTarget;
    private string mMethodName;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            return false;
        }
        for (Type type = mTarget.GetType(); type != null; type = type.BaseType)
        {
            // Only parameterless methods are matched here, whereas NGUI also binds methods that
            // take parameters.
            MethodInfo method = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(mTarget, null);
                return true;
            }
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null)
        {
            Callback call = obj as Callback;
            return call != null && mCallback != null && mCallback.Equals(call);
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (mCallback != null || other.mCallback != null)
        {
            return mCallback != null && mCallback.Equals(other.mCallback);
        }
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? string.Empty).GetHashCode();
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        List<EventDelegate> copy = new List<EventDelegate>(list);
        foreach (EventDelegate del in copy)
        {
            if (del == null || !list.Contains(del))
            {
                continue;
            }
            if (del.oneShot)
            {
                list.Remove(del);
            }
            del.Execute();
        }
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null)
        {
            return;
        }
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>
    /// If the callback is already listed, this stub returns a new delegate that is not in the list;
    /// NGUI returns the listed one.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        EventDelegate del = new EventDelegate(callback);
        Add(list, del, oneShot);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        Add(list, del, del != null && del.oneShot);
    }

    public static void Add(List<EventDelegate> list, EventDelegate del, bool oneShot)
    {
        if (list == null || del == null)
        {
            return;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(del))
            {
                return;
            }
        }
        del.oneShot = oneShot;
        list.Add(del);
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null || del == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Equals(del))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
