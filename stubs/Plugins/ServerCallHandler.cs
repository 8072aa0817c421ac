// Stand-in for the game server's client: answers on the next frame, computed from the arguments.
using System;
using System.Collections;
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
    // Host/test hook: when set, the next call answers NetworkError with this message (then it clears).
    public static string SimulatedError;

    public static void LoadLeaderboard(MonoBehaviour caller, int n, Action<ServerConstants.ResponceStatusCodes, string, LeaderBoard, List<LeaderBoardNewsBo>> callback)
    {
        var now = DateTime.UtcNow;
        var month = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc).AddMonths(1);
        var board = new LeaderBoard
        {
            count = 1, Top1Percent = 1, Top5Percent = 1, Top20Percent = 1, Top50Percent = 1,
            MonthlyRemainingSeconds = (long)(month - now).TotalSeconds,
            MonthlyRewardLeaderBoard = new List<LeaderBoardNewsBo>()
        };
        Answer(caller, ServerConstants.ResponceStatusCodes.Success, (c, m) =>
        {
            bool ok = c == ServerConstants.ResponceStatusCodes.Success;
            callback(c, m, ok ? board : null, ok ? new List<LeaderBoardNewsBo>() : null);
        });
    }

    public static void SyncMissionStart(MonoBehaviour caller, float energy, float health, float a, int b, int level, Action<ServerConstants.ResponceStatusCodes, string> callback) =>
        Answer(caller, energy < 1 ? ServerConstants.ResponceStatusCodes.NotEnoughEnergy : ServerConstants.ResponceStatusCodes.Success, callback);

    public static void BuyRefill(MonoBehaviour caller, int itemType, Action<ServerConstants.ResponceStatusCodes, string, int> callback) =>
        Answer(caller, ServerConstants.ResponceStatusCodes.Success, (c, m) => callback(c, m, itemType));

    public static void SyncItemUpgrades(MonoBehaviour caller, int gun, float stability, float zoom, float damage, Action<ServerConstants.ResponceStatusCodes, string> callback) =>
        Answer(caller, ServerConstants.ResponceStatusCodes.Success, callback);

    public static void PrintMessageInLog(string message) => Debug.Log("Server: " + message);

    static void Answer(MonoBehaviour caller, ServerConstants.ResponceStatusCodes code, Action<ServerConstants.ResponceStatusCodes, string> reply)
    {
        string msg = code == ServerConstants.ResponceStatusCodes.Success ? "OK" : "Not enough energy";
        if (SimulatedError != null) { code = ServerConstants.ResponceStatusCodes.NetworkError; msg = SimulatedError; SimulatedError = null; }
        caller.StartCoroutine(NextFrame(() => reply(code, msg)));
    }

    static IEnumerator NextFrame(Action answer)
    {
        yield return null;
        answer();
    }
}
