public static class HealthManager
{
    public static float HealthValue { get { return 10; } }
    public static float HealthPercentage { get { return 1; } }
    public static void FillHealth() { }
}
