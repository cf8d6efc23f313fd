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
    }

    [Serializable]
    public class AnimationCurve
    {
        private List<Keyframe> Keys = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        public int length { get { return Keys.Count; } }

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
    }
}
