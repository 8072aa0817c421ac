// Stand-in for the GameAnalytics Unity SDK v3+: design events are kept in order and logged.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static List<string> Events = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            Events.Add(eventName);
            Debug.Log("GA design event: " + eventName);
        }
    }
}
