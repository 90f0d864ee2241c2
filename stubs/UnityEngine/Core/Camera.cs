// Stand-in for UnityEngine.Camera (no rendering; Unity's projection maths for the point conversions and rays).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        internal static readonly List<Camera> s_All = new List<Camera>();

        [SerializeField] internal float m_FieldOfView = 60f;
        [SerializeField] internal bool m_Orthographic;
        [SerializeField] internal float m_OrthographicSize = 5f;
        [SerializeField] internal float m_NearClipPlane = 0.3f;
        [SerializeField] internal float m_FarClipPlane = 1000f;
        [SerializeField] internal int m_CullingMask = -1;
        [SerializeField] internal Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        [SerializeField] internal RenderTexture m_TargetTexture;
        private float m_Aspect = -1f;

        public Camera()
        {
            s_All.Add(this);
        }

        internal override void OnEngineDestroy()
        {
            s_All.Remove(this);
        }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in s_All)
                {
                    if (!c.m_Destroyed && c.m_Enabled && c.m_GameObject.m_Tag == "MainCamera" && c.m_GameObject.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        /// <summary>
        /// There is no public nearClipPlane or rect, unlike Unity, so the 0.3 near plane and the
        /// full-view rect only change through the internal fields.
        /// </summary>
        public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

        public int pixelWidth
        {
            get
            {
                float w = m_TargetTexture != null ? m_TargetTexture.width : Screen.width;
                return (int)(w * m_Rect.width);
            }
        }

        public int pixelHeight
        {
            get
            {
                float h = m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
                return (int)(h * m_Rect.height);
            }
        }

        public Rect pixelRect
        {
            get
            {
                float w = m_TargetTexture != null ? m_TargetTexture.width : Screen.width;
                float h = m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
                return new Rect(m_Rect.x * w, m_Rect.y * h, m_Rect.width * w, m_Rect.height * h);
            }
        }

        public float aspect
        {
            get
            {
                if (m_Aspect > 0f)
                {
                    return m_Aspect;
                }
                int h = pixelHeight;
                return h == 0 ? 1f : (float)pixelWidth / h;
            }
            // A set aspect stays fixed; Unity's ResetAspect, which returns to the pixel
            // width/height ratio, has no counterpart in this stub.
            set { m_Aspect = value; }
        }

        /// <summary>Camera space is right-handed, looking down -z (Unity's convention).</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
        }

        public Matrix4x4 cameraToWorldMatrix
        {
            get { return worldToCameraMatrix.inverse; }
        }

        /// <summary>
        /// Read-only here, unlike Unity, where projectionMatrix can also be set and later restored
        /// with ResetProjectionMatrix.
        /// </summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_Orthographic)
                {
                    float hw = m_OrthographicSize * aspect;
                    return Matrix4x4.Ortho(-hw, hw, -m_OrthographicSize, m_OrthographicSize, m_NearClipPlane, m_FarClipPlane);
                }
                return Matrix4x4.Perspective(m_FieldOfView, aspect, m_NearClipPlane, m_FarClipPlane);
            }
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Render draws the camera's view into its target at
        /// once.
        /// </summary>
        public void Render()
        {
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cam = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
            float w = clip.w;
            if (Mathf.Abs(w) < 1e-12f)
            {
                w = 1e-12f;
            }
            return new Vector3(clip.x / w * 0.5f + 0.5f, clip.y / w * 0.5f + 0.5f, -cam.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return ViewportToScreenPoint(v);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width == 0 ? 0 : (position.x - r.x) / r.width, r.height == 0 ? 0 : (position.y - r.y) / r.height, position.z);
        }

        /// <summary>z is the distance in front of the camera (world units).</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float nx = position.x * 2f - 1f;
            float ny = position.y * 2f - 1f;
            float z = position.z;
            float x, y;
            if (m_Orthographic)
            {
                x = nx * m_OrthographicSize * aspect;
                y = ny * m_OrthographicSize;
            }
            else
            {
                float t = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
                x = nx * z * t * aspect;
                y = ny * z * t;
            }
            return cameraToWorldMatrix.MultiplyPoint3x4(new Vector3(x, y, -z));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
            Vector3 dir;
            if (m_Orthographic)
            {
                dir = transform.forward;
            }
            else
            {
                dir = (near - transform.position).normalized;
            }
            return new Ray(near, dir);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }
}
