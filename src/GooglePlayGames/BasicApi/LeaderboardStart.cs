namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Starts at 1, so an unset field holds 0, which is neither start.
  /// </summary>
  public enum LeaderboardStart
  {
    /// <summary>
    /// The top scores in the leaderboard.
    /// </summary>
    TopScores = 1,

    /// <summary>
    /// Center the leaderboard on the player's score.
    /// </summary>
    PlayerCentered = 2,
  }
}
