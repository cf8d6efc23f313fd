// Stand-in for Unity's colliders, WheelCollider, WheelHit and JointSpring (headless; see README).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The nearest Rigidbody up the parent chain, as a compound collider belongs to it.
        public Rigidbody attachedRigidbody
        {
            get { return Physics.FindBody(this); }
        }

        public Bounds bounds
        {
            get
            {
                PhysicsBox Box = WorldBox();
                return new Bounds((Box.Min + Box.Max) * 0.5f, Box.Max - Box.Min);
            }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            return WorldBox().Closest(position);
        }

        internal virtual PhysicsBox WorldBox()
        {
            Vector3 Center = transform.position;
            return new PhysicsBox(Center, Center);
        }

        internal bool IsLive
        {
            get { return this != null && enabled && gameObject.activeInHierarchy; }
        }

        internal static Vector3 AbsScale(Transform t)
        {
            Vector3 S = t.lossyScale;
            return new Vector3(Mathf.Abs(S.x), Mathf.Abs(S.y), Mathf.Abs(S.z));
        }

        internal override void Internal_OnCreate()
        {
            Physics.Register(this);
        }

        internal override void Internal_OnDestroy()
        {
            Physics.Unregister(this);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override PhysicsBox WorldBox()
        {
            Vector3 Center = transform.TransformPoint(center);
            // Rotation is ignored, so the box stays axis-aligned with its scaled size and a turned
            // box collides and reports bounds as if unturned; Unity uses an oriented box and grows
            // bounds to enclose it.
            Vector3 Half = Vector3.Scale(size, AbsScale(transform)) * 0.5f;
            Half = new Vector3(Mathf.Abs(Half.x), Mathf.Abs(Half.y), Mathf.Abs(Half.z));
            return new PhysicsBox(Center - Half, Center + Half);
        }
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct WheelHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float force;
        public Collider collider;
    }

    // A ray down the wheel's axis from its anchor holds the body up with a spring and damper
    // (Physics.Simulate); the wheel takes no part in collisions, triggers or queries.
    public class WheelCollider : Collider
    {
        /// <summary>
        /// There is no motorTorque, brakeTorque, steerAngle, rpm or friction, all of which Unity's
        /// WheelCollider has, so a wheel here only holds its body up.
        /// </summary>
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public JointSpring suspensionSpring { get; set; } = new JointSpring { spring = 35000.0f, damper = 4500.0f, targetPosition = 0.5f };

        internal bool Grounded;
        internal WheelHit LastHit;
        internal float Bottomed;

        public bool isGrounded
        {
            get { return Grounded; }
        }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = Grounded ? LastHit : new WheelHit();
            return Grounded;
        }

        internal Vector3 Anchor
        {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius
        {
            get { return Mathf.Abs(radius) * Mathf.Abs(transform.lossyScale.y); }
        }

        internal override PhysicsBox WorldBox()
        {
            float R = WorldRadius;
            Vector3 Half = new Vector3(R, R, R);
            Vector3 Center = Anchor;
            return new PhysicsBox(Center - Half, Center + Half);
        }

        internal override void Internal_OnCreate()
        {
            Grounded = false;
            LastHit = new WheelHit();
            Bottomed = 0;
            base.Internal_OnCreate();
        }
    }
}
