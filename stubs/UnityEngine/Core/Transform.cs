// Stand-in for UnityEngine.Transform: hierarchy, local/world position, rotation and scale, matrices.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        [SerializeField] internal Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;

        public bool hasChanged { get; set; }

        // RectTransform drives x/y of the local position from its anchors.
        internal virtual Vector3 LocalPositionRaw
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        // ---------------- hierarchy ----------------

        public Transform parent
        {
            get { CheckAlive(); return m_Parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { CheckAlive(); return m_Children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            CheckAlive();
            if (ReferenceEquals(p, null) || p.m_Destroyed)
            {
                p = null;
            }
            if (p == m_Parent)
            {
                return;
            }
            for (Transform t = p; t != null; t = t.m_Parent)
            {
                if (t == this)
                {
                    Debug.LogError("'" + m_GameObject.RawName + "' cannot go under itself or its own child");
                    return;
                }
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            GameObject go = m_GameObject;
            Engine.ChangeHierarchy(go, () =>
            {
                SceneManagement.SceneData oldScene = go.SceneOfRoot;
                if (m_Parent != null)
                {
                    m_Parent.m_Children.Remove(this);
                }
                else
                {
                    Engine.RemoveRoot(go);
                }
                m_Parent = p;
                if (p != null)
                {
                    p.m_Children.Add(this);
                }
                else
                {
                    go.m_Scene = oldScene;
                    Engine.AddRoot(go);
                }
            });
            if (worldPositionStays)
            {
                rotation = worldRot;
                if (p != null)
                {
                    Vector3 ps = p.lossyScale;
                    m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                }
                else
                {
                    m_LocalScale = worldScale;
                }
                position = worldPos;
            }
            hasChanged = true;
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public Transform GetChild(int index)
        {
            CheckAlive();
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("'" + m_GameObject.RawName + "' has " + m_Children.Count + " children, no child " + index);
            }
            return m_Children[index];
        }

        public void SetSiblingIndex(int index)
        {
            CheckAlive();
            if (m_Parent == null)
            {
                Engine.SetRootIndex(m_GameObject, index);
                return;
            }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > list.Count)
            {
                index = list.Count;
            }
            list.Insert(index, this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>Finds a child by name or by a path "a/b/c"; inactive children are found too.</summary>
        public Transform Find(string n)
        {
            CheckAlive();
            if (n == null)
            {
                throw new ArgumentNullException(nameof(n));
            }
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                if (part == "..")
                {
                    next = current.m_Parent;
                }
                else
                {
                    foreach (Transform child in current.m_Children)
                    {
                        if (!child.m_Destroyed && child.m_GameObject.RawName == part)
                        {
                            next = child;
                            break;
                        }
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            CheckAlive();
            return m_Children.ToArray().GetEnumerator();
        }

        // ---------------- local values ----------------

        public Vector3 localPosition
        {
            get { CheckAlive(); return LocalPositionRaw; }
            set { CheckAlive(); LocalPositionRaw = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { CheckAlive(); return m_LocalRotation; }
            set { CheckAlive(); m_LocalRotation = Normalize(value); hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { CheckAlive(); return m_LocalScale; }
            set { CheckAlive(); m_LocalScale = value; hasChanged = true; }
        }

        private static Quaternion Normalize(Quaternion q)
        {
            float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (m < 1e-12f)
            {
                return Quaternion.identity;
            }
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }

        // ---------------- world values ----------------

        public Vector3 position
        {
            get
            {
                CheckAlive();
                if (m_Parent == null)
                {
                    return LocalPositionRaw;
                }
                return m_Parent.localToWorldMatrix.MultiplyPoint3x4(LocalPositionRaw);
            }
            set
            {
                CheckAlive();
                LocalPositionRaw = m_Parent == null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value);
                hasChanged = true;
            }
        }

        public Quaternion rotation
        {
            get
            {
                CheckAlive();
                Quaternion q = m_LocalRotation;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                {
                    q = t.m_LocalRotation * q;
                }
                return q;
            }
            set
            {
                CheckAlive();
                m_LocalRotation = Normalize(m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value);
                hasChanged = true;
            }
        }

        /// <summary>
        /// The local scales are multiplied axis by axis, and the rotations in between are ignored.
        /// Under a rotated parent with non-uniform scale, this can differ from Unity's lossyScale,
        /// which is derived from the world matrix.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                CheckAlive();
                Vector3 s = m_LocalScale;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                {
                    s = new Vector3(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z);
                }
                return s;
            }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        // ---------------- matrices ----------------

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                CheckAlive();
                Matrix4x4 m = Matrix4x4.TRS(LocalPositionRaw, m_LocalRotation, m_LocalScale);
                if (m_Parent != null)
                {
                    m = m_Parent.localToWorldMatrix * m;
                }
                return m;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return localToWorldMatrix.MultiplyPoint3x4(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            return worldToLocalMatrix.MultiplyPoint3x4(p);
        }

        /// <summary>Rotation only (not scaled).</summary>
        public Vector3 TransformDirection(Vector3 d)
        {
            return rotation * d;
        }

        // ---------------- movement ----------------
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
