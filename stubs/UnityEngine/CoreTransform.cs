// Stand-in for Unity's Transform (headless; see README).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform ParentTransform;
        internal readonly List<Transform> Children = new List<Transform>();
        private Vector3 LocalPosition = Vector3.zero;
        private Quaternion LocalRotation = Quaternion.identity;
        private Vector3 LocalScale = Vector3.one;

        // World position, rotation and scale, kept until this transform or a parent changes.
        private bool WorldKnown;
        private Vector3 WorldPosition;
        private Quaternion WorldRotation;
        private Vector3 WorldScale;

        public bool hasChanged { get; set; } = true;

        public Vector3 localPosition
        {
            get { return LocalPosition; }
            set { LocalPosition = value; hasChanged = true; Moved(); }
        }

        public Quaternion localRotation
        {
            get { return LocalRotation; }
            set { LocalRotation = value; hasChanged = true; Moved(); }
        }

        public Vector3 localScale
        {
            get { return LocalScale; }
            set { LocalScale = value; hasChanged = true; Moved(); }
        }

        public Vector3 localEulerAngles
        {
            get { return LocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return World().WorldPosition; }
            set { localPosition = ParentTransform == null ? value : ParentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return World().WorldRotation; }
            set { localRotation = ParentTransform == null ? value : Quaternion.Inverse(ParentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return World().WorldScale; }
        }

        private Transform World()
        {
            if (!WorldKnown)
            {
                WorldPosition = ParentTransform == null ? LocalPosition : ParentTransform.TransformPoint(LocalPosition);
                WorldRotation = ParentTransform == null ? LocalRotation : ParentTransform.rotation * LocalRotation;
                // World scale is the parent's lossy scale times the local scale axis by axis,
                // leaving rotation out; Unity derives lossyScale from the full world matrix, so
                // the two differ for a rotated child under a non-uniformly scaled parent.
                WorldScale = ParentTransform == null ? LocalScale : Vector3.Scale(ParentTransform.lossyScale, LocalScale);
                WorldKnown = true;
            }
            return this;
        }

        // A known world value implies known values up the parents, so an unknown one ends the walk.
        private void Moved()
        {
            if (!WorldKnown)
            {
                return;
            }
            WorldKnown = false;
            for (int i = 0; i < Children.Count; i++)
            {
                // Only the cached world values of children are dropped here and their hasChanged
                // stays as it was, whereas Unity also marks a transform as changed when one of its
                // parents moves.
                Children[i].Moved();
            }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            // Built from world position, rotation and lossy scale, this matrix can hold no skew,
            // unlike Unity's, which is the product of the parents' matrices.
            get { return Matrix4x4.TRS(position, rotation, lossyScale); }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        public Transform parent
        {
            get { return ParentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform Current = this;
                while (Current.ParentTransform != null)
                {
                    Current = Current.ParentTransform;
                }
                return Current;
            }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, where
            // Unity throws a UnityException.
            return Children[index];
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates a snapshot of the children, so reparenting during a foreach skips none of
            // them; Unity's enumerator reads children by live index, where such changes can skip
            // entries.
            return Children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == ParentTransform)
            {
                return;
            }
            for (Transform Check = parent; Check != null; Check = Check.ParentTransform)
            {
                if (Check == this)
                {
                    Debug.LogError("Cannot parent " + name + " to its own child.");
                    return;
                }
            }
            Vector3 WorldPosition = position;
            Quaternion WorldRotation = rotation;
            Vector3 WorldScale = lossyScale;
            bool WasActive = gameObject.activeInHierarchy;
            AttachTo(parent);
            if (worldPositionStays)
            {
                position = WorldPosition;
                rotation = WorldRotation;
                if (parent != null)
                {
                    Vector3 ParentScale = parent.lossyScale;
                    localScale = new Vector3(Divide(WorldScale.x, ParentScale.x), Divide(WorldScale.y, ParentScale.y), Divide(WorldScale.z, ParentScale.z));
                }
                else
                {
                    localScale = WorldScale;
                }
            }
            hasChanged = true;
            if (WasActive != gameObject.activeInHierarchy)
            {
                Engine.RefreshTree(gameObject);
            }
        }

        internal void AttachTo(Transform parent)
        {
            if (ParentTransform != null)
            {
                ParentTransform.Children.Remove(this);
            }
            ParentTransform = parent;
            Moved();
            if (parent != null)
            {
                parent.Children.Add(this);
            }
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public Transform Find(string name)
        {
            Transform Current = this;
            foreach (string Part in name.Split('/'))
            {
                Transform Next = null;
                foreach (Transform Child in Current.Children)
                {
                    if (Child.name == Part)
                    {
                        Next = Child;
                        break;
                    }
                }
                if (Next == null)
                {
                    return null;
                }
                Current = Next;
            }
            return Current;
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            if (position.x == 0f && position.y == 0f && position.z == 0f)
            {
                return this.position;
            }
            Vector3 Result = LocalRotation * Vector3.Scale(LocalScale, position) + LocalPosition;
            return ParentTransform == null ? Result : ParentTransform.TransformPoint(Result);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 Local = ParentTransform == null ? position : ParentTransform.InverseTransformPoint(position);
            Local = Quaternion.Inverse(LocalRotation) * (Local - LocalPosition);
            return new Vector3(Divide(Local.x, LocalScale.x), Divide(Local.y, LocalScale.y), Divide(Local.z, LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        public void Rotate(Vector3 eulerAngles)
        {
            Rotate(eulerAngles, Space.Self);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            ApplyRotation(Quaternion.Euler(eulerAngles), relativeTo);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            Rotate(axis, angle, Space.Self);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            ApplyRotation(Quaternion.AngleAxis(angle, axis), relativeTo);
        }

        private void ApplyRotation(Quaternion turn, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                localRotation = LocalRotation * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion Turn = Quaternion.AngleAxis(angle, axis);
            position = point + Turn * (position - point);
            rotation = Turn * rotation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            LookAt(target.position, worldUp);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 Direction = worldPosition - position;
            if (Direction.sqrMagnitude < 1e-12f)
            {
                return;
            }
            rotation = Quaternion.LookRotation(Direction, worldUp);
        }
    }
}
