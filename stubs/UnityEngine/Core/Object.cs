// Stand-in for UnityEngine.Object: names, instance ids, Unity's null rule, Instantiate and Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Empty in this stub; Unity's HideFlags has None, HideInHierarchy, HideInInspector, DontSave
    /// and further flags.
    /// </summary>
    public enum HideFlags
    {
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        private static int s_NextId = 0;
        private readonly int m_InstanceID;
        private string m_Name = "";
        internal bool m_Destroyed;

        public HideFlags hideFlags;

        public Object()
        {
            m_InstanceID = System.Threading.Interlocked.Add(ref s_NextId, 2);
        }

        public virtual string name
        {
            get { CheckAlive(); return m_Name; }
            set { CheckAlive(); m_Name = value ?? ""; }
        }

        internal string RawName
        {
            get { return m_Name; }
            set { m_Name = value ?? ""; }
        }

        internal void CheckAlive()
        {
            if (m_Destroyed)
            {
                throw new MissingReferenceException("this " + GetType().Name + " was destroyed and is used again");
            }
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
            {
                return false;
            }
            return CompareBaseObjects(this, o);
        }

        public override string ToString()
        {
            if (m_Destroyed)
            {
                return "null";
            }
            return m_Name + " (" + GetType().FullName + ")";
        }

        private static bool IsNativeNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        private static bool CompareBaseObjects(Object a, Object b)
        {
            bool aNull = IsNativeNull(a);
            bool bNull = IsNativeNull(b);
            if (aNull && bNull)
            {
                return true;
            }
            if (aNull || bNull)
            {
                return false;
            }
            return ReferenceEquals(a, b);
        }

        /// <summary>
        /// Unity's Object also has an implicit bool conversion, so that if (obj) tests for null or
        /// destroyed; this stub lacks it.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        // ---------------- Instantiate ----------------

        public static Object Instantiate(Object original)
        {
            CheckOriginal(original);
            return Cloner.Clone(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            CheckOriginal(original);
            return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent, false);
        }

        private static void CheckOriginal(Object original)
        {
            if (ReferenceEquals(original, null))
            {
                throw new ArgumentException("Instantiate of null", nameof(original));
            }
            if (original.m_Destroyed)
            {
                throw new MissingReferenceException("Instantiate of a destroyed " + original.GetType().Name);
            }
        }

        // ---------------- Destroy ----------------

        /// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNativeNull(obj))
            {
                return;
            }
            Engine.QueueDestroy(obj, t);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroys the object at once.</summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored here and any object is destroyed. Unity refuses to
            // destroy an asset unless the argument is true.
            if (IsNativeNull(obj))
            {
                return;
            }
            Engine.DestroyNow(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        // ---------------- Find ----------------

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectOfType(type, false);
        }

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (Object o in Engine.EnumerateSceneObjects(type, includeInactive))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>(false);
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.EnumerateSceneObjects(typeof(T), includeInactive))
            {
                list.Add((T)o);
            }
            return list.ToArray();
        }

        /// <summary>Called by the engine when the object is destroyed (assets: nothing more to release).</summary>
        internal virtual void OnEngineDestroy()
        {
        }
    }
}
