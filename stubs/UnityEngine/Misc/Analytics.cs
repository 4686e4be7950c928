// Part of the stand-in for the Unity engine: Analytics sends nothing; it keeps what it was given for the host to read.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0, NotInitialized = 1, AnalyticsDisabled = 2, TooManyItems = 3, SizeLimitReached = 4, TooManyRequests = 5, InvalidData = 6, UnsupportedPlatform = 7 }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
            if (eventData != null && eventData.Count > 10) return AnalyticsResult.TooManyItems;
            lock (AnalyticsHost.Events)
                AnalyticsHost.Events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName,
                    eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData)));
            return AnalyticsResult.Ok;
        }
    }

    // Host side (tests only): the custom events sent so far, oldest first.
    public static class AnalyticsHost
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>>();
    }
}
