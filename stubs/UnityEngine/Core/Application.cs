// Stand-in for UnityEngine.Application, SystemLanguage, RuntimePlatform and Screen (plain, for running the game's scripts off-engine).
using UnityStandIn;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16
    }

    /// <summary>The running app: its language (Host.SystemLanguage), identifier, platform (Android). OpenURL is recorded in Host.OpenedUrls.</summary>
    public static class Application
    {
        public static SystemLanguage systemLanguage { get { return Host.SystemLanguage; } }
        public static string identifier { get { return "com.example.game"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }

        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }

        /// <summary>Saves PlayerPrefs and records the request (Host.QuitRequested); the host decides when to stop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.QuitRequested = true;
        }
    }

    /// <summary>The screen size in pixels, set by the host (Host.SetScreen; 1024x576 unless set).</summary>
    public static class Screen
    {
        internal static int s_Width = 1024, s_Height = 576;
        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
    }
}
