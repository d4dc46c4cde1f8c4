namespace GooglePlayGames.BasicApi.SavedGame
{
  /// <summary>
  /// Receives both conflicting copies and their data; one must be chosen through the resolver.
  /// </summary>
  public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

  public enum ConflictResolutionStrategy
  {
    /// <summary>
    /// Picks whichever copy has more total play time.
    /// </summary>
    UseLongestPlaytime,

    // Selects the server copy of the saved game
    UseOriginal,

    // Selects the local copy of the saved games
    UseUnmerged
  }

  public interface IConflictResolver
  {
    void ChooseMetadata(ISavedGameMetadata chosenMetadata);
  }
}
