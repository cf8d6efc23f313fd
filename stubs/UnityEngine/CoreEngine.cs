// Stand-in for Unity's player loop and object bookkeeping (headless; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Unity sets frame length from the clock, but here each Step passes this fixed 1/60 s to
        /// Time.BeginFrame, and Run turns seconds into Steps, so Run(1) gives 60 frames and
        /// Run(0.5) gives 30.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        internal sealed class MessageTable
        {
            public MethodInfo Awake;
            public MethodInfo OnEnable;
            public MethodInfo Start;
            public MethodInfo FixedUpdate;
            public MethodInfo Update;
            public MethodInfo LateUpdate;
            public MethodInfo OnDisable;
            public MethodInfo OnDestroy;
        }

        private sealed class Receiver
        {
            public MethodInfo Method;
            public Type Parameter;
        }

        private sealed class PendingDestroy
        {
            public Object Target;
            public double Time;
        }

        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, MessageTable> Tables = new Dictionary<Type, MessageTable>();
        private static readonly Dictionary<(Type, string), Receiver[]> NamedMethods = new Dictionary<(Type, string), Receiver[]>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> Running = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> Snapshot = new List<MonoBehaviour>();
        private static readonly List<PendingDestroy> Destroys = new List<PendingDestroy>();
        private static readonly object[] NoArgs = new object[0];

        public static bool QuitRequested { get; internal set; }

        public static IList<GameObject> AllGameObjects
        {
            get
            {
                List<GameObject> Result = new List<GameObject>();
                foreach (GameObject Go in Objects)
                {
                    if (!Go.IsDestroyed && !Go.transform.root.gameObject.IsPrefab)
                    {
                        Result.Add(Go);
                    }
                }
                return Result;
            }
        }

        /// <summary>
        /// MakePrefab has no Unity counterpart: it detaches the root, marks it as a template that
        /// AllGameObjects leaves out, and runs RefreshTree over it if the tree was active.
        /// </summary>
        public static void MakePrefab(GameObject root)
        {
            if (Object.IsNull(root) || root.IsPrefab)
            {
                return;
            }
            root.transform.SetParent(null, true);
            bool WasActive = root.activeInHierarchy;
            root.IsPrefab = true;
            if (WasActive)
            {
                RefreshTree(root);
            }
        }

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
        }

        internal static MessageTable GetMessages(Type type)
        {
            MessageTable Table;
            if (!Tables.TryGetValue(type, out Table))
            {
                Table = new MessageTable();
                Table.Awake = FindMessage(type, "Awake");
                Table.OnEnable = FindMessage(type, "OnEnable");
                Table.Start = FindMessage(type, "Start");
                Table.FixedUpdate = FindMessage(type, "FixedUpdate");
                Table.Update = FindMessage(type, "Update");
                Table.LateUpdate = FindMessage(type, "LateUpdate");
                Table.OnDisable = FindMessage(type, "OnDisable");
                Table.OnDestroy = FindMessage(type, "OnDestroy");
                Tables[type] = Table;
            }
            return Table;
        }

        private static MethodInfo FindMessage(Type type, string name)
        {
            foreach (Receiver Found in FindMethods(type, name))
            {
                if (Found.Parameter == null)
                {
                    return Found.Method;
                }
            }
            return null;
        }

        private static Receiver[] FindMethods(Type type, string name)
        {
            Receiver[] Found;
            if (!NamedMethods.TryGetValue((type, name), out Found))
            {
                List<Receiver> List = new List<Receiver>();
                for (Type T = type; T != null && T != typeof(MonoBehaviour); T = T.BaseType)
                {
                    foreach (MethodInfo Method in T.GetMethods(AnyInstance))
                    {
                        ParameterInfo[] Parameters = Method.GetParameters();
                        if (Method.Name == name && !Method.IsGenericMethodDefinition && Parameters.Length <= 1)
                        {
                            List.Add(new Receiver { Method = Method, Parameter = Parameters.Length == 0 ? null : Parameters[0].ParameterType });
                        }
                    }
                }
                Found = List.ToArray();
                NamedMethods[(type, name)] = Found;
            }
            return Found;
        }

        private static object Call(MonoBehaviour target, MethodInfo method, object[] args)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                // As Unity does with an exception thrown by a message, Call logs it and the loop
                // goes on; DoNotWrapExceptions keeps the script's own exception in the log instead
                // of a TargetInvocationException.
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static object Invoke(MonoBehaviour target, string methodName, object value, bool logMissing)
        {
            Receiver Found = PickMethod(FindMethods(target.GetType(), methodName), value);
            if (Found == null)
            {
                if (logMissing)
                {
                    Debug.LogError("Trying to call " + methodName + " on " + target.name + ", which has no such method.");
                }
                return null;
            }
            return Call(target, Found.Method, Found.Parameter == null ? NoArgs : new object[] { value });
        }

        private static Receiver PickMethod(Receiver[] methods, object value)
        {
            Receiver Fallback = null;
            foreach (Receiver Candidate in methods)
            {
                if (Candidate.Parameter != null)
                {
                    if (value == null ? !Candidate.Parameter.IsValueType : Candidate.Parameter.IsInstanceOfType(value))
                    {
                        return Candidate;
                    }
                }
                else if (Fallback == null)
                {
                    Fallback = Candidate;
                }
            }
            return Fallback;
        }

        internal static bool SendToObject(GameObject go, string methodName, object value)
        {
            bool Received = false;
            foreach (Component C in go.Components.ToArray())
            {
                MonoBehaviour Script = C as MonoBehaviour;
                if (Script == null || Script.IsDestroyed)
                {
                    continue;
                }
                Receiver Found = PickMethod(FindMethods(Script.GetType(), methodName), value);
                if (Found != null)
                {
                    Received = true;
                    Call(Script, Found.Method, Found.Parameter == null ? NoArgs : new object[] { value });
                }
            }
            return Received;
        }

        public static void SendToAll(string methodName, object value = null)
        {
            foreach (GameObject Go in Objects.ToArray())
            {
                if (!Go.IsDestroyed && Go.activeInHierarchy)
                {
                    SendToObject(Go, methodName, value);
                }
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component C in go.Components.ToArray())
            {
                MonoBehaviour Script = C as MonoBehaviour;
                if (Script != null)
                {
                    Refresh(Script);
                }
            }
            foreach (Transform Child in go.transform.Children.ToArray())
            {
                if (Child.gameObject.ActiveSelf)
                {
                    RefreshTree(Child.gameObject);
                }
            }
        }

        internal static void Refresh(MonoBehaviour script)
        {
            if (script.IsDestroyed)
            {
                return;
            }
            if (script.Messages == null)
            {
                script.Messages = GetMessages(script.GetType());
            }
            bool Live = script.gameObject.activeInHierarchy;
            if (Live && !script.Awoken)
            {
                script.Awoken = true;
                Call(script, script.Messages.Awake, NoArgs);
                if (script.IsDestroyed)
                {
                    return;
                }
                Live = script.gameObject.activeInHierarchy;
            }
            bool ShouldRun = Live && script.Enabled;
            if (ShouldRun && !script.Running)
            {
                script.Running = true;
                if (!script.Listed)
                {
                    script.Listed = true;
                    Running.Add(script);
                }
                Call(script, script.Messages.OnEnable, NoArgs);
            }
            else if (!ShouldRun && script.Running)
            {
                script.Running = false;
                Call(script, script.Messages.OnDisable, NoArgs);
            }
            if (!script.gameObject.activeInHierarchy)
            {
                StopCoroutines(script, c => true);
            }
        }

        internal static IEnumerable<Object> FindLive(Type type, bool firstOnly)
        {
            foreach (GameObject Go in Objects.ToArray())
            {
                if (Go.IsDestroyed || !Go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(Go))
                {
                    yield return Go;
                }
                foreach (Component C in Go.Components)
                {
                    if (type.IsInstanceOfType(C) && !C.IsDestroyed)
                    {
                        yield return C;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike DestroyNow, a queued target is not touched at once: even with a delay of zero or
        /// less it waits for RunDestroys, which Step runs after LateUpdate and the end-of-frame
        /// coroutines, close to Unity, which destroys after the current Update loop.
        /// </summary>
        internal static void QueueDestroy(Object target, float delay)
        {
            Destroys.Add(new PendingDestroy { Target = target, Time = Time.TimeNow + Math.Max(0f, delay) });
        }

        internal static void DestroyNow(Object target)
        {
            if (Object.IsNull(target))
            {
                return;
            }
            GameObject Go = target as GameObject;
            if (Go != null)
            {
                List<GameObject> Tree = new List<GameObject>();
                CollectTree(Go, Tree);
                foreach (GameObject Member in Tree)
                {
                    foreach (Component C in Member.Components.ToArray())
                    {
                        DisableForDestroy(C as MonoBehaviour);
                    }
                }
                foreach (GameObject Member in Tree)
                {
                    foreach (Component C in Member.Components.ToArray())
                    {
                        FinishComponent(C);
                    }
                    Member.IsDestroyed = true;
                }
                Go.transform.AttachTo(null);
                Objects.RemoveAll(o => o.IsDestroyed);
                return;
            }
            Component Part = target as Component;
            if (Part != null)
            {
                if (Part is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                DisableForDestroy(Part as MonoBehaviour);
                FinishComponent(Part);
                Part.gameObject.Components.Remove(Part);
                return;
            }
            target.IsDestroyed = true;
        }

        private static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform Child in go.transform.Children)
            {
                CollectTree(Child.gameObject, tree);
            }
        }

        private static void DisableForDestroy(MonoBehaviour script)
        {
            if (script == null || script.IsDestroyed)
            {
                return;
            }
            StopCoroutines(script, c => true);
            if (script.Running)
            {
                script.Running = false;
                Call(script, script.Messages.OnDisable, NoArgs);
            }
        }

        private static void FinishComponent(Component part)
        {
            if (part.IsDestroyed)
            {
                return;
            }
            MonoBehaviour Script = part as MonoBehaviour;
            if (Script != null)
            {
                Script.Running = false;
                StopCoroutines(Script, c => true);
                if (Script.Awoken)
                {
                    Call(Script, Script.Messages.OnDestroy, NoArgs);
                }
            }
            try
            {
                part.Internal_OnDestroy();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            part.IsDestroyed = true;
        }

        private static void RunDestroys()
        {
            if (Destroys.Count == 0)
            {
                return;
            }
            double Now = Time.TimeNow;
            List<PendingDestroy> Due = Destroys.FindAll(d => d.Time <= Now);
            Destroys.RemoveAll(d => d.Time <= Now);
            foreach (PendingDestroy Entry in Due)
            {
                DestroyNow(Entry.Target);
            }
        }

        private static void RunMessage(Func<MessageTable, MethodInfo> pick)
        {
            Snapshot.Clear();
            Snapshot.AddRange(Running);
            foreach (MonoBehaviour Script in Snapshot)
            {
                if (Script.Running && Script.Started && !Script.IsDestroyed)
                {
                    MethodInfo Method = pick(Script.Messages);
                    if (Method != null)
                    {
                        Call(Script, Method, NoArgs);
                    }
                }
            }
        }

        private static void RunStarts()
        {
            for (int Pass = 0; Pass < 8; Pass++)
            {
                bool Any = false;
                Snapshot.Clear();
                Snapshot.AddRange(Running);
                foreach (MonoBehaviour Script in Snapshot)
                {
                    if (!Script.Running || Script.Started || Script.IsDestroyed)
                    {
                        continue;
                    }
                    Any = true;
                    Script.Started = true;
                    IEnumerator Routine = Call(Script, Script.Messages.Start, NoArgs) as IEnumerator;
                    if (Routine != null && !Script.IsDestroyed && Script.gameObject.activeInHierarchy)
                    {
                        StartCoroutine(Script, Routine);
                    }
                }
                if (!Any)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Nothing in this stub moves unless the host calls Step. As in Unity, FixedUpdate and
        /// physics come before Update, and yield-null coroutines resume between Update and
        /// LateUpdate; as nothing is rendered, end-of-frame coroutines run straight after
        /// LateUpdate.
        /// </summary>
        public static void Step()
        {
            Time.BeginFrame(FrameTime);
            while (Time.FixedStepDue())
            {
                Time.BeginFixedStep();
                RunStarts();
                RunMessage(t => t.FixedUpdate);
                try
                {
                    Physics.Simulate(Time.fixedDeltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                Time.EndFixedStep();
            }
            RunStarts();
            RunMessage(t => t.Update);
            RunCoroutines(WaitKind.Frame);
            RunMessage(t => t.LateUpdate);
            RunCoroutines(WaitKind.EndOfFrame);
            RunDestroys();
            SceneManagement.SceneManager.RunPendingLoads();
            Input.EndFrame();
            Running.RemoveAll(Unlist);
            Coroutines.RemoveAll(c => c.Done);
        }

        private static bool Unlist(MonoBehaviour script)
        {
            if (script.Running && !script.IsDestroyed)
            {
                return false;
            }
            script.Listed = false;
            return true;
        }

        public static void Run(float seconds)
        {
            int Frames = (int)Math.Round(seconds / FrameTime);
            // The loop ends early once QuitRequested is set, which Application.Quit does, so code
            // that quits stops the run as a quitting player would.
            for (int i = 0; i < Frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Unity has no such call: live root objects are destroyed first, so their OnDisable and
        /// OnDestroy run, then every registry, cache, clock and setting the stub keeps is emptied
        /// or reloaded for the next run.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject Go in Objects.ToArray())
            {
                if (!Go.IsDestroyed && Go.transform.ParentTransform == null)
                {
                    DestroyNow(Go);
                }
            }
            Objects.Clear();
            Running.Clear();
            Destroys.Clear();
            Coroutines.Clear();
            Tables.Clear();
            NamedMethods.Clear();
            Time.ResetClock();
            SceneManagement.SceneManager.ResetLoads();
            Resources.Clear();
            QuitRequested = false;
            Input.Reset();
            Random.InitState(Random.DefaultSeed);
            Application.ResetPaths();
            PlayerPrefs.Reload();
        }
    }
}
