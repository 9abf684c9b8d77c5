// Stand-in for UnityEngine.Debug (plain, for running the game's scripts off-engine): nothing is logged or drawn.

namespace UnityEngine
{
    /// <summary>Log lines are dropped (there is no console window); drawing does nothing.</summary>
    public static class Debug
    {
        public static void Log(object message) { }
        public static void LogWarning(object message) { }
        public static void LogError(object message) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
