using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the Leaderboard panel: shows the player's count and the days left in the month.
/// </summary>
public class LeaderboardViewHandler : MonoBehaviour
{
    public TextMesh countText;
    public TextMesh daysLeftText;

    public void SetupLeaderboard(LeaderBoard board, long remainingSeconds, List<LeaderBoardNewsBo> monthlyReward, int n, List<LeaderBoardNewsBo> news)
    {
        countText.text = board.count.ToString();
        daysLeftText.text = (remainingSeconds / 86400).ToString();
    }

    public void OnMonthlyPressed()
    {
        ServerCallHandler.LoadLeaderboard(this, 3, (code, message, board, news) =>
        {
            if (code == ServerConstants.ResponceStatusCodes.Success)
                SetupLeaderboard(board, board.MonthlyRemainingSeconds, board.MonthlyRewardLeaderBoard, 3, news);
        });
    }
}
