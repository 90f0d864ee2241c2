// Stand-in for UnityEngine.Application: data paths, URLs, platform, page calls and quitting.
// Host (stand-in only): Application.SetDataPath, SetPersistentDataPath, SetAbsoluteURL, SetPlatform.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        Unknown = 43
    }

    public static class Application
    {
        private static string s_DataPath;
        private static string s_PersistentDataPath;
        private static string s_AbsoluteURL = "";
        private static RuntimePlatform? s_Platform;

        public static event Action quitting;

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

        public static string temporaryCachePath
        {
            get { return Path.GetTempPath().Replace('\\', '/').TrimEnd('/'); }
        }

        public static string absoluteURL
        {
            get { return s_AbsoluteURL; }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (s_Platform.HasValue)
                {
                    return s_Platform.Value;
                }
                if (OperatingSystem.IsWindows())
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                if (OperatingSystem.IsMacOS())
                {
                    return RuntimePlatform.OSXPlayer;
                }
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isFocused
        {
            get { return true; }
        }

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        public static string productName { get; set; } = "Bim";

        public static string companyName { get; set; } = "";

        public static string version { get; set; } = "1.0";

        public static string unityVersion
        {
            get { return "2019.4.0f1"; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.ChineseSimplified; }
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

        public static void SetPlatform(RuntimePlatform platform)
        {
            s_Platform = platform;
        }

        public static void OpenURL(string url)
        {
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

        public static void Quit()
        {
            Action q = quitting;
            if (q != null)
            {
                q();
            }
            Engine.Quit();
        }

        public static void Quit(int exitCode)
        {
            Quit();
        }
    }
}
