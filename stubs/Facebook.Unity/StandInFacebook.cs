// Stand-in record of the Facebook SDK calls (not a vendor class): what the game sent to FB, for tests.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace Facebook.Unity
{
    /// <summary>What the game sent to the Facebook stand-in; cleared by Host.Reset.</summary>
    public static class StandInFacebook
    {
        /// <summary>What FB.IsInitialized answers.</summary>
        public static bool Initialized;

        /// <summary>The FB.LogAppEvent names, in order.</summary>
        public static readonly List<string> AppEvents = new List<string>();

        /// <summary>The FB.ShareLink calls, in order.</summary>
        public static readonly List<SharedLink> Shares = new List<SharedLink>();

        static StandInFacebook()
        {
            Host.Resetting += Clear;
        }

        static void Clear()
        {
            Initialized = false;
            AppEvents.Clear();
            Shares.Clear();
        }

        /// <summary>One FB.ShareLink call.</summary>
        public sealed class SharedLink
        {
            public readonly Uri ContentUrl;

            public SharedLink(Uri contentUrl)
            {
                ContentUrl = contentUrl;
            }
        }
    }
}
