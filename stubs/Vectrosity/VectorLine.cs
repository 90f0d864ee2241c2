// Stands in for Vectrosity's VectorLine and EndCap (visual only: the line keeps its points, width,
// colour and end cap, and answers GetPoint3D01 from them; nothing is rendered).
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum EndCap
    {
        Front,
        Back,
        Both,
        Mirror,
        None,
    }

    public class VectorLine
    {
        // End caps registered by SetEndCap, by name.
        static readonly Dictionary<string, EndCap> endCaps = new Dictionary<string, EndCap>();
        static GameObject vectorCanvas;

        GameObject vectorObject;
        List<Vector3> m_points3;
        Color m_color = Color.white;
        float m_lineWidth;
        string m_endCap;
        Material m_material;

        public float textureScale;
        public Transform drawTransform;
        public bool isAutoDrawing;

        /// <summary>
        /// An empty list with a capacity gets that many points (all zero), to be filled by MakeArc.
        /// </summary>
        public VectorLine(string name, List<Vector3> points, float width)
        {
            if (points.Count == 0 && points.Capacity > 0)
            {
                for (int i = points.Capacity; i > 0; i--)
                {
                    points.Add(Vector3.zero);
                }
            }
            m_points3 = points;
            m_lineWidth = width;
            if (vectorCanvas == null)
            {
                vectorCanvas = new GameObject("VectorCanvas", typeof(RectTransform), typeof(Canvas));
                vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            }
            vectorObject = new GameObject(name, typeof(RectTransform));
            vectorObject.transform.SetParent(vectorCanvas.transform, false);
        }

        public RectTransform rectTransform
        {
            get { return vectorObject != null ? (RectTransform)vectorObject.transform : null; }
        }

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public float lineWidth
        {
            get { return m_lineWidth; }
            set { m_lineWidth = value; }
        }

        public int layer
        {
            get { return vectorObject.layer; }
            set { vectorObject.layer = value; }
        }

        /// <summary>
        /// The line's material; a line given none draws with the UI material, as Vectrosity's
        /// canvas lines do.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_material == null)
                {
                    m_material = new Material(Shader.Find("UI/Default"));
                }
                return m_material;
            }
            set { m_material = value; }
        }

        /// <summary>
        /// The name of a cap registered with SetEndCap; other names are refused with an error,
        /// as Vectrosity does.
        /// </summary>
        public string endCap
        {
            get { return m_endCap; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_endCap = null;
                    return;
                }
                if (!endCaps.ContainsKey(value))
                {
                    Debug.LogError("VectorLine.endCap: the specified end cap \"" + value + "\" doesn't exist");
                    return;
                }
                m_endCap = value;
            }
        }

        /// <summary>
        /// Registers a cap under name; EndCap.None removes it.
        /// </summary>
        public static void SetEndCap(string name, EndCap capType, float offsetFront, float offsetBack, float scaleFront, float scaleBack, params Texture2D[] textures)
        {
            if (capType == EndCap.None)
            {
                endCaps.Remove(name);
                return;
            }
            endCaps[name] = capType;
        }

        /// <summary>
        /// A two-point line from origin to origin + direction, drawn every frame.
        /// </summary>
        public static VectorLine SetRay3D(Color color, Vector3 origin, Vector3 direction)
        {
            return SetRay3D(color, 0f, origin, direction);
        }

        /// <summary>
        /// As SetRay3D(color, origin, direction); a time above 0 destroys the line after that many
        /// seconds.
        /// </summary>
        public static VectorLine SetRay3D(Color color, float time, Vector3 origin, Vector3 direction)
        {
            VectorLine line = new VectorLine("Ray", new List<Vector3> { origin, origin + direction }, 1f);
            line.color = color;
            line.Draw3DAuto();
            if (time > 0f)
            {
                Object.Destroy(line.vectorObject, time);
            }
            return line;
        }

        public static void Destroy(ref VectorLine line)
        {
            if (line != null)
            {
                Object.Destroy(line.vectorObject);
                line.isAutoDrawing = false;
                line = null;
            }
        }

        public void Draw3DAuto()
        {
            isAutoDrawing = true;
        }

        public void SetColor(Color color)
        {
            m_color = color;
        }

        public void SetWidth(float width)
        {
            m_lineWidth = width;
        }

        /// <summary>
        /// The point at fraction distance (0..1) of the line's length, through drawTransform when
        /// it is set.
        /// </summary>
        public Vector3 GetPoint3D01(float distance)
        {
            if (m_points3.Count == 0)
            {
                return Vector3.zero;
            }
            float total = 0f;
            for (int i = 1; i < m_points3.Count; i++)
            {
                total += Vector3.Distance(m_points3[i - 1], m_points3[i]);
            }
            float target = Mathf.Clamp01(distance) * total;
            Vector3 point = m_points3[m_points3.Count - 1];
            for (int i = 1; i < m_points3.Count; i++)
            {
                float length = Vector3.Distance(m_points3[i - 1], m_points3[i]);
                if (target <= length && length > 0f)
                {
                    point = Vector3.Lerp(m_points3[i - 1], m_points3[i], target / length);
                    break;
                }
                target -= length;
            }
            return drawTransform != null ? drawTransform.localToWorldMatrix.MultiplyPoint3x4(point) : point;
        }

        /// <summary>
        /// Fills all the line's points along an elliptical arc around origin, in the plane normal
        /// to up, from startDegrees to endDegrees (0 degrees is the yRadius direction).
        /// </summary>
        public void MakeArc(Vector3 origin, Vector3 up, float xRadius, float yRadius, float startDegrees, float endDegrees)
        {
            int count = m_points3.Count;
            if (count == 0)
            {
                return;
            }
            Vector3 normal = up.sqrMagnitude > 0f ? up.normalized : Vector3.forward;
            Vector3 reference = Mathf.Abs(Vector3.Dot(normal, Vector3.up)) > 0.99f ? Vector3.forward : Vector3.up;
            Vector3 yAxis = Vector3.Cross(Vector3.Cross(normal, reference), normal).normalized;
            Vector3 xAxis = Vector3.Cross(normal, yAxis).normalized;
            for (int i = 0; i < count; i++)
            {
                float t = count > 1 ? (float)i / (count - 1) : 0f;
                float angle = (startDegrees + (endDegrees - startDegrees) * t) * Mathf.Deg2Rad;
                m_points3[i] = origin + xAxis * (Mathf.Sin(angle) * xRadius) + yAxis * (Mathf.Cos(angle) * yRadius);
            }
        }
    }
}
