// Stand-ins for the Flurry and Unity Analytics SDKs: no network; each session and event is logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool enableTestAds, bool enableLogging) { Host.Log("[flurry] session started"); }
    public static void onEndSession() { Host.Log("[flurry] session ended"); }
}

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string projectId) { Host.Log("[analytics] started"); }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Host.Log("[analytics] " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
