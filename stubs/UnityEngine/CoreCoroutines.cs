// Stand-in for Unity's coroutines and yield instructions (headless; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>
    /// This AsyncOperation has only isDone and progress, which the engine sets; Unity's also has a
    /// completed event, priority and allowSceneActivation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal Engine.WaitKind Kind;
        internal double WakeTime;
        internal object Awaited;
        internal Coroutine Parent;
        internal bool Done;
        internal int LastFrame = -1;
    }

    public static partial class Engine
    {
        internal enum WaitKind
        {
            Frame,
            Seconds,
            Condition,
            Child,
            EndOfFrame
        }

        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly Dictionary<Type, PropertyInfo> WaitProperties = new Dictionary<Type, PropertyInfo>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.IsDestroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine Started = new Coroutine { Owner = owner, Routine = routine };
            Coroutines.Add(Started);
            Advance(Started);
            return Started;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine C in Coroutines)
            {
                if (!C.Done && ReferenceEquals(C.Owner, owner) && match(C))
                {
                    C.Done = true;
                    C.Parent = null;
                }
            }
        }

        private static void Advance(Coroutine c)
        {
            c.LastFrame = Time.frameCount;
            bool More;
            try
            {
                More = c.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                More = false;
            }
            if (c.Done)
            {
                return;
            }
            if (!More)
            {
                c.Done = true;
                Coroutine Waiting = c.Parent;
                c.Parent = null;
                if (Waiting != null && !Waiting.Done)
                {
                    Advance(Waiting);
                }
                return;
            }
            Wait(c, c.Routine.Current);
        }

        private static void Wait(Coroutine c, object instruction)
        {
            c.Awaited = null;
            c.Kind = WaitKind.Frame;
            if (instruction == null)
            {
                return;
            }
            WaitForSeconds Seconds = instruction as WaitForSeconds;
            if (Seconds != null)
            {
                c.Kind = WaitKind.Seconds;
                c.WakeTime = Time.TimeNow + Seconds.Seconds;
            }
            else if (instruction is WaitForEndOfFrame)
            {
                // Unity resumes WaitForEndOfFrame after rendering, but nothing is rendered here,
                // so it resumes in the EndOfFrame pass that Step runs straight after LateUpdate.
                c.Kind = WaitKind.EndOfFrame;
            }
            else if (instruction is Coroutine)
            {
                Coroutine Child = (Coroutine)instruction;
                if (!Child.Done)
                {
                    c.Kind = WaitKind.Child;
                    Child.Parent = c;
                }
            }
            else if (instruction is AsyncOperation || instruction is CustomYieldInstruction || WaitProperty(instruction.GetType()) != null)
            {
                c.Kind = WaitKind.Condition;
                c.Awaited = instruction;
            }
            else if (instruction is IEnumerator)
            {
                Coroutine Child = StartCoroutine(c.Owner, (IEnumerator)instruction);
                if (Child != null && !Child.Done)
                {
                    c.Kind = WaitKind.Child;
                    Child.Parent = c;
                }
            }
        }

        /// <summary>
        /// The lookup is cached per type, and a null result is cached too, so types without either
        /// property are only searched once.
        /// </summary>
        private static PropertyInfo WaitProperty(Type type)
        {
            PropertyInfo Property;
            if (!WaitProperties.TryGetValue(type, out Property))
            {
                Property = type.GetProperty("keepWaiting", typeof(bool)) ?? type.GetProperty("isDone", typeof(bool));
                WaitProperties[type] = Property;
            }
            return Property;
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.Kind)
            {
                case WaitKind.Frame:
                    return true;
                case WaitKind.Seconds:
                    return Time.TimeNow >= c.WakeTime;
                case WaitKind.Condition:
                    try
                    {
                        CustomYieldInstruction Custom = c.Awaited as CustomYieldInstruction;
                        if (Custom != null)
                        {
                            return !Custom.keepWaiting;
                        }
                        AsyncOperation Operation = c.Awaited as AsyncOperation;
                        if (Operation != null)
                        {
                            return Operation.isDone;
                        }
                        PropertyInfo Property = WaitProperty(c.Awaited.GetType());
                        bool Value = (bool)Property.GetValue(c.Awaited);
                        return Property.Name == "isDone" ? Value : !Value;
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        return true;
                    }
                default:
                    return false;
            }
        }

        private static void RunCoroutines(WaitKind phase)
        {
            Coroutine[] Current = Coroutines.ToArray();
            foreach (Coroutine C in Current)
            {
                if (C.Done)
                {
                    continue;
                }
                if (C.Owner.IsDestroyed || !C.Owner.gameObject.activeInHierarchy)
                {
                    C.Done = true;
                    continue;
                }
                bool Due;
                if (phase == WaitKind.Frame)
                {
                    Due = C.Kind != WaitKind.EndOfFrame && C.LastFrame != Time.frameCount && Ready(C);
                }
                else
                {
                    Due = C.Kind == phase;
                }
                if (Due)
                {
                    Advance(C);
                }
            }
        }
    }
}
