// Stand-in for UnityEngine.Analytics (AnalyticsEvent, AnalyticsResult): events are recorded in Host.AnalyticsEvents, not sent.
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0
    }

    public static class AnalyticsEvent
    {
        /// <summary>Records (name, data) in Host.AnalyticsEvents.</summary>
        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            Host.AnalyticsEvents.Add((customEventName, eventData));
            return AnalyticsResult.Ok;
        }
    }
}
