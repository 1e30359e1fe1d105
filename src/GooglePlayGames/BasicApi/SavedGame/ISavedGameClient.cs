/*
 * Declares the cloud saved-game contract: file metadata, status codes, conflict strategies, the
 * client and the resolver. Every operation is asynchronous and reports through a callback whose
 * first argument is a status. Work starts by opening a file by name, either with a fixed
 * ConflictResolutionStrategy or with a ConflictCallback, and the ISavedGameMetadata returned is
 * the handle later passed to ReadBinaryData, CommitUpdate and Delete. On the manual path, the
 * callback receives both versions' metadata and bytes plus an IConflictResolver, and the conflict
 * is settled through ChooseMetadata or ResolveConflict.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata about a saved game file.
    /// Instances of this interface cannot be constructed directly. You can
    /// get instances of this interface by calling the appropriate methods
    /// in <see cref="ISavedGameClient"/>.
    /// </summary>
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Whether or not the file is currently open.
        /// </summary>
        /// <returns><c>true</c> if this instance is open; otherwise, <c>false</c>.</returns>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename of the saved game.
        /// </summary>
        /// <value>The filename.</value>
        string Filename { get; }

        /// <summary>
        /// Gets the description string of the saved game.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the cover image URL.
        /// This method may either return a valid URL with an http://, https://, or
        /// content://...//photo scheme. The content:// URL is returned in the
        /// case that the image has been cached locally on the device.
        /// </summary>
        /// <value>The cover image URL.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total time the game has been played according to the
        /// timestamp given when this snapshot was committed. Note that this might
        ///  differ from the current time.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the last modified timestamp.
        /// These timestamps are in the device's local timezone if it's available,
        ///  otherwise UTC. Note that this may not have been the time that the
        ///  metadata was last modified by the player on this device, for example
        ///  if the device was offline and then performed a sync after connectivity
        ///  was restored.
        /// </summary>
        /// <value>The last modified timestamp.</value>
        System.DateTime LastModifiedTimestamp { get; }
    }

    /// <summary>
    /// Callback to handle manual conflicts in
    /// <see cref="ISavedGameClient.OpenWithManualConflictResolution"/>.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver,
                                        ISavedGameMetadata original,
                                        byte[] originalData,
                                        ISavedGameMetadata unmerged,
                                        byte[] unmergedData);

    /// <summary>
    /// Status codes to be returned from API calls.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// Success is the only positive value and every error below is negative, so status &gt; 0
        /// or status == Success separates success from all listed failures; for example, a timeout
        /// gives -1, which fails both tests. Callbacks that pair a status with metadata or bytes
        /// should check it before touching their second argument.
        /// </summary>
        Success = 1,
        /// <summary>
        /// Timeout is -1 here but -2 in SelectUIStatus, where -1 means InternalError. The two enums
        /// share member names but not numbers, so convert between them by name or with a switch,
        /// never by casting the integer; casting SelectUIStatus.InternalError (-1) to this type
        /// yields TimeoutError.
        /// </summary>
        TimeoutError = -1,
        /// <summary>
        /// InternalError is -2 here and -1 in SelectUIStatus, the mirror of the timeout mismatch,
        /// so the first two error codes are swapped between the enums.
        /// </summary>
        InternalError = -2,
        /// <summary>
        /// Authentication failure is -3 in both this enum and SelectUIStatus, so for this code an
        /// integer cast between them keeps its meaning.
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// BadInputError is -4 in both enums as well; with -3, it is the only code whose number
        /// agrees, so any shared mapping must still treat -1 and -2 per enum.
        /// </summary>
        BadInputError = -4
    }

    /// <summary>
    /// Status codes to be returned from the saved game select UI.
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary> A game file was successfully selected. </summary>
        SavedGameSelected = 1,
        /// <summary> The user closed the select UI without selecting a file. </summary>
        UserClosedUI = 2,
        /// <summary>
        /// Errors here start at -1, while both non-error outcomes are positive, so status &gt; 0
        /// holds both when a file was picked and when the user simply closed the UI. Test for
        /// SavedGameSelected explicitly before using the metadata argument, and treat UserClosedUI
        /// as a cancel rather than an error.
        /// </summary>
        InternalError = -1,
        /// <summary>
        /// Timeout is -2 in this enum; see the swapped -1 and -2 in SavedGameRequestStatus.
        /// </summary>
        TimeoutError = -2,
        /// <summary>
        /// This has the same number (-3) as the authentication error in SavedGameRequestStatus.
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// This has the same number (-4) as BadInputError in SavedGameRequestStatus; the list ends
        /// here, so any other negative value is unnamed.
        /// </summary>
        BadInputError = -4
    }

    /// <summary>
    /// Strategies for dealing with conflicting data when resolving conflicts
    /// with <see cref="ISavedGameClient.OpenWithAutomaticConflictResolution"/>.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary> Use the save data with the longest play time. </summary>
        UseLongestPlaytime = 0,
        /// <summary> Use the original version of the file, discarding other changes. </summary>
        UseOriginal = 1,
        /// <summary> Use the unmerged version fo the file, discarding other changes. </summary>
        UseUnmerged = 2,
        /// <summary> Manually resolve the conflict using a callback. </summary>
        UseManual = 3,
        /// <summary> Use the last known good save, discarding local changes. </summary>
        UseLastKnownGood = 4,
        /// <summary> Use the most recently saved version of the data. </summary>
        UseMostRecentlySaved = 5
    }

    /// <summary>
    /// Client interface for saved games. Allows a client to create and manage
    /// cloud saved games. Note that the game file data are confidential and
    /// not visible to other players (this is different from Android's Snaphots
    /// API which only provides limited sharing).
    /// </summary>
    public interface ISavedGameClient
    {
        /// <summary>
        /// Opens a saved game with the given filename, creating it if needed.
        /// </summary>
        /// <param name="filename">The game file's file name.</param>
        ///  <param name="source">Where to read the file from (cache or network).</param>
        ///  <param name="resolutionStrategy">How to resolve conflicts.</param>
        ///  <param name="callback">
        ///     A callback that handles the save game result. The error code will
        ///     be # SUCCESS on success, or some other status code on error. The
        ///    save game instance will be returned on success, and
        ///    <c>null</c> on failure.
        /// </param>
        void OpenWithAutomaticConflictResolution(string filename,
                                                DataSource source,
                                                ConflictResolutionStrategy resolutionStrategy, 
                                                Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Opens a saved game with the given filename, creating it if needed.
        /// </summary>
        /// <param name="filename">The game file's file name.</param>
        /// <param name="source">Where to read the file from (cache or network).</param>
        /// <param name="prefetchDataOnConflict">
        ///     Whether to fetch the save data when a conflict occurs. If
        ///     <c>false</c>, the conflict resolver will pass <c>null</c>
        ///     in the <see cref="ConflictCallback"/>>. This should be set
        ///     to <c>true</c> for compatiblity with Native GPG.
        /// </param>
        /// <param name="conflictCallback">
        ///     A callback used to resolve conflicts. Must not be <code>null</code>.
        /// </param>
        /// <param name="completedCallback">
        ///     A callback that handles the save game result. The error code will
        ///     be # SUCCESS on success, or some other status code on error. The
        ///     save game instance will be returned on success, and
        ///     <c>null</c> on failure.
        /// </param>
        void OpenWithManualConflictResolution(string filename,
                                            DataSource source,
                                            bool prefetchDataOnConflict,
                                            ConflictCallback conflictCallback,
                                            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);


        /// <summary>
        /// Reads the binary data from the given game file.
        /// </summary>
        /// <param name="metadata">
        /// The metadata associated with a valid saved game object.
        /// </param>
        /// <param name="completedCallback">
        /// A callback that is called when the data is retrieved. If the operation
        /// is not successful, the status code will be non-zero and the data
        /// may be <c>null</c>. If it is successful, the data will not be
        /// null.
        /// </param>
        void ReadBinaryData(ISavedGameMetadata metadata,
                            Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// Shows the select saved game UI. This method will show a built-in user
        /// interface controlled by Google Play games to allow the user to select
        /// a specific game file. The game file may be deleted or created based
        /// on the value of the parameters to this method.
        /// </summary>
        /// <param name="uiTitle">The title of the window.</param>
        /// <param name="maxDisplayedSavedGames">The maximum displayed saved games.</param>
        /// <param name="showCreateSaveUI">If set to <c>true</c> show create new saved game option.</param>
        /// <param name="showDeleteSaveUI">If set to <c>true</c> show delete saved game option.</param>
        void ShowSelectSavedGameUI(string uiTitle,
                                uint maxDisplayedSavedGames,
                                bool showCreateSaveUI,
                                bool showDeleteSaveUI,
                                Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Commits an update to the metadata and binary data of a game file. Any fields
        /// that are null in <paramref name="updateForMetadata"/> will remain untouched.
        /// </summary>
        /// <param name="metadata">The metadata associated with a valid saved game object.</param>
        /// <param name="updatedBinaryData">Data to replace the game file with, or null.</param>
        /// <param name="updateForMetadata">Metadata containing fields to update, or null.</param>
        /// <param name="callback">Called when the operation is completed.</param>
        void CommitUpdate(ISavedGameMetadata metadata, 
                        SavedGameMetadataUpdate updateForMetadata,
                        byte[] updatedBinaryData,
                        Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Fetches all of the player's saved games.
        /// </summary>
        /// <param name="source">Whether to fetch from the cache or from the network.</param>
        /// <param name="callback">Called when the saved games are retrieved.</param>
        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        /// <summary>
        ///     Deletes the given saved game.
        /// </summary>
        /// <param name="metadata">Metadata.</param>
        void Delete(ISavedGameMetadata metadata);
    }

    
    /// <summary>
    /// Interface for an object to handle conflicts.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        ///  Options for a conflict resolution handler. The choice of
        ///  which to use depends on the game and game state.
        /// </summary>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);

        /// <summary>
        ///  Resolves the conflict by creating or modifying a snapshot. This
        ///  method will commit the metadata update and the updated data to a
        ///  snapshot and resolve the conflict with it.
        ///  </summary>
        void ResolveConflict (ISavedGameMetadata chosenMetadata, SavedGameMetadataUpdate metadataUpdate, byte[] updatedData);
    }

}
