// The host program: does Unity's part for the BIM client. It registers the scenes, loads the first
// one, runs the engine stand-in's frame loop and feeds it the user's input, read as plain lines
// from standard input:
//   key <KeyCode>            a key pressed for one frame (e.g. "key Space", "key H")
//   mouse <x> <y>            a left click on the 3-D view at that screen point
//   drag <button> <x0> <y0> <x1> <y1> [frames]
//                            button 0 (left), 1 (right) or 2 (middle) held from one screen point to
//                            the other over that many frames (default 10), released at the end
//   wheel <amount>           the mouse wheel for one frame ("Mouse ScrollWheel"; a notch is 0.1)
//   resize <width> <height>  the window's new size (Screen.SetResolution)
//   page <text>              a message of the page to the program (OnWebMessage on "WebGLMessage")
//   set <object> <Component>.<field>[<index>] <value>
//                            an inspector field (or list element) of a component of the named object
//   gui <button text>        presses an immediate-mode GUI button (GUI.Button) for one frame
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
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        // What an input line leaves for after each of its frames (a release, a drag's next point).
        static readonly Queue<Action> afterFrame = new Queue<Action>();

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
            if (scene == Scenes.Game && Scenes.FindType(Scenes.GameType) == null)
            {
                Console.Error.WriteLine("no model or part type named " + Scenes.GameType);
                return 2;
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
            Stopwatch clock = Stopwatch.StartNew();
            while (!Engine.QuitRequested && (maxFrames == 0 || frame < maxFrames))
            {
                string line;
                while (wait == 0 && lines.TryTake(out line))
                {
                    wait = Execute(line.Trim());
                }
                if (wait == 0 && lines.IsCompleted && maxFrames == 0)
                {
                    break;
                }
                Frame();
                frame++;
                if (wait > 0)
                {
                    wait--;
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
        /// One frame, then what the input lines left for after it.
        /// </summary>
        public static void Frame()
        {
            Engine.RunFrame();
            if (afterFrame.Count > 0)
            {
                afterFrame.Dequeue()();
            }
        }

        /// <summary>
        /// Runs one input line; returns how many frames (Frame) to let run before the next one.
        /// </summary>
        public static int Execute(string line)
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
                        KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
                        Engine.PressKey(key);
                        afterFrame.Enqueue(() => Engine.ReleaseKey(key));
                        return 1;
                    case "mouse":
                        float[] xy = Numbers(rest);
                        Engine.SetMousePosition(new Vector3(xy[0], xy[1], 0));
                        Engine.PressMouseButton(0);
                        afterFrame.Enqueue(() => Engine.ReleaseMouseButton(0));
                        return 1;
                    case "drag":
                        // Pressed at the first point, moved one step after each frame, held one frame at the
                        // last point, then released.
                        float[] d = Numbers(rest);
                        int steps = d.Length > 5 ? (int)d[5] : 10;
                        Engine.SetMousePosition(new Vector3(d[1], d[2], 0));
                        Engine.PressMouseButton((int)d[0]);
                        for (int i = 1; i <= steps; i++)
                        {
                            Vector3 point = Vector3.Lerp(new Vector3(d[1], d[2], 0), new Vector3(d[3], d[4], 0), (float)i / steps);
                            afterFrame.Enqueue(() => Engine.SetMousePosition(point));
                        }
                        afterFrame.Enqueue(() => Engine.ReleaseMouseButton((int)d[0]));
                        return steps + 2;
                    case "wheel":
                        Engine.Scroll(Numbers(rest)[0]);
                        return 1;
                    case "resize":
                        float[] size = Numbers(rest);
                        Screen.SetResolution((int)size[0], (int)size[1], Screen.fullScreen);
                        return 1;
                    case "page":
                        // As the page's SendMessage("WebGLMessage", "OnWebMessage", text).
                        (GameObject.Find("WebGLMessage") ?? throw new ArgumentException("no object named WebGLMessage")).SendMessage("OnWebMessage", rest);
                        return 1;
                    case "set":
                        int value = rest.LastIndexOf(' ');
                        int field = rest.LastIndexOf(' ', value - 1);
                        SetField(rest.Substring(0, field), rest.Substring(field + 1, value - field - 1), rest.Substring(value + 1));
                        return 1;
                    case "gui":
                        Engine.PressGuiButton(rest);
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
            catch (Exception e) when (e is UIDriverException || e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("input refused: " + e.Message);
                return 0;
            }
        }

        static float[] Numbers(string text)
        {
            return text.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// Sets a public field, or an element of a list field ("lstparameter[1]"), of the named
        /// object's component, as the inspector does.
        /// </summary>
        static void SetField(string objectName, string path, string text)
        {
            string[] names = path.Split('.', '[', ']');
            Component component = GameObject.Find(objectName)?.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == names[0]);
            FieldInfo field = component?.GetType().GetField(names[1]);
            if (field == null)
            {
                throw new ArgumentException("no field " + path + " on an object named " + objectName);
            }
            if (names.Length > 2)
            {
                ((IList)field.GetValue(component))[int.Parse(names[2])] = Parse(text, field.FieldType.GetElementType() ?? field.FieldType.GetGenericArguments()[0]);
            }
            else
            {
                field.SetValue(component, Parse(text, field.FieldType));
            }
        }

        static object Parse(string text, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
