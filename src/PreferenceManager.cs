/*
 * Wraps PlayerPrefs keys for settings, login and rating flags, level progress, XP and per-gun
 * stats. Each getter supplies its own default for a key never written. Booleans are stored as the
 * ints 1 and 0.
 */
using UnityEngine;

/// <summary>
/// Settings and progress kept in PlayerPrefs.
/// </summary>
public static class PreferenceManager
{
    /// <summary>
    /// Any nonzero stored int reads as true.
    /// </summary>
    static bool GetBool(string key, bool def) { return PlayerPrefs.GetInt(key, def ? 1 : 0) != 0; }
    static void SetBool(string key, bool on) { PlayerPrefs.SetInt(key, on ? 1 : 0); }

    public static bool getSoundStatus() { return GetBool("SOUND_ON", true); }
    public static void setSoundStatus(bool on) { SetBool("SOUND_ON", on); }
    public static bool getMusicStatus() { return GetBool("MUSIC_ON", true); }
    public static void setMusicStatus(bool on) { SetBool("MUSIC_ON", on); }
    public static bool getNotificationStatus() { return GetBool("NOTIFICATION_ON", true); }
    public static void setNotificationStatus(bool on) { SetBool("NOTIFICATION_ON", on); }

    // Level 1 at 0 XP; level L needs 100*L more XP to reach L+1. val = XP into the level, max = 100*level.
    public static int getXP_LEVEL(ref int val, ref int max)
    {
        // XP is a single running total, and the level is derived from it on each call. Example:
        // 250 XP leaves 150 after level 1's 100, which is below level 2's 200. So it returns level
        // 2 with val 150 and max 200.
        int xp = PlayerPrefs.GetInt("XP", 0), level = 1;
        while (xp >= 100 * level)
        {
            xp -= 100 * level;
            level++;
        }
        val = xp;
        max = 100 * level;
        return level;
    }

    // Returns true when the level rose.
    public static bool addXP(int amount)
    {
        // The ref arguments need initial values, and these are overwritten by the call.
        int val = 0, max = 1;
        int before = getXP_LEVEL(ref val, ref max);
        // The total is re-read and rewritten, so the level is compared before and after the same
        // addition.
        PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP", 0) + amount);
        return getXP_LEVEL(ref val, ref max) > before;
    }

    public static bool HasLogIn { get { return GetBool("HAS_LOGIN", false); } set { SetBool("HAS_LOGIN", value); } }
    /// <summary>
    /// 0 means no level has been completed yet.
    /// </summary>
    public static int latestLevel { get { return PlayerPrefs.GetInt("LATEST_LEVEL", 0); } set { PlayerPrefs.SetInt("LATEST_LEVEL", value); } }
    public static bool HasRatedUs { get { return GetBool("HAS_RATED_US", false); } set { SetBool("HAS_RATED_US", value); } }
    public static int RateUsCounter { get { return PlayerPrefs.GetInt("RATE_US_COUNTER", 0); } set { PlayerPrefs.SetInt("RATE_US_COUNTER", value); } }
    public static bool AdsRemoved { get { return GetBool("ADS_REMOVED", false); } set { SetBool("ADS_REMOVED", value); } }

    // Both spellings use one key.
    public static bool getGameTutorialShowin() { return GetBool("GAME_TUTORIAL_SHOWN", false); }
    /// <summary>
    /// The flag can only be set to true here; nothing shown clears it.
    /// </summary>
    public static void setGameTutorialShown() { SetBool("GAME_TUTORIAL_SHOWN", true); }

    /// <summary>
    /// Defaults to gun 1.
    /// </summary>
    public static int getSelectedGun() { return PlayerPrefs.GetInt("SELECTED_GUN", 1); }
    public static int getRandomLevelNumber() { return PlayerPrefs.GetInt("RANDOM_LEVEL", 1); }

    // Per-tank stats by 0-based index: stability = health, zoom = reload seconds, damage.
    public static float getAirGunStability(int index) { return PlayerPrefs.GetFloat("GUN_STABILITY_" + index, 100); }
    /// <summary>
    /// The defaults for a gun never upgraded are stability 100, zoom 3 and damage 10. Each key ends
    /// with the gun index, so every gun's stats are saved separately.
    /// </summary>
    public static float getAirGunZoom(int index) { return PlayerPrefs.GetFloat("GUN_ZOOM_" + index, 3); }
    public static float getAirGunDamage(int index) { return PlayerPrefs.GetFloat("GUN_DAMAGE_" + index, 10); }
    public static void setAirGunStability(int index, float value) { PlayerPrefs.SetFloat("GUN_STABILITY_" + index, value); }
    public static void setAirGunZoom(int index, float value) { PlayerPrefs.SetFloat("GUN_ZOOM_" + index, value); }
    public static void setAirGunDamage(int index, float value) { PlayerPrefs.SetFloat("GUN_DAMAGE_" + index, value); }
}
