// Stand-in for Unity's Matrix4x4 (headless; see README).
using System;
using System.Globalization;

namespace UnityEngine
{
    // Fields are mRowColumn; default(Matrix4x4) is the zero matrix, as in Unity.
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public float m00, m10, m20, m30;
        public float m01, m11, m21, m31;
        public float m02, m12, m22, m32;
        public float m03, m13, m23, m33;

        public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
        {
            m00 = column0.x; m10 = column0.y; m20 = column0.z; m30 = column0.w;
            m01 = column1.x; m11 = column1.y; m21 = column1.z; m31 = column1.w;
            m02 = column2.x; m12 = column2.y; m22 = column2.z; m32 = column2.w;
            m03 = column3.x; m13 = column3.y; m23 = column3.z; m33 = column3.w;
        }

        public static Matrix4x4 zero { get { return new Matrix4x4(); } }

        public float this[int row, int column]
        {
            get { return this[row + column * 4]; }
            set { this[row + column * 4] = value; }
        }

        // Column-major index, as Unity's.
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
                    case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
                    case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
                    case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
                    case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
                    case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
                    case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
        }

        public Vector4 GetColumn(int index) { return new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]); }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 X = q * new Vector3(s.x, 0f, 0f);
            Vector3 Y = q * new Vector3(0f, s.y, 0f);
            Vector3 Z = q * new Vector3(0f, 0f, s.z);
            return new Matrix4x4(new Vector4(X.x, X.y, X.z, 0f), new Vector4(Y.x, Y.y, Y.z, 0f), new Vector4(Z.x, Z.y, Z.z, 0f), new Vector4(pos.x, pos.y, pos.z, 1f));
        }

        // Gauss-Jordan elimination with partial pivoting; a singular matrix gives the zero matrix.
        public Matrix4x4 inverse
        {
            get
            {
                double[,] A = new double[4, 8];
                for (int Row = 0; Row < 4; Row++)
                {
                    for (int Col = 0; Col < 4; Col++)
                    {
                        A[Row, Col] = this[Row, Col];
                    }
                    A[Row, Row + 4] = 1.0;
                }
                for (int Col = 0; Col < 4; Col++)
                {
                    int Pivot = Col;
                    for (int Row = Col + 1; Row < 4; Row++)
                    {
                        if (Math.Abs(A[Row, Col]) > Math.Abs(A[Pivot, Col])) Pivot = Row;
                    }
                    if (Math.Abs(A[Pivot, Col]) < 1e-12)
                    {
                        return zero;
                    }
                    if (Pivot != Col)
                    {
                        for (int K = 0; K < 8; K++)
                        {
                            double Swap = A[Col, K];
                            A[Col, K] = A[Pivot, K];
                            A[Pivot, K] = Swap;
                        }
                    }
                    double Div = A[Col, Col];
                    for (int K = 0; K < 8; K++) A[Col, K] /= Div;
                    for (int Row = 0; Row < 4; Row++)
                    {
                        if (Row == Col) continue;
                        double F = A[Row, Col];
                        if (F == 0.0) continue;
                        for (int K = 0; K < 8; K++) A[Row, K] -= F * A[Col, K];
                    }
                }
                Matrix4x4 R = new Matrix4x4();
                for (int Row = 0; Row < 4; Row++)
                {
                    for (int Col = 0; Col < 4; Col++)
                    {
                        R[Row, Col] = (float)A[Row, Col + 4];
                    }
                }
                return R;
            }
        }

        public Vector3 MultiplyVector(Vector3 vector)
        {
            return new Vector3(
                m00 * vector.x + m01 * vector.y + m02 * vector.z,
                m10 * vector.x + m11 * vector.y + m12 * vector.z,
                m20 * vector.x + m21 * vector.y + m22 * vector.z);
        }

        public bool Equals(Matrix4x4 other)
        {
            for (int i = 0; i < 16; i++)
            {
                if (!this[i].Equals(other[i])) return false;
            }
            return true;
        }

        public override bool Equals(object other) { return other is Matrix4x4 && Equals((Matrix4x4)other); }
        public override int GetHashCode() { return GetColumn(0).GetHashCode() ^ (GetColumn(1).GetHashCode() << 2) ^ (GetColumn(2).GetHashCode() >> 2) ^ (GetColumn(3).GetHashCode() >> 1); }

        public override string ToString()
        {
            string S = string.Empty;
            for (int Row = 0; Row < 4; Row++)
            {
                S += string.Format(CultureInfo.InvariantCulture, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n", this[Row, 0], this[Row, 1], this[Row, 2], this[Row, 3]);
            }
            return S;
        }
    }
}
