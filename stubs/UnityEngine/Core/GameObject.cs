// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, components and lookups.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Capsule, which is 1 in Unity, is missing from this stub's enum.
    /// </summary>
    public enum PrimitiveType
    {
        Sphere = 0,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    public enum SendMessageOptions
    {
        /// <summary>
        /// Only RequireReceiver exists here. Unity also has DontRequireReceiver, so callers of this
        /// stub cannot ask for no error when nothing receives the message.
        /// </summary>
        RequireReceiver = 0,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        // Scene of a root object; null for a template (a prefab loaded as an asset, not in any scene).
        internal SceneData m_Scene;

        [ThreadStatic] internal static GameObject s_Constructing;

        public GameObject() : this("GameObject")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            RawName = name ?? "";
            bool rect = false;
            if (components != null)
            {
                foreach (Type t in components)
                {
                    if (t == typeof(RectTransform))
                    {
                        rect = true;
                    }
                }
            }
            m_Transform = (Transform)Engine.CreateComponentInstance(rect ? typeof(RectTransform) : typeof(Transform), this);
            m_Components.Add(m_Transform);
            m_Scene = Engine.SceneForNewObject();
            Engine.RegisterGameObject(this);
            if (components != null)
            {
                foreach (Type t in components)
                {
                    if (t != typeof(Transform) && t != typeof(RectTransform))
                    {
                        AddComponent(t);
                    }
                }
            }
        }

        public Transform transform
        {
            get { CheckAlive(); return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { CheckAlive(); return m_Tag; }
            // Any string is accepted here, and null or empty becomes "Untagged". Unity rejects a
            // tag that is not defined in the project's tag list.
            set { CheckAlive(); m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public int layer
        {
            get { CheckAlive(); return m_Layer; }
            // Any int is stored here, while Unity only accepts layers 0 to 31 and reports an error
            // for other values.
            set { CheckAlive(); m_Layer = value; }
        }

        public bool activeSelf
        {
            get { CheckAlive(); return m_ActiveSelf; }
        }

        /// <summary>Active itself and all its parents, ignoring whether it is in a scene.</summary>
        internal bool ActiveInTree
        {
            get
            {
                Transform t = m_Transform;
                while (t != null)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                    t = t.m_Parent;
                }
                return true;
            }
        }

        internal SceneData SceneOfRoot
        {
            get
            {
                Transform t = m_Transform;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t.m_GameObject.m_Scene;
            }
        }

        public bool activeInHierarchy
        {
            get { CheckAlive(); return !m_Destroyed && SceneOfRoot != null && ActiveInTree; }
        }

        public bool isStatic { get; set; }

        public void SetActive(bool value)
        {
            CheckAlive();
            if (m_ActiveSelf == value)
            {
                return;
            }
            Engine.ChangeHierarchy(this, () => { m_ActiveSelf = value; });
        }

        // ---------------- components ----------------

        public Component AddComponent(Type componentType)
        {
            CheckAlive();
            return Engine.AddComponent(this, componentType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            CheckAlive();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            CheckAlive();
            results.Clear();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                {
                    results.Add(t);
                }
            }
        }

        internal void CollectComponents(Type type, System.Collections.IList list)
        {
            CheckAlive();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    list.Add(c);
                }
            }
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            CheckAlive();
            return FindInChildren(m_Transform, type, includeInactive);
        }

        private static Component FindInChildren(Transform t, Type type, bool includeInactive)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.ActiveInTree)
            {
                return null;
            }
            Component c = go.GetComponent(type);
            if (c != null)
            {
                return c;
            }
            foreach (Transform child in t.m_Children.ToArray())
            {
                c = FindInChildren(child, type, includeInactive);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            CheckAlive();
            results.Clear();
            CollectInChildren(m_Transform, typeof(T), includeInactive, results);
        }

        // Depth-first, parent before children, children in sibling order (Unity's order).
        private static void CollectInChildren(Transform t, Type type, bool includeInactive, System.Collections.IList list)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.ActiveInTree)
            {
                return;
            }
            go.CollectComponents(type, list);
            foreach (Transform child in t.m_Children.ToArray())
            {
                CollectInChildren(child, type, includeInactive, list);
            }
        }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            CheckAlive();
            Transform t = m_Transform;
            while (t != null)
            {
                GameObject go = t.m_GameObject;
                if (includeInactive || go.ActiveInTree)
                {
                    Component c = go.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
                t = t.m_Parent;
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T), false);
        }

        // ---------------- messages ----------------

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            CheckAlive();
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    received |= Engine.InvokeMessage(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("no component on '" + RawName + "' has a method " + methodName);
            }
        }

        // ---------------- static lookups ----------------

        /// <summary>Finds an active GameObject by name, or by a path "a/b" (a leading "/" means a root object).</summary>
        public static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            if (name.Contains("/"))
            {
                bool rootOnly = name.StartsWith("/");
                string path = rootOnly ? name.Substring(1) : name;
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject go in Engine.SceneGameObjects())
                {
                    if (go.RawName != first || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (rootOnly && go.m_Transform.m_Parent != null)
                    {
                        continue;
                    }
                    if (rest == null)
                    {
                        return go;
                    }
                    Transform t = go.m_Transform.Find(rest);
                    if (t != null && t.m_GameObject.activeInHierarchy)
                    {
                        return t.m_GameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in Engine.SceneGameObjects())
            {
                if (go.RawName == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>A GameObject with a MeshFilter holding the primitive's mesh, a MeshRenderer and a collider.</summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            MeshFilter filter = go.AddComponent<MeshFilter>();
            filter.sharedMesh = Primitives.Get(type);
            go.AddComponent<MeshRenderer>().sharedMaterial = Material.DefaultMaterial;
            if (type == PrimitiveType.Cube)
            {
                go.AddComponent<BoxCollider>();
            }
            else
            {
                // Every shape but Cube gets a MeshCollider here. Unity gives Sphere a
                // SphereCollider and Cylinder a CapsuleCollider, and only Plane and Quad a
                // MeshCollider.
                go.AddComponent<MeshCollider>().sharedMesh = filter.sharedMesh;
            }
            return go;
        }
    }
}
