// Stand-in for the sign-in and achievements service: requests are recorded, no UI is shown.
using System.Collections.Generic;
using UnityEngine;

public static class PlayServicesManager
{
    public static int AchievementRequests;
    public static List<string> UnlockedAchievements = new List<string>();

    public static void ShowAchievement()
    {
        AchievementRequests++;
        Debug.Log("Play services: achievements requested, no UI here");
    }

    public static void UnlockAchievement(string achievementId)
    {
        UnlockedAchievements.Add(achievementId);
        Debug.Log("Play services: achievement unlocked " + achievementId);
    }
}
