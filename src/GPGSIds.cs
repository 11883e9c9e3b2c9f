/// <summary>
/// Leaderboard id constant that Fire.GameOver reports the score to.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_best_scores = "LEADERBOARD_ID_PLACEHOLDER";
}
