/*
 * Forwards a design event id to the GameAnalytics SDK.
 */
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
    public void LogDesignEvent(string eventId)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventId);
    }
}
