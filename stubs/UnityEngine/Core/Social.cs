// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (achievements, leaderboards): calls are recorded in Host and answered with success.
using System;
using UnityStandIn;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
    }

    public interface ILocalUser : IUserProfile
    {
    }
}

namespace UnityEngine
{
    /// <summary>
    /// The social platform: ReportProgress and ReportScore are recorded in Host.AchievementReports and
    /// Host.ScoreReports and call back with true at once; ShowAchievementsUI counts in Host.AchievementsUIShown.
    /// </summary>
    public static class Social
    {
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

        public static void ShowAchievementsUI()
        {
            Host.AchievementsUIShown++;
        }
    }
}
