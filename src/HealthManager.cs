using UnityEngine;

/// <summary>
/// The player's health meter: 10 points, saved.
/// </summary>
public static class HealthManager
{
    const float MAX = 10;
    const string KEY = "HEALTH_VALUE";

    public static float HealthValue { get { return PlayerPrefs.GetFloat(KEY, MAX); } }
    public static float HealthPercentage { get { return HealthValue / MAX; } }
    public static void FillHealth() { PlayerPrefs.SetFloat(KEY, MAX); }
}
