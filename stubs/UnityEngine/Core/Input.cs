// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase: state fed by the host through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260,
        Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289,
        F9 = 290, F10 = 291, F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        RightCommand = 309,
        LeftCommand = 310,
        LeftWindows = 311,
        RightWindows = 312,
        AltGr = 313,
        Help = 315,
        Print = 316,
        SysReq = 317,
        Break = 318,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329
    }

    /// <summary>
    /// Only Began and Moved exist here. Unity also has Stationary, Ended and Canceled.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
    }

    /// <summary>
    /// This enum has no named members here, unlike Unity's, which has Direct, Indirect and Stylus.
    /// </summary>
    public enum TouchType
    {
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
    }

    public static class Input
    {
        private const float MouseSensitivity = 0.1f;

        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static Vector3 s_MousePosition;
        private static Vector3 s_LastFrameMouse;
        private static Vector2 s_MouseDelta;
        private static float s_Scroll;
        private static float s_FrameScroll;
        private static Touch[] s_Touches = new Touch[0];

        public static string inputString { get; private set; } = "";

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return s_Touches[index];
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return s_MouseDelta.x * MouseSensitivity;
                case "Mouse Y": return s_MouseDelta.y * MouseSensitivity;
                case "Mouse ScrollWheel": return s_FrameScroll;
                // Horizontal and Vertical jump straight to -1, 0 or 1 from the held keys here.
                // Unity's default axes ease toward those values over several frames.
                case "Horizontal": return KeyAxis(KeyCode.RightArrow, KeyCode.D) - KeyAxis(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return KeyAxis(KeyCode.UpArrow, KeyCode.W) - KeyAxis(KeyCode.DownArrow, KeyCode.S);
            }
            // An axis name not listed above gives 0 here, where Unity throws an ArgumentException.
            return 0f;
        }

        private static float KeyAxis(KeyCode a, KeyCode b)
        {
            return s_Held.Contains(a) || s_Held.Contains(b) ? 1f : 0f;
        }

        // ---------------- feed (through Engine) ----------------

        internal static void Press(KeyCode key)
        {
            if (s_Held.Add(key))
            {
                s_Down.Add(key);
            }
            // Each character is cast straight from the key code, so letters are always lowercase
            // and Backspace or Return add nothing. Unity gives shifted characters and puts
            // backspace and newline characters into inputString.
            if (key >= KeyCode.Space && key <= KeyCode.Z)
            {
                inputString += ((char)(int)key).ToString();
            }
        }

        internal static void Release(KeyCode key)
        {
            if (s_Held.Remove(key))
            {
                s_Up.Add(key);
            }
        }

        internal static void SetMousePosition(Vector3 position)
        {
            s_MousePosition = position;
        }

        internal static void Scroll(float amount)
        {
            s_Scroll += amount;
        }

        /// <summary>Start of a frame: the mouse delta since the previous frame and the pending scroll.</summary>
        internal static void UpdateAxes()
        {
            s_MouseDelta = new Vector2(s_MousePosition.x - s_LastFrameMouse.x, s_MousePosition.y - s_LastFrameMouse.y);
            s_LastFrameMouse = s_MousePosition;
            s_FrameScroll = s_Scroll;
            s_Scroll = 0f;
        }

        /// <summary>End of a frame: key and button down/up states last one frame.</summary>
        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            inputString = "";
            s_FrameScroll = 0f;
            s_MouseDelta = Vector2.zero;
        }
    }
}
