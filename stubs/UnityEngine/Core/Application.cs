// Stand-in for UnityEngine.Application: data paths, URLs, platform, page calls and quitting.
// Host (stand-in only): Application.SetDataPath, SetPersistentDataPath, SetAbsoluteURL, SetPlatform.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_DataPath;
        private static string s_PersistentDataPath;
        private static string s_AbsoluteURL = "";

        /// <summary>The project's Assets folder: found by walking up to the folder holding Bim.csproj, unless the host set it.</summary>
        public static string dataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    string root = FindProjectRoot(Directory.GetCurrentDirectory()) ?? FindProjectRoot(AppContext.BaseDirectory);
                    s_DataPath = Path.Combine(root ?? Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/');
                }
                return s_DataPath;
            }
        }

        private static string FindProjectRoot(string start)
        {
            DirectoryInfo dir = string.IsNullOrEmpty(start) ? null : new DirectoryInfo(start);
            while (dir != null)
            {
                if (File.Exists(Path.Combine(dir.FullName, "Bim.csproj")))
                {
                    return dir.FullName;
                }
                dir = dir.Parent;
            }
            return null;
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        /// <summary>A folder under the user's local data (or the one the host set), created on demand.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(local))
                    {
                        local = Path.GetTempPath();
                    }
                    s_PersistentDataPath = Path.Combine(local, "BimClient").Replace('\\', '/');
                }
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }

        public static string absoluteURL
        {
            // Empty unless the host calls SetAbsoluteURL; in Unity this is the URL of the running
            // player, such as the hosting page in a WebGL build.
            get { return s_AbsoluteURL; }
        }

        public static void SetDataPath(string path)
        {
            s_DataPath = path == null ? null : Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/');
        }

        public static void SetPersistentDataPath(string path)
        {
            s_PersistentDataPath = path == null ? null : Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/');
        }

        public static void SetAbsoluteURL(string url)
        {
            s_AbsoluteURL = url ?? "";
        }

        public static void OpenURL(string url)
        {
            // Only writes the URL to standard output; Unity opens it with the platform's default
            // handler, such as the browser.
            Console.Out.WriteLine("[open-url] " + url);
            Console.Out.Flush();
        }

        /// <summary>Prints what the hosting page would receive: [page] functionName(args...).</summary>
        public static void ExternalCall(string functionName, params object[] args)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[page] ").Append(functionName).Append('(');
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(", ");
                    }
                    object a = args[i];
                    if (a == null)
                    {
                        sb.Append("null");
                    }
                    else if (a is string s)
                    {
                        sb.Append('"').Append(s.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
                    }
                    else if (a is bool b)
                    {
                        sb.Append(b ? "true" : "false");
                    }
                    else if (a is IFormattable f)
                    {
                        sb.Append(f.ToString(null, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        sb.Append(a);
                    }
                }
            }
            sb.Append(')');
            Console.Out.WriteLine(sb.ToString());
            Console.Out.Flush();
        }
    }
}
