// Stand-in for UnityEngine.Debug: log lines go to whoever listens (the Player prints them when asked).
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Every log line, with its type.</summary>
        public static event Action<LogType, string> Logged;

        static void Write(LogType type, object message) { if (Logged != null) Logged(type, message == null ? "Null" : message.ToString()); }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
    }
}
