// Stand-in for Google Mobile Ads' request and event types (AdRequest, Reward, AdFailedToLoadEventArgs, InterstitialAd).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    /// <summary>An ad request; keeps its extras.</summary>
    public class AdRequest
    {
        /// <summary>The extras added by the builder (e.g. "npa" = "1" for non-personalised ads).</summary>
        public readonly Dictionary<string, string> Extras;

        AdRequest(Dictionary<string, string> extras)
        {
            Extras = extras;
        }

        public class Builder
        {
            readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new Dictionary<string, string>(extras));
            }
        }
    }

    /// <summary>Why a load failed.</summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>The reward of a watched video.</summary>
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>An interstitial ad; the scripts only declare a field of this type.</summary>
    public class InterstitialAd
    {
    }
}
