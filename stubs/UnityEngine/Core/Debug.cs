// Stand-in for UnityEngine.Debug: log messages go to standard output.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        private static readonly object s_Lock = new object();

        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock)
            {
                Console.Out.WriteLine(prefix + text);
                Console.Out.Flush();
            }
        }

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("[warning] ", message); }
        public static void LogWarning(object message, Object context) { Write("[warning] ", message); }
        public static void LogError(object message) { Write("[error] ", message); }
        public static void LogError(object message, Object context) { Write("[error] ", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write("[warning] ", string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write("[error] ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("[exception] ", exception); }
        public static void LogException(Exception exception, Object context) { Write("[exception] ", exception); }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write("[assert] ", "Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Write("[assert] ", message);
            }
        }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        public static bool isDebugBuild
        {
            get { return true; }
        }
    }
}
