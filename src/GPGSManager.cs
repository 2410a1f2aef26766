using UnityEngine;

/// <summary>
/// Reaches the Google Play Games leaderboard and achievements.
/// </summary>
public class GPGSManager : MonoBehaviour {
    public static GPGSManager Instance;

    public string rankLeaderboardID = "rank";

    void Awake()
    {
        Instance = this;
    }
    public void PostRankScoreToLeaderBoard()
    {
        // The leaderboard is shown once the best score is posted.
        Social.ReportScore(DataManager.Instance.bestScore, rankLeaderboardID, success =>
        {
            if (success)
                Social.ShowLeaderboardUI();
        });
    }
    public void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }
}
