// Stand-in for Google Play Games' platform and saved games (GooglePlayGames). There is no Play Games service here:
// the local user is signed in, and saved games are kept as files in a local folder, the setting
// SECURITY_SAVED_GAMES_DIR (by default a folder under the user's local application data, or the temp folder).
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

		private readonly ISavedGameClient savedGame = new LocalSavedGameClient(SavedGamesFolder());

		public static PlayGamesPlatform Instance
		{
			get { return instance; }
		}

		public ISavedGameClient SavedGame
		{
			get { return savedGame; }
		}

		private static string SavedGamesFolder()
		{
			string folder = Environment.GetEnvironmentVariable("SECURITY_SAVED_GAMES_DIR");
			if (!string.IsNullOrEmpty(folder))
			{
				return folder;
			}
			string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			return Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "Security", "SavedGames");
		}
	}

	internal class LocalSavedGameClient : ISavedGameClient
	{
		private readonly string folder;

		internal LocalSavedGameClient(string folder)
		{
			this.folder = folder;
		}

		/// <summary>
		/// Play Games opens the game on its service and uses source and resolutionStrategy. Here
		/// both are ignored, nothing touches the disk, and success comes back at once with metadata
		/// holding only the file name.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			callback(SavedGameRequestStatus.Success, new SavedGameMetadata(filename));
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			SavedGameMetadata saved = (SavedGameMetadata)metadata;
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(Path.Combine(folder, saved.Filename), updatedBinaryData);
			callback(SavedGameRequestStatus.Success, saved);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			string path = Path.Combine(folder, ((SavedGameMetadata)metadata).Filename);
			completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource
	{
		ReadNetworkOnly
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Play Games also has error statuses, such as timeout and authentication errors. Here only
	/// Success exists, so every saved-game call reports success.
	/// </summary>
	public enum SavedGameRequestStatus
	{
		Success
	}

	public interface ISavedGameMetadata
	{
	}

	internal class SavedGameMetadata : ISavedGameMetadata
	{
		internal readonly string Filename;

		internal SavedGameMetadata(string filename)
		{
			Filename = filename;
		}
	}

	// A saved game here keeps its bytes only: the description and the played time are not kept.
	public struct SavedGameMetadataUpdate
	{
		public struct Builder
		{
			public Builder WithUpdatedDescription(string description)
			{
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate();
			}
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}
}
