// Stand-in for UnityEngine.Canvas and RenderMode (canvas settings and where a camera-space canvas stands; nothing is rendered).
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] private Camera m_Camera;
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private float m_PlaneDistance = 100f;
        private float m_ScaleFactor = 1f;

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; }
        }

        public Camera worldCamera
        {
            get { return m_Camera; }
            set
            {
                m_Camera = value;
                StandBeforeCamera();
            }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        /// <summary>Set by the CanvasScaler on a root canvas; a nested canvas uses its root's.</summary>
        public float scaleFactor
        {
            get { return isRootCanvas ? m_ScaleFactor : rootCanvas.scaleFactor; }
            set
            {
                if (value > 0f)
                {
                    m_ScaleFactor = value;
                }
            }
        }

        /// <summary>No canvas above it in the hierarchy.</summary>
        public bool isRootCanvas
        {
            get { return ParentCanvas() == null; }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas c = this;
                Canvas p = c.ParentCanvas();
                while (p != null)
                {
                    c = p;
                    p = c.ParentCanvas();
                }
                return c;
            }
        }

        // Unity keeps a root camera-space canvas in front of its camera as the camera moves.
        private void LateUpdate()
        {
            StandBeforeCamera();
        }

        /// <summary>
        /// A root canvas in camera space stands at its plane distance in front of its camera,
        /// facing it, scaled so that one canvas unit is one screen pixel divided by the scale
        /// factor: a point's local position is its offset on screen from the screen's centre.
        /// </summary>
        private void StandBeforeCamera()
        {
            if (m_RenderMode != RenderMode.ScreenSpaceCamera || m_Camera == null || !isRootCanvas)
            {
                return;
            }
            Transform cam = m_Camera.transform;
            float viewHeight = m_Camera.orthographic ? 2f * m_Camera.orthographicSize
                : 2f * m_PlaneDistance * Mathf.Tan(m_Camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float unit = viewHeight / m_Camera.pixelHeight * scaleFactor;
            transform.position = cam.position + cam.forward * m_PlaneDistance;
            transform.rotation = cam.rotation;
            Vector3 parentScale = transform.parent != null ? transform.parent.lossyScale : Vector3.one;
            transform.localScale = new Vector3(unit / parentScale.x, unit / parentScale.y, unit / parentScale.z);
        }

        private Canvas ParentCanvas()
        {
            Transform t = transform.parent;
            while (t != null)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null)
                {
                    return c;
                }
                t = t.parent;
            }
            return null;
        }
    }
}
