// Stand-in for Google Play Games (GooglePlayGames): no sign-in service here. Signing in succeeds; the
// leaderboards keep each board's best score for the run and the leaderboard UI prints them.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        bool authenticated;

        public static void Activate() { }

        public bool IsAuthenticated() => authenticated;

        public void Authenticate(Action<bool> callback) => callback(authenticated = true);

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!bestScores.TryGetValue(board, out long best) || score > best) bestScores[board] = score;
            callback?.Invoke(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in bestScores) Console.WriteLine("leaderboard " + board.Key + ": " + board.Value);
        }
    }
}
