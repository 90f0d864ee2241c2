// Stand-in for UnityEngine.UI.Text: the string shown, its size and a size estimate from its characters.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private bool m_ResizeTextForBestFit;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public float lineSpacing
        {
            get { return m_LineSpacing; }
            set { m_LineSpacing = value; }
        }

        public bool resizeTextForBestFit
        {
            get { return m_ResizeTextForBestFit; }
            set { m_ResizeTextForBestFit = value; }
        }

        /// <summary>Width of the longest line: a CJK or other wide character counts as one em, any other as 0.55 em.</summary>
        public virtual float preferredWidth
        {
            get
            {
                float best = 0f;
                foreach (string line in m_Text.Split('\n'))
                {
                    float w = 0f;
                    foreach (char c in line)
                    {
                        w += (c >= 0x2E80 ? 1f : 0.55f) * m_FontSize;
                    }
                    if (w > best)
                    {
                        best = w;
                    }
                }
                return best;
            }
        }

        /// <summary>Line count times the line height (1.15 em times lineSpacing).</summary>
        public virtual float preferredHeight
        {
            get
            {
                int lines = m_Text.Split('\n').Length;
                return lines * m_FontSize * 1.15f * m_LineSpacing;
            }
        }
    }
}
