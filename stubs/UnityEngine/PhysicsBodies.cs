// Stand-in for Unity's Rigidbody, ForceMode and RigidbodyConstraints (headless; see README).
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    /// <summary>
    /// Unlike Unity's Rigidbody, there is no AddTorque, AddForceAtPosition, MovePosition or Sleep,
    /// so angular velocity changes only when set directly.
    /// </summary>
    public class Rigidbody : Component
    {
        private float BodyMass = 1.0f;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        /// <summary>
        /// Only stored: nothing in the simulation reads it, whereas Unity's solver turns the body
        /// about its centre of mass.
        /// </summary>
        public Vector3 centerOfMass { get; set; }
        public float maxAngularVelocity { get; set; } = 7.0f;

        // Forces gathered since the last step: accelerations, and velocity changes applied at once.
        internal Vector3 PendingAcceleration;
        internal Vector3 PendingVelocityChange;
        internal bool HasMoveRotation;
        internal Quaternion MoveRotationTarget;

        public float mass
        {
            get { return BodyMass; }
            set { BodyMass = Mathf.Max(value, 1e-7f); }
        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    PendingAcceleration += force / mass;
                    break;
                case ForceMode.Acceleration:
                    PendingAcceleration += force;
                    break;
                case ForceMode.Impulse:
                    PendingVelocityChange += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    PendingVelocityChange += force;
                    break;
            }
        }

        public void MoveRotation(Quaternion rot)
        {
            HasMoveRotation = true;
            MoveRotationTarget = rot;
        }

        internal void ClearPending()
        {
            PendingAcceleration = PendingVelocityChange = Vector3.zero;
            HasMoveRotation = false;
        }

        internal override void Internal_OnCreate()
        {
            ClearPending();
            Physics.Register(this);
        }

        internal override void Internal_OnDestroy()
        {
            Physics.Unregister(this);
        }
    }
}
