using UnityEngine;

public static class Constants
{
    public enum Android_Scene { MENU, STORE }
    public const string T_ENV_LOCATOR = "EnvLocator";
    public static Android_Scene Current_Scene;
    public static bool FromNextOrMenu;
    public static bool isComingFromGameplay;
    public static bool isComingFromTutorial;
    public static bool ShouldShowLevelUp;
    public static GangBO CachedServerData_GangBO = new GangBO();
    public static bool LevelSwitchFromMenu;
    public static int Selected_Level;
    public static int CURRENT_EPISODE;
    public static int Bullet_Fired;
    public static string IAPEventFlowString;
    public static bool IsBackAllowed;
    public static int currentCash;
    public static int currentCoin;
    public static bool retryWithPromoTank;
    public static WeaponInfo discountedWeaponInfo;

    public static void reset() { }
    public static int getPlayerCoins() { return 0; }
    public static int getPlayerCash() { return 0; }
    public static void decrementPlayerCoins(int amount) { }
    public static string ResolveTextSize(string text, int width) { return text; }
}
