/*
 * Holds state shared across scenes in static fields and keeps the saved coin and cash balances
 * behind PlayerPrefs getters and setters. currentCash and currentCoin gather a mission's earnings
 * until HudScript banks them. reset clears them together with Bullet_Fired.
 */
using UnityEngine;

/// <summary>
/// Global game state. The coin ("gold") and cash balances live in PlayerPrefs.
/// </summary>
public static class Constants
{
    public enum Android_Scene { MENU, STORE }
    public const string T_ENV_LOCATOR = "EnvLocator";
    public static Android_Scene Current_Scene;
    public static bool FromNextOrMenu;
    public static bool isComingFromGameplay;
    public static bool isComingFromTutorial;
    public static bool ShouldShowLevelUp;
    /// <summary>
    /// Created at load, so killPoints can be added to without a null check.
    /// </summary>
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

    const string COINS = "PLAYER_COINS", CASH = "PLAYER_CASH";

    // Clears the per-mission values.
    public static void reset()
    {
        // Only the in-memory mission counters are cleared; the saved balances are kept.
        currentCash = 0;
        currentCoin = 0;
        Bullet_Fired = 0;
    }

    public static int getPlayerCoins() { return PlayerPrefs.GetInt(COINS, 0); }
    public static int getPlayerCash() { return PlayerPrefs.GetInt(CASH, 0); }
    public static void setPlayerCoins(int value) { PlayerPrefs.SetInt(COINS, value); }
    public static void setPlayerCash(int value) { PlayerPrefs.SetInt(CASH, value); }
    /// <summary>
    /// Reads the saved balance, subtracts, and writes it back.
    /// </summary>
    public static void decrementPlayerCoins(int amount) { setPlayerCoins(getPlayerCoins() - amount); }

    // Word-wraps to at most width characters a line; a longer word stands on its own line.
    public static string ResolveTextSize(string text, int width)
    {
        // Example: "aa bb cc" at width 5 builds "aa bb", then "cc" would need 8 characters. So "aa
        // bb\n" goes to result, and "aa bb\ncc" is returned.
        string result = "", line = "";
        foreach (string word in text.Split(' '))
        {
            // Empty pieces come from repeated spaces and are skipped; empty text returns "".
            if (word.Length == 0)
                continue;
            if (line.Length == 0)
                line = word;
            else if (line.Length + 1 + word.Length <= width)
                line += " " + word;
            else
            {
                result += line + "\n";
                line = word;
            }
        }
        // The last line is appended without a trailing newline.
        return result + line;
    }
}
