// Stand-in for UnityEngine.Application (Unity engine): paths, quit request, frame rate setting and the log event.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>The running application: its folders, quit request and log event.</summary>
    public static class Application
    {
        private static int s_targetFrameRate = -1;

        /// <summary>Receives every log message: condition, stack trace and type.</summary>
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>PRINELIX_PERSISTENT_DATA_PATH if set, else ~/.local/share/Prinelix; created on use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PRINELIX_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    path = Path.Combine(home, ".local", "share", "Prinelix");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The folder of the running program.</summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        /// <summary>The frame rate asked for (kept; the host's loop is not paced).</summary>
        public static int targetFrameRate
        {
            get { return s_targetFrameRate; }
            set { s_targetFrameRate = value; }
        }

        /// <summary>Asks the loop to stop: Engine.QuitRequested becomes true.</summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        /// <summary>Opening a browser is not done here; the request is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }

        internal static void ResetState()
        {
            s_targetFrameRate = -1;
        }
    }
}
