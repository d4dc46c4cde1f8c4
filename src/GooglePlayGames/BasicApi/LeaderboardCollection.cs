namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Starts at 1, so the default value 0 names no collection.
  /// </summary>
  public enum LeaderboardCollection
  {
    /// <summary>
    /// Retrieves the leaderboard orderd by all players.
    /// </summary>
    Public = 1,

    /// <summary>
    /// Retrieves leaderboard scores ordered by friends of
    /// the user.
    /// </summary>
    Social = 2,
  }
}
