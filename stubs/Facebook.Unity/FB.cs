// Stand-in for the Facebook SDK for Unity (FB): records calls, calls back at once, no network.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>Called when FB.Init is done.</summary>
    public delegate void InitDelegate();

    /// <summary>Called when the SDK hides or shows the game (isUnityShown).</summary>
    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary>Called with the result of an SDK request.</summary>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// The SDK's entry points. Init, app events and shares are recorded in StandInFacebook; Init and
    /// ShareLink call back before returning; nothing is sent.
    /// </summary>
    public static class FB
    {
        /// <summary>True once Init has run (until Host.Reset).</summary>
        public static bool IsInitialized
        {
            get { return StandInFacebook.Initialized; }
        }

        /// <summary>Initializes the SDK: sets IsInitialized, then calls onInitComplete.</summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            StandInFacebook.Initialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>Logs the app-activation event (nothing is sent).</summary>
        public static void ActivateApp()
        {
        }

        /// <summary>Logs an app event by name (recorded).</summary>
        public static void LogAppEvent(string logEvent)
        {
            StandInFacebook.AppEvents.Add(logEvent);
        }

        /// <summary>Logs a purchase (nothing is sent).</summary>
        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
        }

        /// <summary>Shares a link (recorded); calls back with a successful result.</summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            StandInFacebook.Shares.Add(new StandInFacebook.SharedLink(contentURL));
            if (callback != null)
            {
                callback(new ShareResult());
            }
        }
    }
}
