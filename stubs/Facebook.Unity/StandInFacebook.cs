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

        /// <summary>Number of FB.Init calls.</summary>
        public static int InitCount;

        /// <summary>Number of FB.ActivateApp calls.</summary>
        public static int ActivateAppCount;

        /// <summary>The FB.LogAppEvent names, in order.</summary>
        public static readonly List<string> AppEvents = new List<string>();

        /// <summary>The FB.LogPurchase calls, in order.</summary>
        public static readonly List<LoggedPurchase> Purchases = new List<LoggedPurchase>();

        /// <summary>The FB.ShareLink calls, in order.</summary>
        public static readonly List<SharedLink> Shares = new List<SharedLink>();

        static StandInFacebook()
        {
            Host.Resetting += Clear;
        }

        static void Clear()
        {
            Initialized = false;
            InitCount = 0;
            ActivateAppCount = 0;
            AppEvents.Clear();
            Purchases.Clear();
            Shares.Clear();
        }

        /// <summary>One FB.LogPurchase call.</summary>
        public sealed class LoggedPurchase
        {
            public readonly float Amount;
            public readonly string Currency;
            public readonly Dictionary<string, object> Parameters;

            public LoggedPurchase(float amount, string currency, Dictionary<string, object> parameters)
            {
                Amount = amount;
                Currency = currency;
                Parameters = parameters;
            }
        }

        /// <summary>One FB.ShareLink call.</summary>
        public sealed class SharedLink
        {
            public readonly Uri ContentUrl;
            public readonly string Title;
            public readonly string Description;
            public readonly Uri PhotoUrl;

            public SharedLink(Uri contentUrl, string title, string description, Uri photoUrl)
            {
                ContentUrl = contentUrl;
                Title = title;
                Description = description;
                PhotoUrl = photoUrl;
            }
        }
    }
}
