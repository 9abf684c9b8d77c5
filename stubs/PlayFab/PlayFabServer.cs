// Stand-in for the game's PlayFab backend server: only the two calls PlayFabManager makes, kept in memory, no network.
using System;
using UnityStandIn;

namespace PlayFab
{
    /// <summary>
    /// The game's server as PlayFabManager sees it: it is sent the player's language and the hunter
    /// high score (monsters killed). Every call succeeds at once; the values are kept in memory and
    /// cleared by Host.Reset.
    /// </summary>
    public static class PlayFabServer
    {
        /// <summary>The language index last sent, or null when none was sent.</summary>
        public static int? Language;

        /// <summary>The hunter high score last sent (0 when none was sent).</summary>
        public static int HunterScore;

        static PlayFabServer()
        {
            Host.Resetting += Clear;
        }

        /// <summary>Stores the player's language index; calls done(true) before returning.</summary>
        public static void SaveLanguage(int lang, Action<bool> done)
        {
            Language = lang;
            if (done != null)
            {
                done(true);
            }
        }

        /// <summary>Stores the hunter high score; calls done(true) before returning.</summary>
        public static void SetHunterScore(int score, Action<bool> done)
        {
            HunterScore = score;
            if (done != null)
            {
                done(true);
            }
        }

        static void Clear()
        {
            Language = null;
            HunterScore = 0;
        }
    }
}
