/*
 * Read-only view of one save: open flag, name, description, cover image, total playtime and last
 * change.
 */
using System;
namespace GooglePlayGames.BasicApi.SavedGame
{
  public interface ISavedGameMetadata
  {
    bool IsOpen { get; }
    string Filename { get; }
    string Description { get; }
    string CoverImageURL { get; }
    TimeSpan TotalTimePlayed { get; }
    DateTime LastModifiedTimestamp { get; }
  }
}
