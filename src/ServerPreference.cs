public static class ServerPreference
{
    // Gold is the coin currency.
    public static void AddGold(int amount)
    {
        Constants.setPlayerCoins(Constants.getPlayerCoins() + amount);
    }
}
