// Stand-in for UnityEngine.Rect: a 2-D rectangle given by x, y, width and height.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float m_XMin;
        private float m_YMin;
        private float m_Width;
        private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        public float x
        {
            get { return m_XMin; }
            set { m_XMin = value; }
        }

        public float y
        {
            get { return m_YMin; }
            set { m_YMin = value; }
        }

        public float width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public Vector2 size
        {
            get { return new Vector2(m_Width, m_Height); }
            set
            {
                m_Width = value.x;
                m_Height = value.y;
            }
        }

        // Setting a min side keeps the opposite side where it is.
        public float xMin
        {
            get { return m_XMin; }
            set
            {
                float oldxmax = xMax;
                m_XMin = value;
                m_Width = oldxmax - m_XMin;
            }
        }

        public float yMin
        {
            get { return m_YMin; }
            set
            {
                float oldymax = yMax;
                m_YMin = value;
                m_Height = oldymax - m_YMin;
            }
        }

        public float xMax
        {
            get { return m_Width + m_XMin; }
            set { m_Width = value - m_XMin; }
        }

        public float yMax
        {
            get { return m_Height + m_YMin; }
            set { m_Height = value - m_YMin; }
        }

        public override bool Equals(object other)
        {
            if (!(other is Rect))
                return false;
            return Equals((Rect)other);
        }

        public bool Equals(Rect other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, width, height);
        }

        public override string ToString() { return ToString("F2"); }

        public string ToString(string format)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(x:" + x.ToString(format, c) + ", y:" + y.ToString(format, c) + ", width:" + width.ToString(format, c) + ", height:" + height.ToString(format, c) + ")";
        }
    }
}
