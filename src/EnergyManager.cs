using UnityEngine;

public class EnergyManager : MonoBehaviour
{
    public static float EnergyValue { get { return 5; } }
    public static float EnergyPercentage { get { return 1; } }
    public static float TimeTillNextEnergy { get { return 0; } }
    public static bool HasEnoughEnergyToPlay() { return true; }
    public static void UseEnergy() { }
    public static void FillEnergy() { }
}
