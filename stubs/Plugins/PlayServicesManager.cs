// Stand-in for the sign-in and achievements service: requests are recorded, no UI is shown.
public static class PlayServicesManager
{
    public static void ShowAchievement() => throw null;
    public static void UnlockAchievement(string achievementId) => throw null;
}
