// Stand-in for UnityEngine.Screen and Cursor: a window of a size the host sets (default 1920x1080).
namespace UnityEngine
{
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

        /// <summary>Also the host's way to size the window.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }
    }
}
