// Stand-in for Unity's Screen, written for this project (not Unity's code): a window that
// opens at 1024x768 on a 1920x1080 display at 60 Hz; a new size is printed.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1024;

        public static int height { get; private set; } = 768;

        public static bool fullScreen { get; private set; }

        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int theWidth, int theHeight, bool theFullScreen)
        {
            width = theWidth;
            height = theHeight;
            fullScreen = theFullScreen;
            Player.Print($"screen {theWidth}x{theHeight} {(theFullScreen ? "full screen" : "window")}");
        }
    }
}
