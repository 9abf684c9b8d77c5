// Stand-in for UnityEngine.Application, SystemLanguage and Screen (plain, for running the game's scripts off-engine).
using UnityStandIn;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10, French = 14, German = 15,
        Italian = 21, Japanese = 22,
        Russian = 30, Spanish = 34
    }

    /// <summary>The running app: its language (Host.SystemLanguage), identifier. OpenURL is recorded in Host.OpenedUrls.</summary>
    public static class Application
    {
        public static SystemLanguage systemLanguage { get { return Host.SystemLanguage; } }
        public static string identifier { get { return "com.example.game"; } }

        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
    }

    /// <summary>The screen size in pixels, set by the host (Host.SetScreen; 1024x576 unless set).</summary>
    public static class Screen
    {
        internal static int s_Width = 1024, s_Height = 576;
        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
    }
}
