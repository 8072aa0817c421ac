using System.Collections.Generic;
using UnityEngine;

public class LeaderboardViewHandler : MonoBehaviour
{
    public void SetupLeaderboard(LeaderBoard board, long remainingSeconds, List<LeaderBoardNewsBo> monthlyReward, int n, List<LeaderBoardNewsBo> news) { }
    public void OnMonthlyPressed() { }
}
