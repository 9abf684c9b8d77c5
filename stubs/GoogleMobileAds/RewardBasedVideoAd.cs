// Stand-in for Google Mobile Ads' RewardBasedVideoAd (rewarded video): loads and shows at once, raising its events; no network.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The rewarded video singleton. LoadAd raises OnAdLoaded (or OnAdFailedToLoad when
    /// StandInAds.Fills is false) before returning; Show plays a loaded video at once, raising
    /// OnAdOpening, OnAdStarted, OnAdRewarded and OnAdClosed in that order. Host.Reset makes a new
    /// Instance, so the handlers of a previous run are gone.
    /// </summary>
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;

        bool loaded;

        RewardBasedVideoAd()
        {
        }

        /// <summary>The one rewarded video object.</summary>
        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                    StandInAds.Touch();
                }
                return instance;
            }
        }

        internal static void Drop()
        {
            instance = null;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable 0067 // never raised: a stand-in video never sends the player out of the app
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 0067

        /// <summary>Requests a video for the ad unit (recorded in StandInAds.Loads).</summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            StandInAds.Loads.Add(adUnitId);
            StandInAds.Requests.Add(request);
            if (StandInAds.Fills)
            {
                loaded = true;
                if (OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
            }
            else
            {
                loaded = false;
                if (OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
            }
        }

        /// <summary>True while a loaded video waits to be shown.</summary>
        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Plays the loaded video to the end (recorded in StandInAds.Shows); does nothing when none
        /// is loaded. The video is used up before OnAdClosed, so a handler there may load the next.
        /// </summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            StandInAds.Shows++;
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdStarted != null)
            {
                OnAdStarted(this, EventArgs.Empty);
            }
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
