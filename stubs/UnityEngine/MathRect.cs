// Stand-in for Unity's Rect and Bounds (headless; see README).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Only the four fields, equality and ToString are kept; Unity's Rect also has xMin, yMax,
    /// center, size, Contains and Overlaps, none of which exist here.
    /// </summary>
    public struct Rect : IEquatable<Rect>
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Equals(Rect other) { return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height); }
        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    /// <summary>
    /// Only extents, min, max and SetMinMax are exposed here; Unity's Bounds also has center, size,
    /// Contains, Intersects and Encapsulate.
    /// </summary>
    public struct Bounds : IEquatable<Bounds>
    {
        private Vector3 CenterValue;
        private Vector3 ExtentsValue;

        public Bounds(Vector3 center, Vector3 size)
        {
            CenterValue = center;
            ExtentsValue = size * 0.5f;
        }
        public Vector3 extents { get { return ExtentsValue; } set { ExtentsValue = value; } }
        public Vector3 min { get { return CenterValue - ExtentsValue; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return CenterValue + ExtentsValue; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            ExtentsValue = (max - min) * 0.5f;
            CenterValue = min + ExtentsValue;
        }

        public bool Equals(Bounds other) { return CenterValue.Equals(other.CenterValue) && ExtentsValue.Equals(other.ExtentsValue); }
        public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
        public override int GetHashCode() { return CenterValue.GetHashCode() ^ (ExtentsValue.GetHashCode() << 2); }

        public override string ToString()
        {
            return "Center: " + CenterValue + ", Extents: " + ExtentsValue;
        }
    }
}
