// Stand-in record and switches of the Google Mobile Ads stand-in (not a vendor class), for tests.
using System.Collections.Generic;
using UnityStandIn;

namespace GoogleMobileAds.Api
{
    /// <summary>What the game asked of the ads stand-in, and how it answers; reset by Host.Reset.</summary>
    public static class StandInAds
    {
        /// <summary>When false, LoadAd raises OnAdFailedToLoad ("No fill") instead of loading. Default true.</summary>
        public static bool Fills = true;

        /// <summary>How often MobileAds.Initialize was called.</summary>
        public static int InitializeCount;

        /// <summary>The ad unit ids of the LoadAd calls, in order, and their requests.</summary>
        public static readonly List<string> Loads = new List<string>();
        public static readonly List<AdRequest> Requests = new List<AdRequest>();

        /// <summary>How many videos were shown.</summary>
        public static int Shows;

        static StandInAds()
        {
            Host.Resetting += Clear;
        }

        internal static void Touch()
        {
        }

        static void Clear()
        {
            Fills = true;
            InitializeCount = 0;
            Loads.Clear();
            Requests.Clear();
            Shows = 0;
            RewardBasedVideoAd.Drop();
        }
    }
}
