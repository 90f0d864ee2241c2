// The host program: does Unity's part for the BIM client. It registers the scenes, loads the first
// one, runs the engine stand-in's frame loop and feeds it the user's input, read as plain lines
// from standard input:
//   key <KeyCode>            a key pressed for one frame (e.g. "key Space", "key H")
//   mouse <x> <y>            a left click on the 3-D view at that screen point
//   click <ui path>          a click on a UI object ("背景/Panel/收缩/ButtonSave")
//   type <ui path> <text>    text typed into an InputField, then Enter
//   select <ui path> <index> a Dropdown option (or Toggle 0/1, Slider value)
//   frames <n>               let n frames run before the next line
//   screen                   print the active UI tree with its texts (a look at the window)
//   quit                     stop
// Options: --scene Loader|GameManager|ModelGroup|Boolean|DxfPattern (default Loader, which
// loads Uitest when the assets are ready), --url <page address with ?id=&type=>, --type <model or
// part type for the GameManager scene>, --data <persistent data folder>, --frames <n> (stop after n
// frames).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = Scenes.Loader;
            int maxFrames = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[i + 1]; break;
                    case "--url": Application.SetAbsoluteURL(args[i + 1]); break;
                    case "--type": Scenes.GameType = args[i + 1]; break;
                    case "--data": Application.SetPersistentDataPath(args[i + 1]); break;
                    case "--frames": maxFrames = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }

            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Scenes.RegisterAll();
            Engine.LoadScene(scene);
            int frame = 0;
            int wait = 0;
            KeyCode? heldKey = null;
            bool mouseHeld = false;
            Stopwatch clock = Stopwatch.StartNew();
            while (!Engine.QuitRequested && (maxFrames == 0 || frame < maxFrames))
            {
                string line;
                while (wait == 0 && lines.TryTake(out line))
                {
                    wait = Execute(line.Trim(), ref heldKey, ref mouseHeld);
                }
                if (wait == 0 && lines.IsCompleted && maxFrames == 0)
                {
                    break;
                }
                Engine.RunFrame();
                frame++;
                if (wait > 0)
                {
                    wait--;
                }
                if (heldKey.HasValue)
                {
                    Engine.ReleaseKey(heldKey.Value);
                    heldKey = null;
                }
                if (mouseHeld)
                {
                    Engine.ReleaseMouseButton(0);
                    mouseHeld = false;
                }
                // Paced to about 30 frames a second, the engine's frame time.
                int ahead = (int)(frame * Engine.FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0)
                {
                    Thread.Sleep(ahead);
                }
            }
            return 0;
        }

        /// <summary>
        /// Runs one input line; returns how many frames to let run before the next one.
        /// </summary>
        static int Execute(string line, ref KeyCode? heldKey, ref bool mouseHeld)
        {
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return 0;
            }
            string[] parts = line.Split(new[] { ' ' }, 2);
            string rest = parts.Length > 1 ? parts[1] : "";
            try
            {
                switch (parts[0])
                {
                    case "key":
                        heldKey = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
                        Engine.PressKey(heldKey.Value);
                        return 1;
                    case "mouse":
                        string[] xy = rest.Split(' ');
                        Engine.SetMousePosition(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0));
                        Engine.PressMouseButton(0);
                        mouseHeld = true;
                        return 1;
                    case "click":
                        UIDriver.Click(rest);
                        return 1;
                    case "type":
                        int split = rest.LastIndexOf(' ');
                        UIDriver.Type(split < 0 ? rest : rest.Substring(0, split), split < 0 ? "" : rest.Substring(split + 1));
                        return 1;
                    case "select":
                        int at = rest.LastIndexOf(' ');
                        UIDriver.Select(rest.Substring(0, at), int.Parse(rest.Substring(at + 1)));
                        return 1;
                    case "frames":
                        return int.Parse(rest);
                    case "screen":
                        UIDriver.Dump(Console.Out);
                        return 0;
                    case "quit":
                        Engine.Quit();
                        return 0;
                    default:
                        Console.WriteLine("unknown input: " + line);
                        return 0;
                }
            }
            catch (Exception e) when (e is UIDriverException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("input refused: " + e.Message);
                return 0;
            }
        }
    }
}
