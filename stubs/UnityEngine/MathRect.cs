// Stand-in for Unity's Rect, Bounds and Ray (headless; see README).
using System;
using System.Globalization;

namespace UnityEngine
{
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

        public Rect(Vector2 position, Vector2 size)
        {
            x = position.x;
            y = position.y;
            width = size.x;
            height = size.y;
        }

        public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
        public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
        public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } set { x = value.x - width / 2f; y = value.y - height / 2f; } }
        public Vector2 min { get { return new Vector2(xMin, yMin); } set { xMin = value.x; yMin = value.y; } }
        public Vector2 max { get { return new Vector2(xMax, yMax); } set { xMax = value.x; yMax = value.y; } }

        public float xMin { get { return x; } set { float OldMax = xMax; x = value; width = OldMax - x; } }
        public float yMin { get { return y; } set { float OldMax = yMax; y = value; height = OldMax - y; } }
        public float xMax { get { return x + width; } set { width = value - x; } }
        public float yMax { get { return y + height; } set { height = value - y; } }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public bool Contains(Vector3 point)
        {
            return Contains(new Vector2(point.x, point.y));
        }

        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }

        public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
        public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }

        public bool Equals(Rect other) { return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height); }
        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    public struct Bounds : IEquatable<Bounds>
    {
        private Vector3 CenterValue;
        private Vector3 ExtentsValue;

        public Bounds(Vector3 center, Vector3 size)
        {
            CenterValue = center;
            ExtentsValue = size * 0.5f;
        }

        public Vector3 center { get { return CenterValue; } set { CenterValue = value; } }
        public Vector3 extents { get { return ExtentsValue; } set { ExtentsValue = value; } }
        public Vector3 size { get { return ExtentsValue * 2f; } set { ExtentsValue = value * 0.5f; } }
        public Vector3 min { get { return CenterValue - ExtentsValue; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return CenterValue + ExtentsValue; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            ExtentsValue = (max - min) * 0.5f;
            CenterValue = min + ExtentsValue;
        }

        public void Encapsulate(Vector3 point)
        {
            SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
        }

        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.CenterValue - bounds.ExtentsValue);
            Encapsulate(bounds.CenterValue + bounds.ExtentsValue);
        }

        public void Expand(float amount)
        {
            amount *= 0.5f;
            ExtentsValue += new Vector3(amount, amount, amount);
        }

        public void Expand(Vector3 amount)
        {
            ExtentsValue += amount * 0.5f;
        }

        public bool Contains(Vector3 point)
        {
            Vector3 Lo = min, Hi = max;
            return point.x >= Lo.x && point.x <= Hi.x && point.y >= Lo.y && point.y <= Hi.y && point.z >= Lo.z && point.z <= Hi.z;
        }

        public bool Intersects(Bounds bounds)
        {
            Vector3 Lo = min, Hi = max, OLo = bounds.min, OHi = bounds.max;
            return Lo.x <= OHi.x && Hi.x >= OLo.x && Lo.y <= OHi.y && Hi.y >= OLo.y && Lo.z <= OHi.z && Hi.z >= OLo.z;
        }

        public Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 Lo = min, Hi = max;
            return new Vector3(Mathf.Clamp(point.x, Lo.x, Hi.x), Mathf.Clamp(point.y, Lo.y, Hi.y), Mathf.Clamp(point.z, Lo.z, Hi.z));
        }

        public float SqrDistance(Vector3 point)
        {
            return (ClosestPoint(point) - point).sqrMagnitude;
        }

        public bool IntersectRay(Ray ray)
        {
            float Distance;
            return IntersectRay(ray, out Distance);
        }

        // Slab test. distance is where the ray enters the box; it is negative when the origin is inside.
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 Lo = min, Hi = max, O = ray.origin, D = ray.direction;
            float TMin = float.NegativeInfinity, TMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(D[i]) < 1e-12f)
                {
                    if (O[i] < Lo[i] || O[i] > Hi[i])
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float T1 = (Lo[i] - O[i]) / D[i];
                float T2 = (Hi[i] - O[i]) / D[i];
                if (T1 > T2)
                {
                    float Swap = T1;
                    T1 = T2;
                    T2 = Swap;
                }
                TMin = Math.Max(TMin, T1);
                TMax = Math.Min(TMax, T2);
            }
            if (TMax < TMin || TMax < 0f)
            {
                distance = 0f;
                return false;
            }
            distance = TMin;
            return true;
        }

        public static bool operator ==(Bounds a, Bounds b) { return a.CenterValue == b.CenterValue && a.ExtentsValue == b.ExtentsValue; }
        public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }

        public bool Equals(Bounds other) { return CenterValue.Equals(other.CenterValue) && ExtentsValue.Equals(other.ExtentsValue); }
        public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
        public override int GetHashCode() { return CenterValue.GetHashCode() ^ (ExtentsValue.GetHashCode() << 2); }

        public override string ToString()
        {
            return "Center: " + CenterValue + ", Extents: " + ExtentsValue;
        }
    }

    public struct Ray
    {
        private Vector3 OriginValue;
        private Vector3 DirectionValue;

        public Ray(Vector3 origin, Vector3 direction)
        {
            OriginValue = origin;
            DirectionValue = direction.normalized;
        }

        public Vector3 origin { get { return OriginValue; } set { OriginValue = value; } }
        public Vector3 direction { get { return DirectionValue; } set { DirectionValue = value.normalized; } }

        public Vector3 GetPoint(float distance)
        {
            return OriginValue + DirectionValue * distance;
        }

        public override string ToString()
        {
            return "Origin: " + OriginValue + ", Dir: " + DirectionValue;
        }
    }
}
