namespace GooglePlayGames.BasicApi.SavedGame
{
  /// <summary>
  /// Success is the only positive code; every error is negative.
  /// </summary>
  public enum SavedGameRequestStatus
  {
    /// <summary>
    /// The associated call succeeded.
    /// </summary>
    Success = 1,

    /// <summary>
    /// The associated call timed out during execution.
    /// </summary>
    TimeoutError = -1,

    InternalError = (int) -2,
    AuthenticationError = (int) -3,

    /// <summary>
    /// A problem occurred with the inputs given (e.g. invalid filename)
    /// </summary>
    BadInputError = (int) -4,
  };

  /// <summary>
  /// InternalError and TimeoutError swap values compared with SavedGameRequestStatus, so never cast
  /// between the two.
  /// </summary>
  public enum SelectUIStatus
  {
    SavedGameSelected = 1,

    UserClosedUI = 2,

    InternalError = -1,
    TimeoutError = -2,
    AuthenticationError = -3,
    BadInputError = -4,
  };
}
