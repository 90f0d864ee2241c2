// Stand-in for UnityEngine.Screen and Cursor: a window of a size the host sets (default 1920x1080).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class Screen
    {
        private static int s_Width = 1920;
        private static int s_Height = 1080;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static bool fullScreen { get; set; }

        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.Windowed;

        public static float dpi { get; set; } = 96f;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static int sleepTimeout { get; set; }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = s_Width, height = s_Height, refreshRate = 60 }; }
        }

        public static Rect safeArea
        {
            get { return new Rect(0f, 0f, s_Width, s_Height); }
        }

        /// <summary>Also the host's way to size the window.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, FullScreenMode mode)
        {
            SetResolution(width, height, mode != FullScreenMode.Windowed);
            fullScreenMode = mode;
        }
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
