// Stand-in for the Unity engine: UnityEngine.Debug — prints "[log] / [warn] / [error]" lines to stdout
// and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        static readonly object gate = new object();

        public static void Log(object message) { Write(LogType.Log, Text(message)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message)); }
        public static void LogError(object message) { Write(LogType.Error, Text(message)); }

        public static void LogException(Exception exception)
        {
            string text = exception == null ? "Null" : exception.GetType().FullName + ": " + exception.Message;
            Write(LogType.Exception, text, exception?.StackTrace ?? "");
        }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        static void Write(LogType type, string text, string stackTrace = null)
        {
            // Exception and Error share the "[error] " prefix here; Unity writes to its own
            // console and log file, not standard output.
            string prefix = type == LogType.Log ? "[log] " : type == LogType.Warning ? "[warn] " : "[error] ";
            lock (gate) Console.WriteLine(prefix + text);
            if (Application.HasLogListeners)
                Application.RaiseLog(text, stackTrace ?? new System.Diagnostics.StackTrace(2, false).ToString(), type);
        }
    }
}
