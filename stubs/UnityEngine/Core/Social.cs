// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (achievements, leaderboards): calls are recorded in Host and answered with success.
using System;
using UnityEngine.SocialPlatforms;
using UnityStandIn;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    internal sealed class LocalUser : ILocalUser
    {
        bool m_Authenticated;
        public string userName { get { return "Player"; } }
        public string id { get { return "0"; } }
        public bool authenticated { get { return m_Authenticated; } }

        public void Authenticate(Action<bool> callback)
        {
            m_Authenticated = true;
            Host.SocialAuthentications++;
            if (callback != null) callback(true);
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// The social platform: Authenticate succeeds; ReportProgress and ReportScore are recorded in Host.AchievementReports and
    /// Host.ScoreReports and call back with true at once.
    /// </summary>
    public static class Social
    {
        static LocalUser s_User = new LocalUser();

        public static ILocalUser localUser { get { return s_User; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Host.AchievementReports.Add((achievementID, progress));
            if (callback != null) callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.ScoreReports.Add((board, score));
            if (callback != null) callback(true);
        }

        public static void ShowAchievementsUI() { }
        public static void ShowLeaderboardUI() { }

        internal static void Reset() { s_User = new LocalUser(); }
    }
}
