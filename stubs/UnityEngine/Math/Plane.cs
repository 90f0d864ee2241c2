// Stand-in for UnityEngine.Plane: the plane Dot(normal, p) + distance = 0.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Plane
    {
        private Vector3 m_Normal;
        private float m_Distance;

        public Vector3 normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public float distance
        {
            get { return m_Distance; }
            set { m_Distance = value; }
        }

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = Vector3.Normalize(inNormal);
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        // False when the ray is parallel to the plane or the plane lies behind it (enter is then
        // 0, or the negative distance).
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, m_Normal);
            float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            if (Mathf.Approximately(vdot, 0.0f))
            {
                enter = 0.0F;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0.0F;
        }

        public override string ToString() { return ToString("F1"); }

        public string ToString(string format)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(normal:" + m_Normal.ToString(format) + ", distance:" + m_Distance.ToString(format, c) + ")";
        }
    }
}
