using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Bim;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bim.Tests
{
    /// <summary>
    /// Runs the program as the host does: the server replacement on a free port of this machine,
    /// a fresh persistent-data folder, the host's scenes, and the engine's frame loop.
    /// </summary>
    public static class TestHost
    {
        public static int Port;
        static bool serverStarted;
        static bool scenesRegistered;

        /// <summary>
        /// Loads a scene of the host with a clean program state; the page address picks the model.
        /// </summary>
        public static void Start(string scene, string url = null)
        {
            StartServer();
            if (!scenesRegistered)
            {
                string root = typeof(TestHost).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false)
                    .Cast<System.Reflection.AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value;
                Application.SetDataPath(CopyAssets(Path.GetFullPath(Path.Combine(root, "Assets"))));
                Host.Scenes.RegisterAll();
                scenesRegistered = true;
            }
            string data = Path.Combine(Path.GetTempPath(), "bim-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Application.SetPersistentDataPath(data);
            Application.SetAbsoluteURL(url ?? "http://127.0.0.1/index.html");
            CommonUtils.latLngPositionIsSet = false;
            CommonUtils.ModelNeedRebuild = true;
            CommonUtils.UiNeedRebuild = false;
            CommonUtils.UiDisplayModel = null;
            CommonUtils.displayStatysEnum = DisplayStatusEnum.MODEL;
            CommonUtils.objSelect = null;
            CommonUtils.objSelectName = null;
            CommonUtils.objSelectClick = false;
            CommonUtils.mouseIsEnterUI = false;
            Engine.LoadScene(scene);
        }

        /// <summary>
        /// Loads the GameManager scene with that model or part type, as "--scene GameManager --type"
        /// does.
        /// </summary>
        public static void StartGame(string type)
        {
            string shown = Host.Scenes.GameType;
            Host.Scenes.GameType = type;
            Start(Host.Scenes.Game);
            Host.Scenes.GameType = shown;
        }

        /// <summary>
        /// Runs frames until the condition holds; false when it never does within the frames.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                Engine.RunFrame();
                // Lets downloads on other threads go on between frames.
                Thread.Sleep(1);
            }
            return condition();
        }

        /// <summary>
        /// Captures what the program prints (Debug.Log, the page stand-in) while the action runs.
        /// </summary>
        public static string Capture(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return writer.ToString();
        }

        /// <summary>
        /// A copy of Assets/ whose Config.xml points at this run's server, so tests may run beside
        /// a server the user started on the port Config.xml names.
        /// </summary>
        static string CopyAssets(string assets)
        {
            string copy = Path.Combine(Path.GetTempPath(), "bim-tests", "assets-" + Guid.NewGuid().ToString("N"), "Assets");
            foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(copy, Path.GetRelativePath(assets, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string config = Path.Combine(copy, "StreamingAssets", "Config.xml");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8765/", "127.0.0.1:" + Port + "/"));
            return copy;
        }

        static void StartServer()
        {
            if (serverStarted)
            {
                return;
            }
            TcpListener probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            Port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string data = Path.Combine(Path.GetTempPath(), "bim-tests", "server-" + Guid.NewGuid().ToString("N"));
            Exception failure = null;
            Thread server = new Thread(() =>
            {
                try
                {
                    BimServer.Program.Main(new[] { "--port", Port.ToString(), "--data", data });
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            server.IsBackground = true;
            server.Start();
            for (int i = 0; i < 200 && failure == null; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient("127.0.0.1", Port))
                    {
                        serverStarted = true;
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(50);
                }
            }
            throw new InvalidOperationException("the server replacement did not start on port " + Port, failure);
        }
    }
}
