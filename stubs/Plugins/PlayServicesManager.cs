// Stand-in for the sign-in and achievements service: requests are recorded, no UI is shown.
using UnityEngine;

public static class PlayServicesManager
{
    public static int AchievementRequests;

    public static void ShowAchievement()
    {
        AchievementRequests++;
        Debug.Log("Play services: achievements requested, no UI here");
    }

    public static void UnlockAchievement(string achievementId)
    {
        Debug.Log("Play services: achievement unlocked " + achievementId);
    }
}
