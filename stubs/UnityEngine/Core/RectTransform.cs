// Stand-in for UnityEngine.RectTransform: anchors, pivot, anchoredPosition and sizeDelta drive the local position and rect.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] internal Vector2 m_AnchoredPosition = Vector2.zero;
        [SerializeField] internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        private Vector2 ParentSize
        {
            get
            {
                RectTransform p = m_Parent as RectTransform;
                if (p != null)
                {
                    Rect r = p.rect;
                    return new Vector2(r.width, r.height);
                }
                return Vector2.zero;
            }
        }

        private Vector2 ParentMin
        {
            get
            {
                RectTransform p = m_Parent as RectTransform;
                if (p != null)
                {
                    Rect r = p.rect;
                    return new Vector2(r.x, r.y);
                }
                return Vector2.zero;
            }
        }

        // The point in the parent's local space that anchoredPosition is measured from.
        private Vector2 AnchorReference
        {
            get
            {
                Vector2 size = ParentSize;
                Vector2 min = ParentMin;
                float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
                float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
                return new Vector2(min.x + size.x * ax, min.y + size.y * ay);
            }
        }

        internal override Vector3 LocalPositionRaw
        {
            get
            {
                Vector2 a = AnchorReference;
                return new Vector3(a.x + m_AnchoredPosition.x, a.y + m_AnchoredPosition.y, m_LocalPosition.z);
            }
            set
            {
                Vector2 a = AnchorReference;
                m_AnchoredPosition = new Vector2(value.x - a.x, value.y - a.y);
                m_LocalPosition = value;
            }
        }

        public Vector2 anchorMin
        {
            get { CheckAlive(); return m_AnchorMin; }
            set { CheckAlive(); m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { CheckAlive(); return m_AnchorMax; }
            set { CheckAlive(); m_AnchorMax = value; }
        }

        public Vector2 anchoredPosition
        {
            get { CheckAlive(); return m_AnchoredPosition; }
            set { CheckAlive(); m_AnchoredPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { CheckAlive(); return m_SizeDelta; }
            set { CheckAlive(); m_SizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { CheckAlive(); return m_Pivot; }
            set { CheckAlive(); m_Pivot = value; }
        }

        public Vector2 offsetMin
        {
            get
            {
                return new Vector2(m_AnchoredPosition.x - m_SizeDelta.x * m_Pivot.x, m_AnchoredPosition.y - m_SizeDelta.y * m_Pivot.y);
            }
            set
            {
                Vector2 cur = offsetMin;
                Vector2 d = new Vector2(value.x - cur.x, value.y - cur.y);
                m_SizeDelta = new Vector2(m_SizeDelta.x - d.x, m_SizeDelta.y - d.y);
                m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + d.x * (1f - m_Pivot.x), m_AnchoredPosition.y + d.y * (1f - m_Pivot.y));
            }
        }

        /// <summary>The rectangle in local space, relative to the pivot.</summary>
        public Rect rect
        {
            get
            {
                CheckAlive();
                Vector2 size;
                Canvas canvas = m_Parent == null ? m_GameObject.GetComponent<Canvas>() : null;
                if (canvas != null && canvas.renderMode != RenderMode.WorldSpace)
                {
                    // A root screen-space canvas is sized by the screen (in canvas units), as in Unity.
                    float f = canvas.scaleFactor > 0f ? canvas.scaleFactor : 1f;
                    size = new Vector2(Screen.width / f, Screen.height / f);
                }
                else
                {
                    Vector2 ps = ParentSize;
                    size = new Vector2(ps.x * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, ps.y * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
                }
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }
    }
}
