// Stand-in for UnityEngine.Bounds: an axis-aligned box kept as center and extents.
using System;

namespace UnityEngine
{
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        // size is the whole box; the struct keeps half of it.
        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = new Vector3(size.x / 2F, size.y / 2F, size.z / 2F);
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
            m_Center = (min + max) / 2F;
            m_Extents = (max - min) / 2F;
        }

        // The smallest box holding this one and the other (a point is a box of size zero).
        public void Encapsulate(Bounds other) { SetMinMax(Vector3.Min(min, other.min), Vector3.Max(max, other.max)); }

        public void Encapsulate(Vector3 point) { Encapsulate(new Bounds(point, Vector3.zero)); }

        // amount is added to the whole size on every axis.
        public void Expand(float amount) { size += Vector3.one * amount; }

        // Boxes that only touch count as meeting.
        public bool Intersects(Bounds other)
        {
            Vector3 gap = other.m_Center - m_Center;
            Vector3 reach = m_Extents + other.m_Extents;
            return Math.Abs(gap.x) <= reach.x && Math.Abs(gap.y) <= reach.y && Math.Abs(gap.z) <= reach.z;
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
    }
}
