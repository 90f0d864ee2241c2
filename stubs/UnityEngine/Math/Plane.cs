// Stand-in for UnityEngine.Plane: a unit normal and a point the plane passes through.
namespace UnityEngine
{
    public struct Plane
    {
        private Vector3 m_Normal;
        private Vector3 m_Point;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Point = inPoint;
        }

        // enter is how far along the ray it meets the plane; false when the ray runs parallel to
        // the plane (enter 0) or the plane lies behind it (enter negative).
        public bool Raycast(Ray ray, out float enter)
        {
            float closing = Vector3.Dot(m_Normal, ray.direction);
            enter = closing == 0F ? 0F : Vector3.Dot(m_Normal, m_Point - ray.origin) / closing;
            return enter > 0F;
        }
    }
}
