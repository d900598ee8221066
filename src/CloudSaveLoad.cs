/*
 * Saves the local save file to Google Play Games saved games and loads a cloud save back into the
 * game's data, reporting each outcome through the save and load events. Saving runs SaveToCloud,
 * then SaveGameCallback, which commits the local file's bytes with new metadata, then
 * SavedGameWritten. Loading runs LoadFromCloud, either directly or from the selection UI, then
 * LoadGameCallback, SavedGameLoaded and ProcessCloudData. Both chains are asynchronous callbacks
 * from the Play Games client and rely on it being the active social platform. The sibling
 * MenuManager supplies the played time and receives the loaded data.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;

public class CloudSaveLoad : MonoBehaviour
{
    private string saveFilePath;
	public event Action saveSuccessful;
	public event Action saveFail;
	public event Action loadSuccessful;
	public event Action loadFail;
	private MenuManager menuManager;
	
	void Awake()
	{
		menuManager = GetComponent<MenuManager>();
	}
	
	void Start()
	{
		// This is the local save that ToBytes uploads; the path is only set once Start has run.
		saveFilePath = Application.persistentDataPath + "/gameSave.dat";
	}


    public void ShowSelectUI()
    {
		print("ShowSelectUI opened");
        // The picker shows up to five saves, with creating and deleting turned off; a selected
        // save is then loaded by its filename.
        uint maxNumToDisplay = 5;
        bool allowCreateNew = false;
        bool allowDelete = false;

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ShowSelectSavedGameUI("Select saved game", maxNumToDisplay, allowCreateNew, allowDelete, OnSavedGameSelected);
    }

    public void OnSavedGameSelected (SelectUIStatus status, ISavedGameMetadata game) 
	{
      if (status == SelectUIStatus.SavedGameSelected){
        // handle selected game save        
        LoadFromCloud(game.Filename);
		print("saved game ui opened");
      } else {
        // handle error
		print("saved game ui open failure");
      }
    }
	
	
	public void SaveToCloud(string SaveName)
	{
		// Without an authenticated user nothing is opened and saveFail fires at once. Conflicts
		// between cloud copies are resolved by keeping the copy with the longest played time.
		if (Social.Active.localUser.authenticated) 
		{
			print("trying to save data...");

			Debug.Log("Saving progress to the cloud... filename: " + SaveName);
			((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(SaveName,
				DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SaveGameCallback);
		}
		else
		{
			saveFail();
			print("Could not save: Not authenticated!");
		}
	}
	void SaveGameCallback(SavedGameRequestStatus status, ISavedGameMetadata game)
	{

  		if (status == SavedGameRequestStatus.Success) 
		{
    		// handle reading or writing of saved game.
			byte[] bytesToSave = ToBytes();

			// The description is set to the save's filename. The played time is the game's
			// totalDaysPlayed converted as a count of seconds, so that value is what
			// longest-playtime conflict resolution compares.
			SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
			builder.mNewDescription = game.Filename;
			TimeSpan span = GetTimeSpanFromSeconds(menuManager.gameAndCharacterData.totalDaysPlayed);
			builder.mNewPlayedTime = span;
			SavedGameMetadataUpdate updatedMetadata = builder.Build();

			((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, bytesToSave, SavedGameWritten);

  		} 
		else 
		{
			saveFail();
    		// handle error
			Debug.LogWarning("Error saving game: " + status);
  		}
	}

	void SavedGameWritten (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		// saveSuccessful fires only for the save named GameSave; a successful write under any
		// other name raises no event.
		if (status == SavedGameRequestStatus.Success)
		{
			print("Game " + game.Description + " written");
			if (game.Filename == "GameSave")
			{
				saveSuccessful();
			}
		}
		else 
		{
			saveFail();
			print("Error saving game: " + status);
		}
	}
	byte[] ToBytes()
    {
		//read data from file
        return File.ReadAllBytes(saveFilePath);
    }
	/// <summary>
	/// Reads from the network only, skipping any cached copy, then continues in LoadGameCallback.
	/// </summary>
	public void LoadFromCloud(string fileName)
	{
		Debug.Log("Loading progress from the cloud... filename: " + fileName);
		((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(fileName, DataSource.ReadNetworkOnly, 
		ConflictResolutionStrategy.UseLongestPlaytime, LoadGameCallback);
	}


	void LoadGameCallback(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		print("Load game callback started");
		if (status == SavedGameRequestStatus.Success) 
		{
			((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
		}
		else
		{
			Debug.LogWarning("Error opening game: " + status);
			loadFail();
		}
	}

	void SavedGameLoaded (SavedGameRequestStatus status, byte[] data) 
	{
		if (status == SavedGameRequestStatus.Success) 
		{
			Debug.Log("SaveGameLoaded, success=" + status);
			ProcessCloudData(data);
		} 
		else 
		{
			Debug.LogWarning("Error reading game: " + status);
			loadFail();
		}
	}

	/// <summary>
	/// The cloud bytes are first written to gameSaveNEW.dat beside the local save, then
	/// deserialized from that file into SerializedData and copied into the live game data. Null
	/// data, or any exception while opening, deserializing or copying, raises loadFail. The local
	/// gameSave.dat is not touched here.
	/// </summary>
	void ProcessCloudData(byte[] cloudData) {

		print("processing loaded data");
		if (cloudData == null) {
			Debug.Log("loaded data is null");
			loadFail();
        	return;
		}

		string newSaveFileName = Application.persistentDataPath + "/gameSaveNEW.dat";
		File.WriteAllBytes(newSaveFileName, cloudData);

		FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/gameSaveNEW.dat");
		print("file size = " + fileInfo.Length);

		
		SerializedData data = new SerializedData();

		BinaryFormatter formatter = new BinaryFormatter();
		// The cloud bytes come from outside, so they go through the local save's type binder too.
		formatter.Binder = new GameAndCharacterData.SaveDataBinder();
		try {
			

			using FileStream file = File.Open(Application.persistentDataPath + "/gameSaveNEW.dat", FileMode.Open);

			data = (SerializedData)formatter.Deserialize(file);
			
			file.Close();
			
			menuManager.gameAndCharacterData.CopyDataFromSerializedData(data);
			print("copy success!!!");
			loadSuccessful();

		} catch {
			print("Error parsing newly saved file");
			loadFail();
		}
		
		}

		/// <summary>
		/// Splits a count of seconds into days, hours, minutes and seconds by repeated division.
		/// For example, 90061 gives 1 second, then 1501.02 minutes giving 1 minute, then 25.02
		/// hours giving 1 hour, then 1 day, so the result is 1 day 01:01:01.
		/// </summary>
		TimeSpan GetTimeSpanFromSeconds(long totalSeconds)
	{
		float timeInSeconds = totalSeconds;

		int seconds = (int)timeInSeconds % 60;

		timeInSeconds = timeInSeconds/60f;

		int minutes = (int)timeInSeconds % 60;

		timeInSeconds = timeInSeconds/60f;

		int hours = (int)timeInSeconds % 24;
		
		timeInSeconds = timeInSeconds/24f;
		
		int days = (int)timeInSeconds;
		print("time converted from seconds to TimeSpan format");
		return new TimeSpan(days, hours, minutes, seconds);
	}
}
