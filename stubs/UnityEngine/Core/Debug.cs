// Stand-in for UnityEngine.Debug (plain, for running the game's scripts off-engine): log lines kept in Host.Log.
using System;
using UnityStandIn;

namespace UnityEngine
{
    /// <summary>Log lines go to Host.Log (warnings and errors prefixed), and to the console when Host.Verbose. Drawing does nothing.</summary>
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }

        static void Write(string prefix, object message)
        {
            string line = prefix + (message == null ? "Null" : message.ToString());
            Host.Log.Add(line);
            if (Host.Verbose) Console.WriteLine(line);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
