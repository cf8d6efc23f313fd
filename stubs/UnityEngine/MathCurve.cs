// Stand-in for Unity's AnimationCurve and Keyframe (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        private List<Keyframe> Keys = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return Keys.ToArray(); }
            set
            {
                Keys = new List<Keyframe>(value ?? new Keyframe[0]);
                Keys.Sort((A, B) => A.time.CompareTo(B.time));
            }
        }

        public int length { get { return Keys.Count; } }

        public Keyframe this[int index] { get { return Keys[index]; } }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        public int AddKey(Keyframe key)
        {
            int Index = 0;
            while (Index < Keys.Count && Keys[Index].time < key.time)
            {
                Index++;
            }
            if (Index < Keys.Count && Keys[Index].time == key.time)
            {
                return -1;
            }
            Keys.Insert(Index, key);
            return Index;
        }

        public int MoveKey(int index, Keyframe key)
        {
            Keys.RemoveAt(index);
            return AddKey(key);
        }

        public void RemoveKey(int index)
        {
            Keys.RemoveAt(index);
        }

        // Cubic Hermite between the two keys around time, using their tangents; clamped outside the keys.
        public float Evaluate(float time)
        {
            int Count = Keys.Count;
            if (Count == 0)
            {
                return 0f;
            }
            if (time <= Keys[0].time)
            {
                return Keys[0].value;
            }
            if (time >= Keys[Count - 1].time)
            {
                return Keys[Count - 1].value;
            }
            int Next = 1;
            while (Keys[Next].time < time)
            {
                Next++;
            }
            Keyframe K0 = Keys[Next - 1];
            Keyframe K1 = Keys[Next];
            float Span = K1.time - K0.time;
            if (Span <= 0f || float.IsInfinity(K0.outTangent) || float.IsInfinity(K1.inTangent))
            {
                return K0.value;
            }
            float S = (time - K0.time) / Span;
            float S2 = S * S, S3 = S2 * S;
            return (2f * S3 - 3f * S2 + 1f) * K0.value
                + (S3 - 2f * S2 + S) * Span * K0.outTangent
                + (-2f * S3 + 3f * S2) * K1.value
                + (S3 - S2) * Span * K1.inTangent;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float Tangent = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, Tangent), new Keyframe(timeEnd, valueEnd, Tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
        }
    }
}
