// Stand-in for UnityEngine.Bounds: an axis-aligned box kept as center and extents.
using System;

namespace UnityEngine
{
    public struct Bounds : IEquatable<Bounds>
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5F;
        }

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Extents * 2.0F; }
            set { m_Extents = value * 0.5F; }
        }

        public Vector3 extents
        {
            get { return m_Extents; }
            set { m_Extents = value; }
        }

        public Vector3 min
        {
            get { return center - extents; }
            set { SetMinMax(value, max); }
        }

        public Vector3 max
        {
            get { return center + extents; }
            set { SetMinMax(min, value); }
        }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            extents = (max - min) * 0.5F;
            center = min + extents;
        }

        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }

        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.center - bounds.extents);
            Encapsulate(bounds.center + bounds.extents);
        }

        public void Expand(float amount)
        {
            amount *= .5f;
            extents += new Vector3(amount, amount, amount);
        }

        public bool Intersects(Bounds bounds)
        {
            return (min.x <= bounds.max.x) && (max.x >= bounds.min.x) &&
                (min.y <= bounds.max.y) && (max.y >= bounds.min.y) &&
                (min.z <= bounds.max.z) && (max.z >= bounds.min.z);
        }

        public bool Contains(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            return point.x >= lo.x && point.x <= hi.x
                && point.y >= lo.y && point.y <= hi.y
                && point.z >= lo.z && point.z <= hi.z;
        }

        // Slab test; distance is where the ray enters the box (negative when it starts inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i];
                float d = ray.direction[i];
                if (Math.Abs(d) < 1e-12F)
                {
                    if (o < lo[i] || o > hi[i])
                    {
                        distance = 0F;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o) / d;
                float t2 = (hi[i] - o) / d;
                if (t1 > t2)
                {
                    float t = t1;
                    t1 = t2;
                    t2 = t;
                }
                if (t1 > tmin)
                    tmin = t1;
                if (t2 < tmax)
                    tmax = t2;
            }
            if (tmax < 0F || tmin > tmax)
            {
                distance = 0F;
                return false;
            }
            distance = tmin;
            return true;
        }

        public override bool Equals(object other)
        {
            if (!(other is Bounds))
                return false;
            return Equals((Bounds)other);
        }

        public bool Equals(Bounds other) { return center.Equals(other.center) && extents.Equals(other.extents); }

        public override int GetHashCode() { return center.GetHashCode() ^ (extents.GetHashCode() << 2); }

        public override string ToString() { return "Center: " + m_Center.ToString() + ", Extents: " + m_Extents.ToString(); }
    }
}
