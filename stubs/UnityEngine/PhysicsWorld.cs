// Stand-in for Unity's Physics world, queries and contact messages (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    /// <summary>
    /// Unlike Unity's Collision, this one has no contactCount, GetContact, GetContacts or impulse;
    /// the contacts array is the only way to read points.
    /// </summary>
    public class Collision
    {
        public Vector3 relativeVelocity { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    // An axis-aligned box in world space: the shape every collider is judged by.
    internal struct PhysicsBox
    {
        public Vector3 Min;
        public Vector3 Max;

        public PhysicsBox(Vector3 min, Vector3 max)
        {
            Min = min;
            Max = max;
        }

        public PhysicsBox Expanded(float by)
        {
            Vector3 E = new Vector3(by, by, by);
            return new PhysicsBox(Min - E, Max + E);
        }

        public PhysicsBox Moved(Vector3 by)
        {
            return new PhysicsBox(Min + by, Max + by);
        }

        public bool Overlaps(PhysicsBox other)
        {
            return Min.x <= other.Max.x && Max.x >= other.Min.x && Min.y <= other.Max.y && Max.y >= other.Min.y && Min.z <= other.Max.z && Max.z >= other.Min.z;
        }

        public bool ContainsStrictly(Vector3 p)
        {
            return p.x > Min.x && p.x < Max.x && p.y > Min.y && p.y < Max.y && p.z > Min.z && p.z < Max.z;
        }

        public Vector3 Closest(Vector3 p)
        {
            return new Vector3(Mathf.Clamp(p.x, Min.x, Max.x), Mathf.Clamp(p.y, Min.y, Max.y), Mathf.Clamp(p.z, Min.z, Max.z));
        }

        // Slab test. A ray that starts inside the box does not hit it, as in Unity.
        public bool Ray(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0;
            normal = Vector3.zero;
            if (ContainsStrictly(origin))
                return false;
            float Enter = float.NegativeInfinity;
            float Exit = float.PositiveInfinity;
            int EnterAxis = -1;
            float EnterSign = 0;
            for (int Axis = 0; Axis < 3; Axis++)
            {
                float O = Axis == 0 ? origin.x : Axis == 1 ? origin.y : origin.z;
                float D = Axis == 0 ? dir.x : Axis == 1 ? dir.y : dir.z;
                float Lo = Axis == 0 ? Min.x : Axis == 1 ? Min.y : Min.z;
                float Hi = Axis == 0 ? Max.x : Axis == 1 ? Max.y : Max.z;
                if (Mathf.Abs(D) < 1e-9f)
                {
                    if (O < Lo || O > Hi)
                        return false;
                    continue;
                }
                float T1 = (Lo - O) / D;
                float T2 = (Hi - O) / D;
                float Sign = -1;
                if (T1 > T2)
                {
                    float Tmp = T1;
                    T1 = T2;
                    T2 = Tmp;
                    Sign = 1;
                }
                if (T1 > Enter)
                {
                    Enter = T1;
                    EnterAxis = Axis;
                    EnterSign = Sign;
                }
                if (T2 < Exit)
                    Exit = T2;
                if (Enter > Exit)
                    return false;
            }
            if (EnterAxis < 0 || Enter < 0 || Enter > maxDistance)
                return false;
            distance = Enter;
            normal = new Vector3(EnterAxis == 0 ? EnterSign : 0, EnterAxis == 1 ? EnterSign : 0, EnterAxis == 2 ? EnterSign : 0);
            return true;
        }
    }

    /// <summary>
    /// Unity's Physics also offers RaycastAll, OverlapSphere, BoxCast, CapsuleCast and
    /// IgnoreCollision; none of these exist here.
    /// </summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool queriesHitTriggers { get; set; } = true;

        // Touching within this distance counts as a contact, so a resting body stays in contact.
        private const float ContactSlop = 0.01f;

        private static readonly List<Collider> Colliders = new List<Collider>();
        private static readonly List<Rigidbody> Bodies = new List<Rigidbody>();
        private static Dictionary<long, ContactPair> Contacts = new Dictionary<long, ContactPair>();

        private class ContactPair
        {
            public Collider A;
            public Collider B;
            public bool IsTrigger;
            public Vector3 RelativeVelocity;
            public Vector3 Normal;
        }

        internal static void Register(Collider c)
        {
            if (!Colliders.Contains(c))
                Colliders.Add(c);
        }

        internal static void Unregister(Collider c)
        {
            Colliders.Remove(c);
        }

        internal static void Register(Rigidbody b)
        {
            if (!Bodies.Contains(b))
                Bodies.Add(b);
        }

        internal static void Unregister(Rigidbody b)
        {
            Bodies.Remove(b);
        }

        internal static Rigidbody FindBody(Collider c)
        {
            if (c == null)
                return null;
            Transform T = c.transform;
            while (T != null)
            {
                Rigidbody B = T.GetComponent<Rigidbody>();
                if (B != null)
                    return B;
                T = T.parent;
            }
            return null;
        }

        #region Queries
        private static bool Accepts(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if (c is WheelCollider || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.IsLive)
                return false;
            if (c.isTrigger)
            {
                if (q == QueryTriggerInteraction.Ignore || (q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers))
                    return false;
            }
            return true;
        }

        // Inside a step the wheels cast against the step's live colliders only, and the boxes of
        // colliders without a body, which do not move during the step, are worked out once.
        private static List<Collider> StepColliders;
        private static readonly Dictionary<Collider, PhysicsBox> StillBoxes = new Dictionary<Collider, PhysicsBox>();

        private static PhysicsBox BoxOf(Collider c)
        {
            PhysicsBox Box;
            return StillBoxes.TryGetValue(c, out Box) ? Box : c.WorldBox();
        }

        private static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q, Rigidbody ignoreBody)
        {
            List<Collider> Colliders = StepColliders ?? Physics.Colliders;
            hitInfo = new RaycastHit();
            float Length = direction.magnitude;
            if (Length < 1e-9f)
                return false;
            Vector3 Dir = direction / Length;
            float Best = float.PositiveInfinity;
            bool Found = false;
            for (int i = 0; i < Colliders.Count; i++)
            {
                Collider C = Colliders[i];
                if (!Accepts(C, layerMask, q))
                    continue;
                PhysicsBox Box = BoxOf(C);
                float Distance;
                Vector3 Normal;
                if (!Box.Expanded(radius).Ray(origin, Dir, Mathf.Min(maxDistance, Best), out Distance, out Normal))
                    continue;
                if (Distance >= Best)
                    continue;
                if (ignoreBody != null && FindBody(C) == ignoreBody)
                    continue;
                Best = Distance;
                Found = true;
                Vector3 At = origin + Dir * Distance;
                hitInfo = new RaycastHit
                {
                    point = radius > 0 ? Box.Closest(At) : At,
                    normal = Normal,
                    distance = Distance,
                    collider = C
                };
            }
            return Found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit Hit;
            return Cast(origin, 0, direction, out Hit, maxDistance, layerMask, queryTriggerInteraction, null);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, 0, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction, null);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit Hit;
            return Linecast(start, end, out Hit, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 Delta = end - start;
            return Cast(start, 0, Delta, out hitInfo, Delta.magnitude, layerMask, queryTriggerInteraction, null);
        }

        // Sweeps the sphere's centre against each box grown by the radius; boxes the sphere
        // already overlaps at its start are not hit, as in Unity.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, Mathf.Max(radius, 0), direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction, null);
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            for (int i = 0; i < Colliders.Count; i++)
            {
                Collider C = Colliders[i];
                if (!Accepts(C, layerMask, queryTriggerInteraction))
                    continue;
                if ((C.WorldBox().Closest(position) - position).sqrMagnitude <= radius * radius)
                    return true;
            }
            return false;
        }
        #endregion

        #region Simulation
        /// <summary>
        /// Bodies never sleep and are not interpolated, unlike Unity, and each call moves every
        /// live, non-kinematic body by its velocity before any overlap is checked. With no
        /// continuous detection such as Unity offers, a body fast enough to cross a thin collider
        /// within one step passes through it.
        /// </summary>
        public static void Simulate(float step)
        {
            if (step <= 0)
                return;
            Colliders.RemoveAll(c => c == null);
            Bodies.RemoveAll(b => b == null);

            List<Rigidbody> Live = new List<Rigidbody>();
            foreach (Rigidbody B in Bodies)
                if (B.gameObject.activeInHierarchy)
                    Live.Add(B);

            List<Collider> Solid = new List<Collider>();
            List<Collider> All = new List<Collider>();
            List<WheelCollider> Wheels = new List<WheelCollider>();
            Dictionary<Collider, Rigidbody> Owner = new Dictionary<Collider, Rigidbody>();
            foreach (Collider C in Colliders)
            {
                if (!C.IsLive)
                {
                    WheelCollider Off = C as WheelCollider;
                    if (Off != null)
                        Off.Grounded = false;
                    continue;
                }
                Owner[C] = FindBody(C);
                if (C is WheelCollider)
                    Wheels.Add((WheelCollider)C);
                else
                {
                    All.Add(C);
                    if (!C.isTrigger)
                        Solid.Add(C);
                }
            }

            StillBoxes.Clear();
            foreach (Collider C in All)
                if (Owner[C] == null)
                    StillBoxes[C] = C.WorldBox();
            StepColliders = All;
            foreach (Rigidbody B in Live)
            {
                if (B.HasMoveRotation)
                    B.transform.rotation = B.MoveRotationTarget;
                if (!B.isKinematic)
                    Integrate(B, step, Wheels, Owner);
                else
                {
                    foreach (WheelCollider W in Wheels)
                        if (Owner[W] == B)
                            ProbeWheel(W, B, step, false);
                }
                B.ClearPending();
            }
            StepColliders = null;
            foreach (WheelCollider W in Wheels)
                if (Owner[W] == null)
                    W.Grounded = false;

            Dictionary<long, ContactPair> Current = new Dictionary<long, ContactPair>();
            foreach (Rigidbody B in Live)
                if (!B.isKinematic)
                    ResolvePenetrations(B, Solid, Owner, Current);

            FindContacts(All, Owner, Current);
            StillBoxes.Clear();
            SendMessages(Current);
        }

        private static void Integrate(Rigidbody b, float step, List<WheelCollider> wheels, Dictionary<Collider, Rigidbody> owner)
        {
            Vector3 V = b.velocity;
            Vector3 W = b.angularVelocity;
            Vector3 Accel = b.PendingAcceleration;
            if (b.useGravity)
                Accel += gravity;
            V += Accel * step + b.PendingVelocityChange;
            b.velocity = V;

            int Grounded = 0;
            foreach (WheelCollider Wheel in wheels)
                if (owner[Wheel] == b && ProbeWheel(Wheel, b, step, false) >= 0)
                    Grounded++;
            Vector3 Lift = Vector3.zero;
            foreach (WheelCollider Wheel in wheels)
            {
                if (owner[Wheel] != b || !Wheel.Grounded)
                    continue;
                float Force = ProbeWheel(Wheel, b, step, true, Grounded);
                Lift += Wheel.LastHit.normal * Force;
            }
            V = b.velocity + Lift / b.mass * step;

            // A wheel pressed past its full travel stops the body moving further into the ground.
            foreach (WheelCollider Wheel in wheels)
            {
                if (owner[Wheel] != b || !Wheel.Grounded || Wheel.Bottomed <= 0)
                    continue;
                Vector3 N = Wheel.LastHit.normal;
                float Into = Vector3.Dot(V, N);
                if (Into < 0)
                    V -= N * Into;
                b.transform.position += N * Wheel.Bottomed;
            }

            V *= Mathf.Clamp01(1 - b.drag * step);
            W *= Mathf.Clamp01(1 - b.angularDrag * step);
            RigidbodyConstraints K = b.constraints;
            if ((K & RigidbodyConstraints.FreezePositionX) != 0) V.x = 0;
            if ((K & RigidbodyConstraints.FreezePositionY) != 0) V.y = 0;
            if ((K & RigidbodyConstraints.FreezePositionZ) != 0) V.z = 0;
            if ((K & RigidbodyConstraints.FreezeRotationX) != 0) W.x = 0;
            if ((K & RigidbodyConstraints.FreezeRotationY) != 0) W.y = 0;
            if ((K & RigidbodyConstraints.FreezeRotationZ) != 0) W.z = 0;
            if (W.magnitude > b.maxAngularVelocity)
                W = W.normalized * b.maxAngularVelocity;
            b.velocity = V;
            b.angularVelocity = W;

            if (V != Vector3.zero)
                b.transform.position += V * step;
            float Spin = W.magnitude;
            if (Spin > 1e-9f)
                b.transform.rotation = Quaternion.AngleAxis(Spin * step * Mathf.Rad2Deg, W / Spin) * b.transform.rotation;
        }

        // Casts down the wheel's axis for the ground within radius + suspension distance. With
        // applyForce it returns the spring and damper force for this step; the hit's force adds
        // the blow of a suspension pressed past its travel, which Integrate takes as a stop.
        private static float ProbeWheel(WheelCollider w, Rigidbody b, float step, bool applyForce, int grounded = 1)
        {
            Vector3 Down = -w.transform.up;
            float Radius = w.WorldRadius;
            float Travel = Mathf.Max(w.suspensionDistance, 0);
            RaycastHit Hit;
            w.Bottomed = 0;
            if (!Cast(w.Anchor, 0, Down, out Hit, Radius + Travel, AllLayers, QueryTriggerInteraction.Ignore, b))
            {
                w.Grounded = false;
                w.LastHit = new WheelHit();
                return -1;
            }
            float Force = 0;
            float Blow = 0;
            if (applyForce)
            {
                float Compression = Travel - (Hit.distance - Radius);
                float Closing = -Vector3.Dot(b.velocity, Hit.normal);
                float Share = b.mass / Mathf.Max(grounded, 1);
                float Damping = w.suspensionSpring.damper * Closing;
                if (Closing > 0)
                    Damping = Mathf.Min(Damping, Share * Closing / step);
                Force = Mathf.Max(0, w.suspensionSpring.spring * Mathf.Min(Compression, Travel) + Damping);
                if (Compression > Travel)
                {
                    w.Bottomed = Compression - Travel;
                    if (Closing > 0)
                        Blow = Share * Closing / step;
                }
            }
            w.Grounded = true;
            w.LastHit = new WheelHit { point = Hit.point, normal = Hit.normal, force = Force + Blow, collider = Hit.collider };
            return Force;
        }

        private static long PairKey(Collider a, Collider b)
        {
            int IdA = a.GetInstanceID();
            int IdB = b.GetInstanceID();
            if (IdA > IdB)
            {
                int Tmp = IdA;
                IdA = IdB;
                IdB = Tmp;
            }
            return ((long)IdA << 32) | (uint)IdB;
        }

        // Pushes the body's solid colliders out of every other solid collider along the axis of
        // least penetration, and takes away the velocity into it.
        private static void ResolvePenetrations(Rigidbody b, List<Collider> solid, Dictionary<Collider, Rigidbody> owner, Dictionary<long, ContactPair> current)
        {
            foreach (Collider Mine in solid)
            {
                if (owner[Mine] != b)
                    continue;
                PhysicsBox A = Mine.WorldBox();
                foreach (Collider Other in solid)
                {
                    Rigidbody OtherBody = owner[Other];
                    if (OtherBody == b)
                        continue;
                    PhysicsBox B = BoxOf(Other);
                    if (!A.Overlaps(B))
                        continue;
                    float[] Push =
                    {
                        B.Max.x - A.Min.x, A.Max.x - B.Min.x,
                        B.Max.y - A.Min.y, A.Max.y - B.Min.y,
                        B.Max.z - A.Min.z, A.Max.z - B.Min.z
                    };
                    int Least = 0;
                    for (int i = 1; i < 6; i++)
                        if (Push[i] < Push[Least])
                            Least = i;
                    float Sign = Least % 2 == 0 ? 1 : -1;
                    int Axis = Least / 2;
                    Vector3 N = new Vector3(Axis == 0 ? Sign : 0, Axis == 1 ? Sign : 0, Axis == 2 ? Sign : 0);
                    Vector3 OtherVelocity = OtherBody != null ? OtherBody.velocity : Vector3.zero;
                    Vector3 Relative = b.velocity - OtherVelocity;
                    long Key = PairKey(Mine, Other);
                    if (!current.ContainsKey(Key))
                        current[Key] = new ContactPair { A = Mine, B = Other, IsTrigger = false, RelativeVelocity = Relative, Normal = N };
                    if (Push[Least] > 0)
                    {
                        // The whole overlap is removed by moving this body alone, and the other
                        // side stays put even if it has a body of its own, whereas Unity's solver
                        // shares the separation between two dynamic bodies.
                        b.transform.position += N * Push[Least];
                        A = Mine.WorldBox();
                    }
                    // Only the velocity into the contact is taken away: there is no bounce,
                    // friction or spin from the contact, unlike Unity's solver, which applies
                    // material bounciness and friction and can turn the body.
                    float Into = Vector3.Dot(Relative, N);
                    if (Into < 0)
                        b.velocity -= N * Into;
                }
            }
        }

        /// <summary>
        /// Layers play no part in which pairs touch here, whereas Unity skips pairs whose layers
        /// its collision matrix sets apart.
        /// </summary>
        private static void FindContacts(List<Collider> all, Dictionary<Collider, Rigidbody> owner, Dictionary<long, ContactPair> current)
        {
            PhysicsBox[] Boxes = new PhysicsBox[all.Count];
            Rigidbody[] Owners = new Rigidbody[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                Boxes[i] = BoxOf(all[i]).Expanded(ContactSlop * 0.5f);
                Owners[i] = owner[all[i]];
            }
            for (int i = 0; i < all.Count; i++)
            {
                Rigidbody BodyA = Owners[i];
                for (int j = i + 1; j < all.Count; j++)
                {
                    Rigidbody BodyB = Owners[j];
                    if (BodyA == null && BodyB == null)
                        continue;
                    if (BodyA == BodyB)
                        continue;
                    bool Trigger = all[i].isTrigger || all[j].isTrigger;
                    if (!Trigger && (BodyA == null || BodyA.isKinematic) && (BodyB == null || BodyB.isKinematic))
                        continue;
                    if (!Boxes[i].Overlaps(Boxes[j]))
                        continue;
                    long Key = PairKey(all[i], all[j]);
                    if (current.ContainsKey(Key))
                        continue;
                    Vector3 VA = BodyA != null ? BodyA.velocity : Vector3.zero;
                    Vector3 VB = BodyB != null ? BodyB.velocity : Vector3.zero;
                    // Pairs found only here report an upward normal whichever side they touch on,
                    // unlike Unity, which reports the real contact normal.
                    current[Key] = new ContactPair { A = all[i], B = all[j], IsTrigger = Trigger, RelativeVelocity = VA - VB, Normal = Vector3.up };
                }
            }
        }

        private static void SendMessages(Dictionary<long, ContactPair> current)
        {
            Dictionary<long, ContactPair> Previous = Contacts;
            Contacts = current;
            foreach (KeyValuePair<long, ContactPair> Entry in current)
            {
                ContactPair P = Entry.Value;
                // An earlier message of this step may have turned one side off.
                if (!P.A.IsLive || !P.B.IsLive)
                    continue;
                bool Stay = Previous.ContainsKey(Entry.Key);
                if (P.IsTrigger)
                    SendTriggerPair(P, Stay ? "OnTriggerStay" : "OnTriggerEnter");
                else
                    SendCollisionPair(P, Stay ? "OnCollisionStay" : "OnCollisionEnter");
            }
            // Unity sends no exit for a collider that was disabled, deactivated or destroyed.
            foreach (KeyValuePair<long, ContactPair> Entry in Previous)
            {
                ContactPair P = Entry.Value;
                if (current.ContainsKey(Entry.Key) || !P.A.IsLive || !P.B.IsLive)
                    continue;
                if (P.IsTrigger)
                    SendTriggerPair(P, "OnTriggerExit");
                else
                    SendCollisionPair(P, "OnCollisionExit");
            }
        }

        private static void SendTriggerPair(ContactPair p, string message)
        {
            SendTo(p.A, message, p.B);
            SendTo(p.B, message, p.A);
        }

        private static void SendCollisionPair(ContactPair p, string message)
        {
            PhysicsBox A = p.A.WorldBox().Expanded(ContactSlop);
            PhysicsBox B = p.B.WorldBox().Expanded(ContactSlop);
            Vector3 Lo = new Vector3(Mathf.Max(A.Min.x, B.Min.x), Mathf.Max(A.Min.y, B.Min.y), Mathf.Max(A.Min.z, B.Min.z));
            Vector3 Hi = new Vector3(Mathf.Min(A.Max.x, B.Max.x), Mathf.Min(A.Max.y, B.Max.y), Mathf.Min(A.Max.z, B.Max.z));
            // Each collision carries one contact point, the middle of the slop-grown overlap,
            // where Unity reports the actual contact points, often several.
            Vector3 Point = (Lo + Hi) * 0.5f;
            SendTo(p.A, message, MakeCollision(p.A, p.B, Point, p.Normal, p.RelativeVelocity));
            SendTo(p.B, message, MakeCollision(p.B, p.A, Point, -p.Normal, -p.RelativeVelocity));
        }

        private static Collision MakeCollision(Collider self, Collider other, Vector3 point, Vector3 normal, Vector3 relative)
        {
            return new Collision
            {
                collider = other,
                rigidbody = FindBody(other),
                relativeVelocity = relative,
                contacts = new ContactPoint[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } }
            };
        }

        // The message goes to the collider's object and, for a collider on a child, to its body's
        // object too.
        private static void SendTo(Collider self, string message, object arg)
        {
            if (self == null)
                return;
            GameObject Target = self.gameObject;
            Rigidbody Body = FindBody(self);
            Send(Target, message, arg);
            if (Body != null && Body.gameObject != Target)
                Send(Body.gameObject, message, arg);
        }

        private static void Send(GameObject target, string message, object arg)
        {
            if (target == null || !target.activeInHierarchy)
                return;
            try
            {
                target.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
            catch (Exception E)
            {
                Debug.LogException(E);
            }
        }
        #endregion
    }
}
