// Stand-in for UnityEngine.Debug: log messages go to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only these four calls exist here, without Unity's context overloads, LogFormat or Assert.
    /// </summary>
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
        public static void LogWarning(object message) { Write("[warning] ", message); }
        public static void LogError(object message) { Write("[error] ", message); }
        public static void LogException(Exception exception) { Write("[exception] ", exception); }
    }
}
