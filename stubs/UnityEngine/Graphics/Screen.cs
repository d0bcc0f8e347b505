// Stand-in for UnityEngine.Screen (Unity engine): no display; the size and mode are kept values (default 1920x1080).
using System;

namespace UnityEngine
{
    /// <summary>Screen size and mode; there is no display, so values are kept as set.</summary>
    public static class Screen
    {
        private static int _width = 1920;
        private static int _height = 1080;
        private const int RefreshRate = 60;
        private static bool _fullScreen = true;

        /// <summary>Current width in pixels.</summary>
        public static int width
        {
            get { return _width; }
        }

        /// <summary>Current height in pixels.</summary>
        public static int height
        {
            get { return _height; }
        }

        /// <summary>Whether the game runs full screen.</summary>
        public static bool fullScreen
        {
            get { return _fullScreen; }
            set { _fullScreen = value; }
        }

        /// <summary>The resolution of the (absent) display: the current size at 60 Hz.</summary>
        public static Resolution currentResolution
        {
            get { return new Resolution { width = _width, height = _height, refreshRate = RefreshRate }; }
        }

        /// <summary>The modes the display offers; with no display, only the current one.</summary>
        public static Resolution[] resolutions
        {
            get { return new[] { currentResolution }; }
        }

        /// <summary>Sets the size and full-screen flag.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("Screen size must be positive.");
            }

            _width = width;
            _height = height;
            _fullScreen = fullscreen;
        }

        /// <summary>Stand-in only: puts the screen back to its defaults (used by the engine reset).</summary>
        internal static void Reset()
        {
            _width = 1920;
            _height = 1080;
            _fullScreen = true;
        }
    }
}
