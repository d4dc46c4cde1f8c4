/*
 * Asynchronous saved-game operations, each reporting its outcome through a status-carrying
 * callback instead of a return value. A save is opened by filename, with conflicts settled either
 * by a fixed strategy or by a caller callback that receives both versions. The metadata that
 * opening yields then drives reading, committing updates and deleting. Listing and a selection UI
 * also return metadata.
 */
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
  public interface ISavedGameClient
  {
    void OpenWithAutomaticConflictResolution(string filename, DataSource source,
      ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

    void OpenWithManualConflictResolution(string filename, DataSource source,
      bool prefetchDataOnConflict, ConflictCallback conflictCallback,
      Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

    void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

    void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames,
      bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);

    void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
      Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

    void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, System.Collections.Generic.List<ISavedGameMetadata>> callback);

    void Delete(ISavedGameMetadata metadata);
  }
}
