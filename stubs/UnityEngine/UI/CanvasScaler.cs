// Stand-in for UnityEngine.UI.CanvasScaler: works out the canvas scale factor each frame from its mode and the screen size.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// Unity's enum also has ConstantPhysicalSize; this stub omits it.
        /// </summary>
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        [SerializeField] private ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
        [SerializeField] private float m_ScaleFactor = 1f;
        [SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800, 600);
        [SerializeField] private ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        [SerializeField] private float m_MatchWidthOrHeight;

        public ScaleMode uiScaleMode
        {
            get { return m_UiScaleMode; }
            set { m_UiScaleMode = value; }
        }

        /// <summary>The factor used in ConstantPixelSize mode (the inspector value, as in Unity).</summary>
        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set { m_ScaleFactor = Mathf.Max(0.01f, value); }
        }

        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
            set { m_ReferenceResolution = value; }
        }

        /// <summary>
        /// Unlike Unity, which resets the canvas scale factor to 1 on disable, this stub has no
        /// OnDisable, so the canvas keeps the last factor set.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            Handle();
        }

        protected virtual void Update()
        {
            Handle();
        }

        /// <summary>Sets the scale factor of the canvas (root, screen-space canvases only).</summary>
        protected virtual void Handle()
        {
            Canvas canvas = GetComponent<Canvas>();
            // A world-space canvas is left untouched here; Unity sets its dynamic pixels per unit
            // instead.
            if (canvas == null || !canvas.isRootCanvas || canvas.renderMode == RenderMode.WorldSpace)
            {
                return;
            }
            if (m_UiScaleMode == ScaleMode.ScaleWithScreenSize)
            {
                canvas.scaleFactor = ScreenSizeFactor(Screen.width, Screen.height);
            }
            else
            {
                // ConstantPhysicalSize needs the screen's dpi, which is not known here: the factor stays as set.
                canvas.scaleFactor = m_ScaleFactor;
            }
        }

        private float ScreenSizeFactor(float width, float height)
        {
            float rw = Mathf.Max(1f, m_ReferenceResolution.x);
            float rh = Mathf.Max(1f, m_ReferenceResolution.y);
            switch (m_ScreenMatchMode)
            {
                case ScreenMatchMode.Expand:
                    return Mathf.Min(width / rw, height / rh);
                case ScreenMatchMode.Shrink:
                    return Mathf.Max(width / rw, height / rh);
                default:
                    float logWidth = Mathf.Log(width / rw, 2f);
                    float logHeight = Mathf.Log(height / rh, 2f);
                    float logAverage = Mathf.Lerp(logWidth, logHeight, m_MatchWidthOrHeight);
                    return Mathf.Pow(2f, logAverage);
            }
        }
    }
}
