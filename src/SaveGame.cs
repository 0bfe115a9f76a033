/*
 * Keeps a game's save values in an in-memory key/value dictionary and mirrors each one into
 * PlayerPrefs under its own "savegame <key>" entry as encrypted JSON text. Every Save call updates
 * both stores right away, then either flushes PlayerPrefs at once or schedules a delayed commit
 * that also stamps timePlayed and, when allowed, savedAt. On Start, LoadGame first splits a single
 * combined "savegame" blob into per-key entries if only the blob exists, then rebuilds typed
 * values key by key. The whole dictionary can also be exported as a base64, encrypted binary blob
 * and imported back for cloud saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Firebase.Crashlytics;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vector3 = UnityEngine.Vector3;

public class SaveGame : Singleton<SaveGame>
{
    /// <summary>
    /// Gates whether Commit refreshes savedAt; while false, savedAt keeps its earlier value, which
    /// GetOfflineTime and GetBonusToEarningsTime measure from.
    /// </summary>
    public static bool canSaveSavedAt;

    /// <summary>
    /// PlayerPrefs key checked by LoadGame; if it exists when no per-key save is found, the
    /// mismatch is logged to Crashlytics.
    /// </summary>
    public const string ON_NICK_WAS_SAVED = "Nick was saved";
    /// <summary>
    /// Live store read by every Get; ClearSavedGame and LoadGame replace it as a whole.
    /// </summary>
    private SaveGameData saveGameData = new SaveGameData();

    /// <summary>
    /// Shared by export (PrepareEncryptedData) and import (GetSaveGameData), so both use the same
    /// surrogates for Vector3 and Vector2 values held in the dictionary.
    /// </summary>
    private readonly BinaryFormatter binaryFormatter = new BinaryFormatter
    {
        SurrogateSelector = GetSurrogateSelector()
    };

    private const string EXCEPTION_MESSAGE_1 = "Trying to access save game value before save game is loaded.";
    const string EXCEPTION_MESSAGE_2 = "Error deserializing saved game.";


    private const string VALUE_TYPE_EXCEPTION_FORMAT =
        "The value type you're trying to get ({0}) differs from the one stored in the SaveGame ({1}).";

    /// <summary>
    /// Per-key entries are stored as "savegame &lt;key&gt;", while the bare name holds the combined
    /// blob used by cloud import.
    /// </summary>
    private const string PLAY_PREFS_KEY_NAME = "savegame";
    /// <summary>
    /// A delayed commit runs roughly COMMIT_TIME seconds after the previous commit, but never
    /// sooner than this many seconds after being scheduled.
    /// </summary>
    private const float INITIAL_COMMIT_WAIT_TIME = .5f;
    private const int COMMIT_TIME = 5;
    /// <summary>
    /// Set only when LoadGame found an existing save; IsGameLoaded returns it.
    /// </summary>
    private bool hasStartedAfterThisStateChanged;
    /// <summary>
    /// True while a delayed commit is pending, so further saves in that window don't start another
    /// coroutine.
    /// </summary>
    private bool isInTransitionToNextState;
    /// <summary>
    /// Together with scriptStartDateTime gives total play time as initialTimePlayed plus time since
    /// load.
    /// </summary>
    private TimeSpan initialTimePlayed;
    private DateTime scriptStartDateTime;
    private DateTime lastDateTimeStateChanged;
    private IEnumerator executePostponedCommitCoroutine;

    protected SaveGame()
    {
    }

    private static SurrogateSelector GetSurrogateSelector()
    {
        var selector = new SurrogateSelector();
        var vector3Surrogate = new Vector3SerializationSurrogate();
        var vector2Surrogate = new Vector2SerializationSurrogate();
        selector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), vector3Surrogate);
        selector.AddSurrogate(typeof(Vector2), new StreamingContext(StreamingContextStates.All), vector2Surrogate);
        return selector;
    }

    /// <summary>
    /// Values are already in PlayerPrefs at this point; only the flush is postponed. Example: last
    /// commit 2 s ago gives a 3 s wait, 10 s ago gives 5 − 10 = −5, raised to 0.5 s.
    /// </summary>
    private void PrepareCommit()
    {
        // A pending commit will flush this change too, so nothing more is scheduled.
        if (isInTransitionToNextState) return;

        var now = Player.DateTimeUtcNow();
        // Duration() keeps the gap positive if the clock moved backwards since the last commit.
        var diff = (now - lastDateTimeStateChanged).Duration().TotalSeconds;
        var waitTime = COMMIT_TIME - (float) diff;
        waitTime = Math.Max(waitTime, INITIAL_COMMIT_WAIT_TIME);

        executePostponedCommitCoroutine = WaitingToCommitCoroutine(waitTime);
        StartCoroutine(executePostponedCommitCoroutine);
    }

    private void Commit()
    {
        var now = Player.DateTimeUtcNow();
        // Resets the reference point PrepareCommit measures its wait from.
        lastDateTimeStateChanged = now;

        UpdateKey("timePlayed", GetTimePlayed(now));
        if (canSaveSavedAt) UpdateKey("savedAt", now);
        // Flushes every PlayerPrefs write made since the last flush, including all Save calls in
        // between.
        PlayerPrefs.Save();
    }

    public static float GetFloat(string key, float defaultValue = default)
    {
        return Get(key, defaultValue);
    }

    /// <summary>
    /// Stopping the coroutine skips its own flag reset, so the flag is cleared here or later saves
    /// would never schedule a commit again.
    /// </summary>
    public void ForceInstantCommit()
    {
        if (isInTransitionToNextState)
        {
            StopCoroutine(executePostponedCommitCoroutine);
            isInTransitionToNextState = false;
        }

        Commit();
    }

    public static long GetLong(string key, long defaultValue = default)
    {
        return Get(key, defaultValue);
    }

    public static int GetInt(string key, int defaultValue = default)
    {
        return Get(key, defaultValue);
    }

    public static string GetString(string key, string defaultValue = null)
    {
        return Get(key, defaultValue);
    }

    private void OnApplicationQuit()
    {
        OnPauseOrQuit();
    }

    /// <summary>
    /// Base64 of the encrypted binary form of the live dictionary; the instance overload
    /// GetSaveGameData(string) reverses it.
    /// </summary>
    public static string GetSaveGameData()
    {
        return Convert.ToBase64String(PrepareEncryptedData());
    }

    public static TimeSpan GetTimeSpan(string key, TimeSpan defaultValue = default)
    {
        return Get(key, defaultValue);
    }

    /// <summary>
    /// Pausing saves like quitting; resuming only cancels scheduled notifications.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            OnPauseOrQuit();
            return;
        }

        NotificationManager.CancelAll();
    }

    public static void ClearSavedGame()
    {
        // Deletes every PlayerPrefs key, not only save entries, before reloading the Game scene.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Instance.saveGameData = new SaveGameData();

        SceneManager.LoadScene("Game");
        Player.Instance.Load();
    }

    public static void SaveFloat(string key, float value, bool force = false)
    {
        Save(key, value, force);
    }

    public static Big_Integer GetBig_Integer(string key, Big_Integer defaultValue)
    {
        return Get(key, defaultValue);
    }

    /// <summary>
    /// The value travels as base64 text; UpdateKey turns it back into a Big_Integer in the
    /// dictionary for the three big-integer keys, while PlayerPrefs keeps the text.
    /// </summary>
    public static void SaveBig_Integer(string key, Big_Integer value, bool force = false)
    {
        Save(key, Convert.ToBase64String(value.getBytes()), force);
    }

    /// <summary>
    /// force true flushes at once; otherwise the flush is batched through PrepareCommit.
    /// </summary>
    public static void Save<T>(string key, T value, bool force = false)
    {
        UpdateKey(key, value);
        if (force)
        {
            Instance.ForceInstantCommit();
            return;
        }

        Instance.PrepareCommit();
    }

    private static void UpdateKey<T>(string key, T value)
    {
        // For big-integer keys the value must be a base64 string; a non-string makes the cast
        // yield null and FromBase64String throws.
        if (Instance.IsBig_IntegerType(key))
            Instance.saveGameData.dictionary[key] = new Big_Integer(Convert.FromBase64String(value as string));
        else
            Instance.saveGameData.dictionary[key] = value;

        // The value becomes invariant-culture text, then a quoted JSON string, then is encrypted;
        // e.g. int 42 is stored as the encryption of "\"42\"".
        PlayerPrefs.SetString(PLAY_PREFS_KEY_NAME + " " + key,
            XORCipher.Encrypt(JsonConvert.SerializeObject(Convert.ToString(value, CultureInfo.InvariantCulture))));
    }

    public static byte[] PrepareEncryptedData(SaveGameData data = null)
    {
        // Without an argument the live in-memory data is exported.
        if (data == null) data = Instance.saveGameData;

        var memoryStream = new MemoryStream();
        Instance.binaryFormatter.Serialize(memoryStream, data);
        var unencryptedData = memoryStream.ToArray();
        return CryptographyClass.Encrypt(unencryptedData);
    }

    public static void SaveBool(string key, bool value, bool force = false)
    {
        Save(key, value, force);
    }

    public static bool GetBool(string key, bool defaultValue = default)
    {
        return Get(key, defaultValue);
    }

    public static void SaveInt(string key, int value, bool force = false)
    {
        Save(key, value, force);
    }

    public static void SaveLong(string key, long value, bool force = false)
    {
        Save(key, value, force);
    }

    public static void SaveString(string key, string value, bool force = false)
    {
        Save(key, value, force);
    }

    private void Start()
    {
        LoadGame();
    }

    public static ulong GetUlong(string key, ulong defaultValue = default)
    {
        return Get(key, defaultValue);
    }

    public static void SaveUlong(string key, ulong value, bool force = false)
    {
        Save(key, value, force);
    }

    public static void SaveTimeSpan(string key, TimeSpan value, bool force = false)
    {
        Save(key, value, force);
    }

    public void Remove(string key)
    {
        // The PlayerPrefs deletion is only flushed by the next commit.
        saveGameData.dictionary.Remove(key);
        PlayerPrefs.DeleteKey(PLAY_PREFS_KEY_NAME + " " + key);
    }

    /// <summary>
    /// Every value was stored as a JSON string of its invariant text, so the key alone decides
    /// which type it is parsed back into; unknown keys stay strings. Missing or empty entries are
    /// skipped, and a key appearing twice in the field list makes Add throw.
    /// </summary>
    private void TryToAddDictionaryItem(SaveGameData data, string key)
    {
        var value = XORCipher.Decrypt(PlayerPrefs.GetString(PLAY_PREFS_KEY_NAME + " " + key));
        if (!string.IsNullOrEmpty(value))
        {
            if (key.Equals("savedAt"))
            {
                data.dictionary.Add(key, JsonConvert.DeserializeObject<DateTime>(value));
            }
            else if (key.Equals("timePlayed"))
            {
                data.dictionary.Add(key, JsonConvert.DeserializeObject<TimeSpan>(value));
            }
            else if (IsBig_IntegerType(key))
            {
                // Big-integer entries come either as plain digits or as base64 bytes. Example:
                // "\"123\"" strips to "123", all digits, and parses as ulong 123; digits beyond
                // ulong range fall into the catch and load as 0.
                var num = value.Replace("\"", string.Empty);
                if (num.All(char.IsDigit))
                    try
                    {
                        data.dictionary.Add(key,
                            new Big_Integer(JsonConvert.DeserializeObject<ulong>(value.Replace("\"", string.Empty))));
                    }
                    catch
                    {
                        data.dictionary.Add(key, new Big_Integer(0L));
                    }
                else
                    data.dictionary.Add(key,
                        new Big_Integer(Convert.FromBase64String(JsonConvert.DeserializeObject<string>(value))));
            }
            else if (key.Equals("crystals") || key.Equals("fans"))
            {
                data.dictionary.Add(key, JsonConvert.DeserializeObject<long>(value));
            }
            else if (key.Equals("prestige"))
            {
                data.dictionary.Add(key, JsonConvert.DeserializeObject<int>(value));
            }
            else if (key.Equals("percentOfIncreasePriceOfCars")
                     || key.Equals("kiteBonusTimeLeft")
                     || key.Equals("roeBonusTimeLeft"))
            {
                data.dictionary.Add(key, JsonConvert.DeserializeObject<float>(value));
            }
            else if (key.Equals("hasNegativeAmountOfMoney"))
            {
                data.dictionary.Add(key, JsonConvert.DeserializeObject<bool>(value));
            }
            else
            {
                data.dictionary.Add(key, JsonConvert.DeserializeObject<string>(value));
            }
        }
    }

    public int GetBonusToEarningsTime()
    {
        // Seconds from savedAt to the end of the earnings bonus, negative if the bonus ended
        // before the save; 0 when either time is unset or the seconds overflow an int.
        var date = Get<DateTime>("savedAt", default);
        if (date == default || Bonuses.Instance.timeWhenBonusToEarningsWillFinish == default)
            return 0;

        try
        {
            var finishDiff = Bonuses.Instance.timeWhenBonusToEarningsWillFinish - date;
            return Convert.ToInt32(finishDiff.TotalSeconds);
        }
        catch
        {
            return 0;
        }
    }

    private void OnPauseOrQuit()
    {
        // Saving on pause or quit only happens in the Game scene.
        if (!SceneManager.GetActiveScene().name.Equals("Game"))
            return;
        
        Achievements.Instance.Save();
        Notifications.Instance.Set();
        ForceInstantCommit();
    }

    /// <summary>
    /// Reverses the static export: base64 decode, decrypt, then binary-deserialize.
    /// </summary>
    public SaveGameData GetSaveGameData(string encodedData)
    {
        var encryptedData = Convert.FromBase64String(encodedData);
        var unencryptedData = CryptographyClass.Decrypt(encryptedData);

        var memoryStream = new MemoryStream(unencryptedData);
        return (SaveGameData) binaryFormatter.Deserialize(memoryStream);
    }

    private void DeleteAllKeys()
    {
        // Only keys named by SaveKeyName fields are deleted, so the combined blob survives for
        // ImportDataFromSinglePlayerPrefs.
        var sa = new SaveKeyName();
        var fields = SaveKeyName.GetAllFields();
        foreach (var field in fields)
            PlayerPrefs.DeleteKey(PLAY_PREFS_KEY_NAME + " " + Convert.ToString(field.GetValue(sa)));
        saveGameData.dictionary.Clear();
    }

    /// <summary>
    /// Order matters: store the blob, drop old per-key entries, then rebuild them from the blob.
    /// The in-memory dictionary is left empty, so Get returns defaults until LoadGame runs again.
    /// </summary>
    public void LoadSaveGameFromCloud(byte[] encryptedData)
    {
        SaveEncryptedDataToPlayerPrefs(encryptedData);
        DeleteAllKeys();
        ImportDataFromSinglePlayerPrefs();
    }

    private void ImportDataFromSinglePlayerPrefs()
    {
        var xorCipherSaveData = PlayerPrefs.GetString(PLAY_PREFS_KEY_NAME);
        var fromSinglePlayerPrefs = GetSaveGameData(xorCipherSaveData);

        foreach (var keyValuePair in fromSinglePlayerPrefs.dictionary)
            PlayerPrefs.SetString(PLAY_PREFS_KEY_NAME + " " + keyValuePair.Key,
                XORCipher.Encrypt(JsonConvert.SerializeObject(Convert.ToString(keyValuePair.Value, CultureInfo.InvariantCulture))));

        PlayerPrefs.Save();
    }

    private void SaveEncryptedDataToPlayerPrefs(byte[] encryptedData)
    {
        var xorCipherSaveData = Convert.ToBase64String(encryptedData);
        PlayerPrefs.SetString(PLAY_PREFS_KEY_NAME, xorCipherSaveData);
        PlayerPrefs.Save();
    }

    private static bool SaveGameExists()
    {
        // The per-key nick entry is what marks a save as present.
        return PlayerPrefs.HasKey("savegame nick");
    }

    public int GetOfflineTime()
    {
        var savedAt = Get<DateTime>("savedAt", default);
        if (savedAt == default) return 0;

        try
        {
            // Server time is preferred over the device clock. Example: savedAt 10:00:00 and now
            // 10:05:00 give 300; negative gaps and int overflow both give 0.
            var currentTime = ApiManager.Instance.serverDateTime.HasValue
                ? ApiManager.Instance.serverDateTime.Value
                : DateTime.UtcNow;
            var offlineTime = Convert.ToInt32((currentTime - savedAt).TotalSeconds);
            if (offlineTime < 0) return 0;

            return offlineTime;
        }
        catch
        {
            return 0;
        }
    }

    private System.Collections.IEnumerator WaitingToCommitCoroutine(float waitTime)
    {
        // Set before yielding so saves during the wait see a pending commit.
        isInTransitionToNextState = true;
        yield return new WaitForSeconds(waitTime);
        Commit();
        isInTransitionToNextState = false;
    }

    public SaveGameData GetSaveGameDataFromPlayerPrefs()
    {
        // Only keys listed as SaveKeyName field values are read, each through
        // TryToAddDictionaryItem.
        var data = new SaveGameData {dictionary = new Dictionary<string, object>()};
        var sa = new SaveKeyName();
        var fields = SaveKeyName.GetAllFields();
        foreach (var field in fields)
        {
            TryToAddDictionaryItem(data, Convert.ToString(field.GetValue(sa)));
        }

        return data;
    }

    private void LoadGame()
    {
        // Migration runs first so the nick check below can see per-key entries created from the
        // blob.
        if (ShouldImportDataFromSinglePlayerPrefs()) ImportDataFromSinglePlayerPrefs();

        if (SaveGameExists())
        {
            saveGameData = GetSaveGameDataFromPlayerPrefs();
            if (saveGameData.dictionary == null)
            {
                saveGameData.dictionary = new Dictionary<string, object>();
                throw new Exception(EXCEPTION_MESSAGE_2);
            }

            hasStartedAfterThisStateChanged = true;
            // Play time carries over from the save; a new game starts from zero.
            initialTimePlayed = Get<TimeSpan>("timePlayed", default);
        }
        else
        {
            hasStartedAfterThisStateChanged = false;
            if (PlayerPrefs.HasKey(ON_NICK_WAS_SAVED))
                Crashlytics.LogException(new Exception("Nick was not read from memory." +
                                                        PlayerPrefs.GetString(ON_NICK_WAS_SAVED, string.Empty)));
        }

        // GetTimePlayed counts elapsed time from this moment, so it is set only after loading.
        scriptStartDateTime = Player.DateTimeUtcNow();
        // Raised after both the loaded and the new-game paths.
        EventManager.TriggerEvent("saveGameLoadingCompleted");
    }

    private bool ShouldImportDataFromSinglePlayerPrefs()
    {
        return PlayerPrefs.HasKey(PLAY_PREFS_KEY_NAME) && !PlayerPrefs.HasKey("savegame nick");
    }

    private bool IsBig_IntegerType(string key)
    {
        return key.Equals("money") || key.Equals("earnedMoney")
                                   || key.Equals("earnedMoneyCurrentPrestige");
    }

    public static bool IsGameLoaded()
    {
        return Instance.hasStartedAfterThisStateChanged;
    }

    public static TimeSpan GetTimePlayed(DateTime now = default)
    {
        // A default argument means the current time.
        if (now == default) now = Player.DateTimeUtcNow();

        var sinceStart = now - Instance.scriptStartDateTime;
        return Instance.initialTimePlayed + sinceStart;
    }

    public static T Get<T>(string key, T defaultValue = default)
    {
        try
        {
            // The unboxing cast needs the exact stored type: a long stored under a key and read
            // with GetInt throws InvalidCastException, reported below with both type names.
            return (T) Instance.saveGameData.dictionary[key];
        }
        catch (KeyNotFoundException)
        {
        }
        catch (InvalidCastException)
        {
            Type type1 = defaultValue.GetType();
            Type type2 = Instance.saveGameData.dictionary[key].GetType();
            throw new Exception(string.Format(VALUE_TYPE_EXCEPTION_FORMAT, type1, type2));
        }

        // A missing key returns the caller's default.
        return defaultValue;
    }
}
