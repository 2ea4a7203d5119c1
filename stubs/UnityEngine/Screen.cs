// Stand-in for the engine: screen, display and resolutions, as values the host or a test sets.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;

        public static bool fullScreen { get; set; } = true;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        /// <summary>
        /// The resolutions the display supports.
        /// </summary>
        public static Resolution[] resolutions { get; set; } =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 }
        };

        /// <summary>
        /// The new size applies at once here, while Unity applies a resolution change only after
        /// the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3
    }

    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }

        public override string ToString() => string.Format("{0} x {1}", width, height);
    }

    public sealed class Display
    {
        public static Display main { get; } = new Display();

        public int systemWidth { get; set; } = 1920;

        public int systemHeight { get; set; } = 1080;
    }
}
