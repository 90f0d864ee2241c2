// Stand-in for UnityEngine.Collider, MeshCollider, BoxCollider, Physics.Raycast and RaycastHit:
// real ray tests against the triangles of enabled mesh colliders (front faces, as Unity) and boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int triangleIndex { get; internal set; }
        public Vector3 barycentricCoordinate { get; set; }

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Transform transform
        {
            // Always the collider's own transform in this stub; Unity's RaycastHit.transform gives
            // the transform of the attached Rigidbody when there is one, and the collider's
            // otherwise.
            get { return m_Collider == null ? null : m_Collider.transform; }
        }
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> s_All = new List<Collider>();

        [SerializeField] internal bool m_Enabled = true;
        [SerializeField] internal bool m_IsTrigger;

        public Collider()
        {
            s_All.Add(this);
        }

        public bool enabled
        {
            get { CheckAlive(); return m_Enabled; }
            set { CheckAlive(); m_Enabled = value; }
        }

        internal override void OnEngineDestroy()
        {
            s_All.Remove(this);
        }

        /// <summary>World-space test; fills hit (distance, point, normal) with the nearest hit closer than maxDistance.</summary>
        internal virtual bool RaycastInternal(Vector3 origin, Vector3 dir, float maxDistance, ref RaycastHit hit)
        {
            return false;
        }
    }

    public sealed class MeshCollider : Collider
    {
        [SerializeField] internal Mesh m_Mesh;
        [SerializeField] internal bool m_Convex;

        public Mesh sharedMesh
        {
            get { CheckAlive(); return m_Mesh; }
            set { CheckAlive(); m_Mesh = value; }
        }

        public bool convex
        {
            get { CheckAlive(); return m_Convex; }
            set { CheckAlive(); m_Convex = value; }
        }

        /// <summary>
        /// m_Convex is never read here, so a convex collider is still hit on its mesh's own
        /// triangles; Unity casts against the convex hull it builds for a convex MeshCollider,
        /// which gives other hits wherever the mesh is concave.
        /// </summary>
        internal override bool RaycastInternal(Vector3 origin, Vector3 dir, float maxDistance, ref RaycastHit hit)
        {
            if (m_Mesh == null || m_Mesh.m_Destroyed)
            {
                return false;
            }
            Matrix4x4 m = m_GameObject.m_Transform.localToWorldMatrix;
            Bounds wb = Physics.TransformBounds(m_Mesh.bounds, m);
            wb.Expand(1e-3f);
            float boxDist;
            if (!wb.Contains(origin) && (!wb.IntersectRay(new Ray(origin, dir), out boxDist) || boxDist > maxDistance))
            {
                return false;
            }
            Vector3[] local = m_Mesh.VerticesRaw;
            Vector3[] world = new Vector3[local.Length];
            for (int i = 0; i < local.Length; i++)
            {
                world[i] = m.MultiplyPoint3x4(local[i]);
            }
            bool found = false;
            float best = maxDistance;
            int triBase = 0;
            foreach (int[] tris in m_Mesh.TriangleListsRaw)
            {
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    Vector3 a = world[tris[i]], b = world[tris[i + 1]], c = world[tris[i + 2]];
                    float t, u, v;
                    if (Physics.RayTriangle(origin, dir, a, b, c, out t, out u, out v) && t <= best)
                    {
                        best = t;
                        found = true;
                        hit.distance = t;
                        hit.point = origin + dir * t;
                        hit.normal = Vector3.Cross(b - a, c - a).normalized;
                        hit.barycentricCoordinate = new Vector3(1f - u - v, u, v);
                        hit.triangleIndex = (triBase + i) / 3;
                    }
                }
                triBase += tris.Length;
            }
            if (found)
            {
                hit.m_Collider = this;
            }
            return found;
        }
    }

    public sealed class BoxCollider : Collider
    {
        [SerializeField] internal Vector3 m_Center = Vector3.zero;
        [SerializeField] internal Vector3 m_Size = Vector3.one;

        internal override bool RaycastInternal(Vector3 origin, Vector3 dir, float maxDistance, ref RaycastHit hit)
        {
            Matrix4x4 l2w = m_GameObject.m_Transform.localToWorldMatrix;
            Matrix4x4 w2l = l2w.inverse;
            Vector3 o = w2l.MultiplyPoint3x4(origin);
            Vector3 d = w2l.MultiplyVector(dir);
            Vector3 min = m_Center - m_Size * 0.5f;
            Vector3 max = m_Center + m_Size * 0.5f;
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            int axis = -1;
            float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, mn = { min.x, min.y, min.z }, mx = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(da[i]) < 1e-12f)
                {
                    if (oa[i] < mn[i] || oa[i] > mx[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (mn[i] - oa[i]) / da[i];
                float t2 = (mx[i] - oa[i]) / da[i];
                if (t1 > t2)
                {
                    float s = t1; t1 = t2; t2 = s;
                }
                if (t1 > tNear)
                {
                    tNear = t1;
                    axis = i;
                }
                tFar = Mathf.Min(tFar, t2);
                if (tNear > tFar)
                {
                    return false;
                }
            }
            if (tNear < 0f || axis < 0)
            {
                return false;
            }
            Vector3 localPoint = o + d * tNear;
            Vector3 worldPoint = l2w.MultiplyPoint3x4(localPoint);
            float dist = Vector3.Distance(origin, worldPoint);
            if (dist > maxDistance)
            {
                return false;
            }
            Vector3 n = Vector3.zero;
            float sign = da[axis] > 0 ? -1f : 1f;
            if (axis == 0) n = new Vector3(sign, 0, 0);
            if (axis == 1) n = new Vector3(0, sign, 0);
            if (axis == 2) n = new Vector3(0, 0, sign);
            hit.distance = dist;
            hit.point = worldPoint;
            hit.normal = w2l.transpose.MultiplyVector(n).normalized;
            hit.m_Collider = this;
            return true;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesHitBackfaces { get; set; }

        internal static Bounds TransformBounds(Bounds b, Matrix4x4 m)
        {
            Vector3 c = m.MultiplyPoint3x4(b.center);
            Vector3 e = b.extents;
            Vector3 ax = m.MultiplyVector(new Vector3(e.x, 0, 0));
            Vector3 ay = m.MultiplyVector(new Vector3(0, e.y, 0));
            Vector3 az = m.MultiplyVector(new Vector3(0, 0, e.z));
            Vector3 ext = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            return new Bounds(c, ext * 2f);
        }

        /// <summary>Möller–Trumbore; only faces whose front (clockwise winding, Unity's) looks at the ray unless queriesHitBackfaces.</summary>
        internal static bool RayTriangle(Vector3 o, Vector3 d, Vector3 a, Vector3 b, Vector3 c, out float t, out float u, out float v)
        {
            t = u = v = 0f;
            Vector3 e1 = b - a;
            Vector3 e2 = c - a;
            Vector3 p = Vector3.Cross(d, e2);
            float det = Vector3.Dot(e1, p);
            // det > 0 means the ray meets the back of the face (normal = e1 x e2 points along -d... see below).
            if (Mathf.Abs(det) < 1e-12f)
            {
                return false;
            }
            Vector3 normal = Vector3.Cross(e1, e2);
            if (!queriesHitBackfaces && Vector3.Dot(normal, d) >= 0f)
            {
                return false;
            }
            float inv = 1f / det;
            Vector3 s = o - a;
            u = Vector3.Dot(s, p) * inv;
            if (u < 0f || u > 1f)
            {
                return false;
            }
            Vector3 q = Vector3.Cross(s, e1);
            v = Vector3.Dot(d, q) * inv;
            if (v < 0f || u + v > 1f)
            {
                return false;
            }
            t = Vector3.Dot(e2, q) * inv;
            return t >= 0f;
        }

        private static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            if (direction.sqrMagnitude < 1e-20f)
            {
                return false;
            }
            Vector3 dir = direction.normalized;
            bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
            float best = maxDistance;
            foreach (Collider c in s_AllSnapshot())
            {
                if (c.m_Destroyed || !c.m_Enabled || (c.m_IsTrigger && !triggers))
                {
                    continue;
                }
                GameObject go = c.m_GameObject;
                if ((layerMask & (1 << go.m_Layer)) == 0 || !go.activeInHierarchy)
                {
                    continue;
                }
                RaycastHit h = new RaycastHit();
                if (c.RaycastInternal(origin, dir, best, ref h) && h.distance <= best)
                {
                    best = h.distance;
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }

        private static Collider[] s_AllSnapshot()
        {
            return Collider.s_All.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit h;
            return Cast(origin, direction, out h, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
    }

    /// <summary>Unity's OnMouseDown/OnMouseDrag/OnMouseUp/OnMouseUpAsButton, sent to the collider under the mouse of Camera.main.</summary>
    internal static class MouseEvents
    {
        private static GameObject s_DownTarget;

        private static GameObject HitUnderMouse()
        {
            Camera cam = Camera.main;
            if (cam == null)
            {
                return null;
            }
            RaycastHit hit;
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, cam.farClipPlane, cam.cullingMask & Physics.DefaultRaycastLayers))
            {
                return hit.collider.m_GameObject;
            }
            return null;
        }

        /// <summary>
        /// Only the left button's OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton are
        /// sent here; Unity also sends OnMouseEnter, OnMouseOver and OnMouseExit as the pointer
        /// moves over colliders.
        /// </summary>
        internal static void Dispatch()
        {
            if (Input.GetMouseButtonDown(0))
            {
                s_DownTarget = HitUnderMouse();
                if (s_DownTarget != null)
                {
                    Engine.SendMouseMessage(s_DownTarget, "OnMouseDown");
                }
            }
            else if (Input.GetMouseButton(0) && s_DownTarget != null)
            {
                Engine.SendMouseMessage(s_DownTarget, "OnMouseDrag");
            }
            if (Input.GetMouseButtonUp(0) && !ReferenceEquals(s_DownTarget, null))
            {
                GameObject target = s_DownTarget;
                s_DownTarget = null;
                if (target != null)
                {
                    Engine.SendMouseMessage(target, "OnMouseUp");
                    if (HitUnderMouse() == target)
                    {
                        Engine.SendMouseMessage(target, "OnMouseUpAsButton");
                    }
                }
            }
        }
    }
}
