#if ENABLE_LOG
    #define ENABLE_LOG_SAVEGAMECLOUD
#endif

#if UNITY_ANDROID && ENABLE_GPGS_NEW
using System;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SaveGameCloud : Singleton<SaveGameCloud>
{
    private const string SAVE_GAME_FILE_NAME = "savegame.dat";

    private byte[] saveGameData;

    [HideInInspector]
    public bool saveGameIsAvailable = false;

    private const string CLOUD_ERROR_FORMAT = "Unable to save/load game to GooglePlayGames: {0}";

    private static void OnSavedGameOpenedForWriting(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("Saved at " + DateTime.Now)
                .WithUpdatedPlayedTime(SaveGame.GetTimePlayed()).Build();

            byte[] data = SaveGame.PrepareEncryptedData();

            ((ISavedGameClient)PlayGamesPlatform.Instance.SavedGame).CommitUpdate(meta, updatedMetadata, data, OnSavedGameWritten);

            SaveGameData loadedData = Singleton<SaveGame>.Instance.GetSaveGameData(System.Convert.ToBase64String(data));
            Singleton<SaveGameCloud>.Instance.saveGameData = data;
            Singleton<SaveGameCloud>.Instance.saveGameIsAvailable = (loadedData.dictionary.ContainsKey("authToken") && !string.IsNullOrEmpty((string)loadedData.dictionary["authToken"]));
        }
        else
        {
            ErrorSavingGameToCloud(status);
        }
    }

    private static void OnSavedGameOpenedForReading(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ((ISavedGameClient)PlayGamesPlatform.Instance.SavedGame).ReadBinaryData(meta, OnSavedGameDataRead);
        }
        else
        {
            ErrorLoadingGameFromCloud(status);
        }
    }

    private static void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Singleton<SettingsPanel>.Instance.OnSaveSucces();
        }
        else
        {
            ErrorSavingGameToCloud(status);
        }
    }

    private static void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success && data.Length != 0)
        {
            SaveGameData loadedData = Singleton<SaveGame>.Instance.GetSaveGameData(System.Convert.ToBase64String(data));
            Singleton<SaveGameCloud>.Instance.saveGameData = data;
            Singleton<SaveGameCloud>.Instance.saveGameIsAvailable = (loadedData.dictionary.ContainsKey("authToken") && !string.IsNullOrEmpty((string)loadedData.dictionary["authToken"]));

            if (SceneManager.GetActiveScene().name == "Register")
            {
                Singleton<LoginManager>.Instance.ShowLoadingFromCloudPanel();
            }
        }
        else
        {
            ErrorLoadingGameFromCloud(status);
        }
    }

    private static void PrepareCloudOperation(UnityAction action)
    {
        if (!Social.localUser.authenticated)
        {
            Debug.LogWarning(string.Format(CLOUD_ERROR_FORMAT, "not authenticated"));
            return;
        }

        InternetConnectionChecker.CheckConnection(delegate (bool connected)
        {
            if (connected)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogWarning(string.Format(CLOUD_ERROR_FORMAT, e));
                }
            }
            else
            {
                Debug.LogWarning(string.Format(CLOUD_ERROR_FORMAT, "no connection to the Internet"));
            }
        });
    }

    public void OnSignIn()
    {
        PrepareCloudOperation(LoadingProcess);
    }

    public static void Save()
    {
        PrepareCloudOperation(SavingProcess);
    }

    private static void LoadingProcess()
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(SAVE_GAME_FILE_NAME, DataSource.ReadNetworkOnly,
            ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedForReading);
    }

    private static void SavingProcess()
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(SAVE_GAME_FILE_NAME, DataSource.ReadNetworkOnly,
            ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedForWriting);
    }

    private static void SaveData(string key, string value, SaveGameData data)
    {
        if (!string.IsNullOrEmpty(value))
        {
            if (!data.dictionary.ContainsKey(key))
            {
                data.dictionary.Add(key, value);
            }
            else
            {
                data.dictionary[key] = value;
            }
        }
    }

    #region Some encapsulation
    private static void ErrorLoadingGameFromCloud(SavedGameRequestStatus status)
    {
        Debug.LogWarning("Error loading game from GooglePlayGames cloud. Status: " + status);
        Singleton<SettingsPanel>.Instance.OnLoadError();
    }

    private static void ErrorSavingGameToCloud(SavedGameRequestStatus status)
    {
        Singleton<SettingsPanel>.Instance.OnSaveError();
    }
    #endregion

    public void Load()
    {
        string company = Singleton<Player>.Instance.company;
        string leaveCompany = SaveGame.GetString("leaveCompany");
        string takingOverCompany = SaveGame.GetString("takingOverCompany");
        string detectionOfCheating = SaveGame.GetString("detectionOfCheating");
        string settings = SaveGame.GetString("settings");
        SaveGameData cloudData = Singleton<SaveGame>.Instance.GetSaveGameData(System.Convert.ToBase64String(saveGameData));

        if (!(string.IsNullOrEmpty(company) && cloudData.dictionary.ContainsKey("company") && !string.IsNullOrEmpty((string)cloudData.dictionary["company"])))
        {
            SaveData("company", company, cloudData);
            SaveData("leaveCompany", leaveCompany, cloudData);
            SaveData("takingOverCompany", takingOverCompany, cloudData);
        }

        SaveData("detectionOfCheating", detectionOfCheating, cloudData);
        SaveData("settings", settings, cloudData);

        saveGameData = SaveGame.PrepareEncryptedData(cloudData);
        Singleton<SaveGame>.Instance.LoadSaveGameFromCloud(saveGameData);

        Destroy(Singleton<SaveGame>.Instance.gameObject);

        SceneManager.LoadScene("Game");


        Singleton<Player>.Instance.Load();
        StartCoroutine(Singleton<Player>.Instance.TryToLoadCompanyNameFromServer());

    }
}
#endif
