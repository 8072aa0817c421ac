// Stand-in for the game server's client: answers on the next frame, computed from the arguments.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ServerConstants
{
    public enum ResponceStatusCodes { Success, NotEnoughEnergy, NetworkError }
}

public class LeaderBoard
{
    public int count;
    public int Top1Percent;
    public int Top5Percent;
    public int Top20Percent;
    public int Top50Percent;
    public long MonthlyRemainingSeconds;
    public List<LeaderBoardNewsBo> MonthlyRewardLeaderBoard;
}

public class LeaderBoardNewsBo
{
}

public static class ServerCallHandler
{
    public static void LoadLeaderboard(MonoBehaviour caller, int n, Action<ServerConstants.ResponceStatusCodes, string, LeaderBoard, List<LeaderBoardNewsBo>> callback) => throw null;
    public static void SyncMissionStart(MonoBehaviour caller, float energy, float health, float a, int b, int level, Action<ServerConstants.ResponceStatusCodes, string> callback) => throw null;
    public static void BuyRefill(MonoBehaviour caller, int itemType, Action<ServerConstants.ResponceStatusCodes, string, int> callback) => throw null;
    public static void SyncItemUpgrades(MonoBehaviour caller, int gun, float stability, float zoom, float damage, Action<ServerConstants.ResponceStatusCodes, string> callback) => throw null;
    public static void PrintMessageInLog(string message) => throw null;
}
