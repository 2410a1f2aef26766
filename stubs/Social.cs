// Stand-in for Google Play Games' leaderboard and achievements behind UnityEngine.Social: it prints
// the score reported and the screens shown.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("score " + score + " reported to " + board);
            callback(true);
        }
        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboard shown");
        }
        public static void ShowAchievementsUI()
        {
            Console.WriteLine("achievements shown");
        }
    }
}
