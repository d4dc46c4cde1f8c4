namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Daily is 1, so the default value 0 matches no time span.
  /// </summary>
  public enum LeaderboardTimeSpan
  {
    /// <summary>
    /// The daily (last 24 hours)
    /// </summary>
    Daily = 1,

    /// <summary>
    /// The weekly (last 7 days)
    /// </summary>
    Weekly = 2,

    /// <summary>
    /// All Time.
    /// </summary>
    AllTime = 3,
  }
}
