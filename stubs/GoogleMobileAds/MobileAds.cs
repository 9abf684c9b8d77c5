// Stand-in for Google Mobile Ads' MobileAds (SDK start-up): records the call, no network.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>Starts the SDK for an app id (counted in StandInAds.InitializeCount).</summary>
        public static void Initialize(string appId)
        {
            StandInAds.InitializeCount++;
        }
    }
}
