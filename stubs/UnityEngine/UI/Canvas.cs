// Stand-in for UnityEngine.Canvas and RenderMode (canvas settings; nothing is rendered).
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        WorldSpace = 2
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] private Camera m_Camera;
        [SerializeField] private int m_SortingOrder;
        private float m_ScaleFactor = 1f;

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; }
        }

        public Camera worldCamera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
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
