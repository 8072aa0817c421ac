using UnityEngine;

public static class PreferenceManager
{
    public static bool getSoundStatus() { return true; }
    public static void setSoundStatus(bool on) { }
    public static bool getMusicStatus() { return true; }
    public static void setMusicStatus(bool on) { }
    public static bool getNotificationStatus() { return true; }
    public static void setNotificationStatus(bool on) { }
    public static int getXP_LEVEL(ref int val, ref int max) { return 1; }
    public static bool HasLogIn { get; set; }
    public static int latestLevel { get; set; }
    public static bool HasRatedUs { get; set; }
    public static int RateUsCounter { get; set; }
    public static bool AdsRemoved { get; set; }
    public static bool getGameTutorialShowin() { return false; }
    public static void setGameTutorialShown() { }
    public static int getSelectedGun() { return 1; }
    public static int getRandomLevelNumber() { return 1; }
    public static float getAirGunStability(int index) { return 100; }
    public static float getAirGunZoom(int index) { return 3; }
    public static float getAirGunDamage(int index) { return 10; }
}
