namespace GooglePlayGames.BasicApi.Events
{
  /// <summary>
  /// Values start at 1, so a default-initialized field is neither Hidden nor Revealed.
  /// </summary>
  public enum EventVisibility
  {
    /// <summary>
    /// The event is hidden from the user. The information will
    /// not be visible from the events UI, but is available
    /// if the data source is set to
    /// GooglePlayGames.BasicApi.DataSource.ReadNetworkOnly
    /// </summary>
    Hidden = 1,

    /// <summary>
    /// The event is visible to the user.  This information will be
    /// visible from the events UI.
    /// </summary>
    Revealed = 2,
  }
}
