// Stand-in for Unity's Quaternion (headless; see README).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Unity's order: z first, then x, then y (q = qy * qx * qz), angles in degrees.
        public static Quaternion Euler(float x, float y, float z)
        {
            double Hx = x * Mathf.Deg2Rad * 0.5, Hy = y * Mathf.Deg2Rad * 0.5, Hz = z * Mathf.Deg2Rad * 0.5;
            Quaternion Qx = new Quaternion((float)Math.Sin(Hx), 0f, 0f, (float)Math.Cos(Hx));
            Quaternion Qy = new Quaternion(0f, (float)Math.Sin(Hy), 0f, (float)Math.Cos(Hy));
            Quaternion Qz = new Quaternion(0f, 0f, (float)Math.Sin(Hz), (float)Math.Cos(Hz));
            return Qy * Qx * Qz;
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Quaternion Q = Normalize(this);
                float M02 = 2f * (Q.x * Q.z + Q.w * Q.y);
                float M22 = 1f - 2f * (Q.x * Q.x + Q.y * Q.y);
                float M10 = 2f * (Q.x * Q.y + Q.w * Q.z);
                float M11 = 1f - 2f * (Q.x * Q.x + Q.z * Q.z);
                float M12 = 2f * (Q.y * Q.z - Q.w * Q.x);
                float Ex, Ey, Ez;
                if (Math.Abs(M12) < 0.999999f)
                {
                    Ex = (float)Math.Asin(-M12);
                    Ey = (float)Math.Atan2(M02, M22);
                    Ez = (float)Math.Atan2(M10, M11);
                }
                else
                {
                    // Looking straight up or down: y and z turn about the same axis, put it all in y.
                    float M00 = 1f - 2f * (Q.y * Q.y + Q.z * Q.z);
                    float M20 = 2f * (Q.x * Q.z - Q.w * Q.y);
                    Ex = M12 < 0f ? Mathf.PI * 0.5f : -Mathf.PI * 0.5f;
                    Ey = (float)Math.Atan2(-M20, M00);
                    Ez = 0f;
                }
                return new Vector3(Wrap360(Ex * Mathf.Rad2Deg), Wrap360(Ey * Mathf.Rad2Deg), Wrap360(Ez * Mathf.Rad2Deg));
            }
            set
            {
                this = Euler(value);
            }
        }

        private static float Wrap360(float Angle)
        {
            float Result = Angle % 360f;
            if (Result < 0f)
            {
                Result += 360f;
            }
            return Result >= 360f ? 0f : Result;
        }

        public static Quaternion Normalize(Quaternion q)
        {
            float Mag = (float)Math.Sqrt(Dot(q, q));
            if (Mag < Mathf.Epsilon)
            {
                return identity;
            }
            return new Quaternion(q.x / Mag, q.y / Mag, q.z / Mag, q.w / Mag);
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 N = axis.normalized;
            if (N.sqrMagnitude == 0f)
            {
                return identity;
            }
            double Half = angle * Mathf.Deg2Rad * 0.5;
            float S = (float)Math.Sin(Half);
            return new Quaternion(N.x * S, N.y * S, N.z * S, (float)Math.Cos(Half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float N = Dot(q, q);
            if (N < Mathf.Epsilon)
            {
                return identity;
            }
            return new Quaternion(-q.x / N, -q.y / N, -q.z / N, q.w / N);
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 Z = forward.normalized;
            if (Z.sqrMagnitude == 0f)
            {
                return identity;
            }
            Vector3 X = Vector3.Cross(upwards, Z);
            if (X.sqrMagnitude < 1e-12f)
            {
                X = Vector3.Cross(Math.Abs(Z.y) < 0.9f ? Vector3.up : Vector3.forward, Z);
            }
            X = X.normalized;
            Vector3 Y = Vector3.Cross(Z, X);
            return FromBasis(X, Y, Z);
        }

        // Rotation whose matrix has the columns X, Y, Z (orthonormal).
        internal static Quaternion FromBasis(Vector3 X, Vector3 Y, Vector3 Z)
        {
            float M00 = X.x, M10 = X.y, M20 = X.z;
            float M01 = Y.x, M11 = Y.y, M21 = Y.z;
            float M02 = Z.x, M12 = Z.y, M22 = Z.z;
            float Trace = M00 + M11 + M22;
            Quaternion Q;
            if (Trace > 0f)
            {
                float S = (float)Math.Sqrt(Trace + 1f) * 2f;
                Q = new Quaternion((M21 - M12) / S, (M02 - M20) / S, (M10 - M01) / S, 0.25f * S);
            }
            else if (M00 > M11 && M00 > M22)
            {
                float S = (float)Math.Sqrt(1f + M00 - M11 - M22) * 2f;
                Q = new Quaternion(0.25f * S, (M01 + M10) / S, (M02 + M20) / S, (M21 - M12) / S);
            }
            else if (M11 > M22)
            {
                float S = (float)Math.Sqrt(1f + M11 - M00 - M22) * 2f;
                Q = new Quaternion((M01 + M10) / S, 0.25f * S, (M12 + M21) / S, (M02 - M20) / S);
            }
            else
            {
                float S = (float)Math.Sqrt(1f + M22 - M00 - M11) * 2f;
                Q = new Quaternion((M02 + M20) / S, (M12 + M21) / S, 0.25f * S, (M10 - M01) / S);
            }
            return Normalize(Q);
        }

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 F = fromDirection.normalized;
            Vector3 T = toDirection.normalized;
            if (F.sqrMagnitude == 0f || T.sqrMagnitude == 0f)
            {
                return identity;
            }
            float D = Vector3.Dot(F, T);
            if (D >= 1f - 1e-6f)
            {
                return identity;
            }
            if (D <= -1f + 1e-6f)
            {
                Vector3 Axis = Vector3.Cross(Vector3.right, F);
                if (Axis.sqrMagnitude < 1e-6f)
                {
                    Axis = Vector3.Cross(Vector3.up, F);
                }
                return AngleAxis(180f, Axis);
            }
            Vector3 C = Vector3.Cross(F, T);
            return Normalize(new Quaternion(C.x, C.y, C.z, 1f + D));
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return LerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            if (Dot(a, b) < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            float S = 1f - t;
            return Normalize(new Quaternion(a.x * S + b.x * t, a.y * S + b.y * t, a.z * S + b.z * t, a.w * S + b.w * t));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return SlerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            a = Normalize(a);
            b = Normalize(b);
            float D = Dot(a, b);
            if (D < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                D = -D;
            }
            if (D > 0.9995f)
            {
                return LerpUnclamped(a, b, t);
            }
            double Theta = Math.Acos(D);
            double SinTheta = Math.Sin(Theta);
            float Wa = (float)(Math.Sin((1 - t) * Theta) / SinTheta);
            float Wb = (float)(Math.Sin(t * Theta) / SinTheta);
            return new Quaternion(a.x * Wa + b.x * Wb, a.y * Wa + b.y * Wb, a.z * Wa + b.z * Wb, a.w * Wa + b.w * Wb);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 U = new Vector3(q.x, q.y, q.z);
            Vector3 T = 2f * Vector3.Cross(U, v);
            return v + q.w * T + Vector3.Cross(U, T);
        }

        public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }
        public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
        }
    }
}
