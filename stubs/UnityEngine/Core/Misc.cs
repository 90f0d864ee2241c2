// Stand-in for small UnityEngine types: LayerMask, Gizmos, GUI (immediate-mode UI is never drawn here),
// AndroidJavaClass/AndroidJavaObject (no Java VM: calls throw, as on a non-Android player).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }

        public static string LayerToName(int layer)
        {
            return Engine.LayerToName(layer);
        }

        public static int NameToLayer(string layerName)
        {
            return Engine.NameToLayer(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class GUI
    {
        /// <summary>No immediate-mode GUI is drawn or clicked here: never pressed.</summary>
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static void Label(Rect position, string text)
        {
        }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            if (!(this is AndroidJavaClass))
            {
                throw NoJava();
            }
        }

        protected static Exception NoJava()
        {
            return new AndroidJavaException("No Java VM: AndroidJavaObject is only available on Android.");
        }

        public T GetStatic<T>(string fieldName) { throw NoJava(); }
        public T Get<T>(string fieldName) { throw NoJava(); }
        public void Call(string methodName, params object[] args) { throw NoJava(); }
        public T Call<T>(string methodName, params object[] args) { throw NoJava(); }
        public void CallStatic(string methodName, params object[] args) { throw NoJava(); }
        public T CallStatic<T>(string methodName, params object[] args) { throw NoJava(); }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
