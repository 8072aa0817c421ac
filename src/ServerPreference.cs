public static class ServerPreference
{
    public static void AddGold(int amount) { }
}
