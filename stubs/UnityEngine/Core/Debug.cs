// Stand-in for UnityEngine.Debug (Unity engine): logging to the console with a level prefix; draw calls are not rendered.
using System;

namespace UnityEngine
{
    /// <summary>Writes log messages to the console and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message, null);
        }

        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message, context);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message, null);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message, null);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message, context);
        }

        public static void LogException(Exception exception)
        {
            LogException(exception, null);
        }

        /// <summary>
        /// The context object is ignored here; Unity keeps it so that the editor console can select
        /// it.
        /// </summary>
        public static void LogException(Exception exception, Object context)
        {
            string condition = exception.GetType().Name + ": " + exception.Message;
            Emit(LogType.Exception, condition, exception.StackTrace ?? string.Empty);
        }

        /// <summary>A debug line in the scene view; nothing is drawn here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        private static void Write(LogType type, object message, Object context)
        {
            string text = message == null ? "Null" : message.ToString();
            // A plain Log passes an empty stack trace to logMessageReceived, while Unity gives Log
            // messages a stack trace by default.
            string trace = type == LogType.Log ? string.Empty : Environment.StackTrace;
            Emit(type, text, trace);
        }

        private static void Emit(LogType type, string condition, string stackTrace)
        {
            Console.Out.WriteLine("[" + type + "] " + condition);
            if (type == LogType.Exception)
            {
                Console.Out.WriteLine(stackTrace);
            }
            Application.RaiseLogMessage(condition, stackTrace, type);
        }
    }
}
