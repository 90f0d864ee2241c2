// Stand-in for small UnityEngine types: LayerMask, Gizmos, GUI (immediate-mode UI is never drawn here; the host
// presses a button by its text),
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

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        // The text of the button the host pressed for this frame (Engine.PressGuiButton).
        internal static string s_Pressed;

        /// <summary>Nothing is drawn; true in the frame the host pressed a button of this text.</summary>
        public static bool Button(Rect position, string text)
        {
            return text == s_Pressed;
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
        public void CallStatic(string methodName, params object[] args) { throw NoJava(); }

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
