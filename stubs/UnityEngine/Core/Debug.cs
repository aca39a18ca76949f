// Stand-in for UnityEngine.Debug, LogType and Application (Unity engine): console logging and app state.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(LogType type, string msg, string stack = null)
        {
            string prefix = type == LogType.Warning ? "[Warning] " : type == LogType.Log ? "" : "[Error] ";
            Console.Out.WriteLine(prefix + msg);
            // Unity passes the stack trace of the call that logged a warning or an error.
            Application.RaiseLog(msg, stack ?? (type == LogType.Log ? "" : new System.Diagnostics.StackTrace(1, true).ToString()), type);
        }

        public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null");
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null");
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.ToString(), exception.StackTrace ?? "");
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string c, string s, LogType t) => logMessageReceived?.Invoke(c, s, t);

        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() { EngineLoop.QuitRequested = true; }

        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("VALRAFEN_DATA");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), ".valrafen-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }
}
