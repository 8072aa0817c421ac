using UnityEngine;

/// <summary>
/// Energy meter: 5 points, one back every 10 minutes of real time. The value and the time the
/// running point started regenerating (UTC ticks) are saved; reads bring them up to date.
/// Its AudioSource plays the menu music.
/// </summary>
public class EnergyManager : MonoBehaviour
{
    const int MAX = 5;
    const long REGEN = 10 * System.TimeSpan.TicksPerMinute;
    const string VALUE = "ENERGY_VALUE", TIME = "ENERGY_TIME";

    static long Now { get { return System.DateTime.UtcNow.Ticks; } }
    static long Since { get { return long.Parse(PlayerPrefs.GetString(TIME, "0")); } }

    static void Save(int value, long since)
    {
        PlayerPrefs.SetInt(VALUE, value);
        PlayerPrefs.SetString(TIME, since.ToString());
    }

    static int Refresh()
    {
        int value = PlayerPrefs.GetInt(VALUE, MAX);
        if (value < MAX)
        {
            long since = Since, gained = (Now - since) / REGEN;
            if (gained > 0)
            {
                value = (int)System.Math.Min(MAX, value + gained);
                Save(value, since + gained * REGEN);
            }
        }
        return value;
    }

    public static float EnergyValue { get { return Refresh(); } }
    public static float EnergyPercentage { get { return EnergyValue / MAX; } }

    // Seconds until the next point; 0 when full.
    public static float TimeTillNextEnergy
    {
        get { return Refresh() >= MAX ? 0 : (float)(Since + REGEN - Now) / System.TimeSpan.TicksPerSecond; }
    }

    public static bool HasEnoughEnergyToPlay() { return EnergyValue >= 1; }

    public static void UseEnergy()
    {
        int value = Refresh();
        Save(value - 1, value >= MAX ? Now : Since);
    }

    public static void FillEnergy() { PlayerPrefs.SetInt(VALUE, MAX); }
}
