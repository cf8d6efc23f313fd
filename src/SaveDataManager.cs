/*
 * Keeps the player's plane, level, coin, settings, analytics and purchase records in memory and
 * stores each one as a separate PlayerPrefs string, keyed by an enum member's name. Saving runs
 * each object through BinaryFormatter, Base64, a stepped XOR with a fixed key and URL escaping,
 * and loading reverses those steps while limiting deserialization to a fixed list of types. Init
 * must run first: it sets Ready, which the save paths check, loads and re-saves the data, and may
 * start a coroutine that fetches stored strings from a server and reloads them. Each write also
 * updates an in-memory map of encrypted strings, and an MD5 token is computed from that map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text;
using System;
using SimpleJSON;

/// <summary>
/// Handles PlayerPrefs saving/loading and XOR encryption.
/// </summary>
public class SaveDataManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static SaveDataManager Instance;

    /// <summary>
    /// This key is for XOR encryption only!
    /// </summary>
    string EncryptionKey = "$k£Y_!8Un#La2T";

    /// <summary>
    /// This should be kept high.
    /// </summary>
    int IterationLimit = 500;

    /// <summary>
    /// Holds the last encrypted string written for each key name. Only SaveEncryptedString fills
    /// it, so it stays empty until something is saved, and GetMD5Token hashes its values.
    /// </summary>
    Dictionary<string, string> EncryptedTokenData = new Dictionary<string, string>();

    /// <summary>
    /// LoadData replaces both lists and resizes them to the plane and level counts that the
    /// managers report, keeping stored entries by index.
    /// </summary>
    public List<PlaneDataStore> PlaneInfo = new List<PlaneDataStore>();
    public List<LevelDataStore> LevelInfo = new List<LevelDataStore>();

    /// <summary>
    /// Note - Personally I prefer not to keep the actual player cash in analytics
    /// </summary>
    public int CoinInfo
    {
        // Stored as a boxed int. LoadData resets it to 0 when no coin value is saved.
        get;
        set;
    }

    public AnalyticsStore PlayerAnalytics = new AnalyticsStore();
    /// <summary>
    /// These are the same defaults LoadData falls back to when no settings string is stored, so
    /// keep the two in step.
    /// </summary>
    public SettingsStore PlayerSettings = new SettingsStore(true, true, true, true, true, true, 1f, 1f, GameManager.QualityLevels.High);
    
    /// <summary>
    /// Would only need to be room for one or two purchases for the purpose of restoring purchases.
    /// </summary>
    public List<CachedIABInventory> IABInventory = new List<CachedIABInventory>();
    public bool ClearSaveData;
    public bool Ready
    {
        // Becomes true only in Init. Until then SaveData, SaveSingle and SaveEncryptedString
        // return without writing.
        get;
        private set;
    }
    
    /// <summary>
    /// Member names double as PlayerPrefs keys through ToString. Renaming a member moves its data
    /// to a new key and leaves the old value unread.
    /// </summary>
    public enum SaveDataTypes
    {
        SavedData_Plane,
        SavedData_Level,
        SavedData_Coins,
        SavedData_Settings,
        SavedData_Analytics,
        SavedData_IABInventory,

        SecurityToken,
        VersionNumber
    }

    void Awake()
    {
        Instance = this;
    }

    //Load save data in the cloud - Will be used in case a player deletes his/her game.
    public IEnumerator LoadCloudData()
    {
        GoogleAnalytics.Instance.LogEvent("Save Transfer", "Data Request", string.Empty);

        // Posts the older game's bundle identifier and an encrypted device field. The JSON reply's
        // response field picks the branch below.
        WWWForm POSTRequest = new WWWForm();
        POSTRequest.AddField("bundleid", "com.i6.AirplanePilotSimulator3D");
        POSTRequest.AddField("deviceuid", EncryptData(string.Empty));

        WWW SendRequest = new WWW("https://data.example/datatransfer.php", POSTRequest);
        // Suspends the coroutine until the request finishes, so the code below runs on a later
        // frame.
        yield return SendRequest;

        JSONNode RequestNode = JSON.Parse(SendRequest.text);

        //No errors on the webserver
        if(string.IsNullOrEmpty(SendRequest.error))
        {
            // Three outcomes: stored strings came back, the server has no stored data for this
            // device, or the reply is unrecognised and is only logged.
            switch((string)RequestNode["response"])
            {
                case "LOAD_SUCCESS":
                    // Each server string is written into PlayerPrefs as-is, already encrypted. A
                    // field that is absent or empty leaves the local value for that key untouched.
                    if(!string.IsNullOrEmpty(RequestNode["planedata"]))
                    {
                        PlayerPrefs.SetString(SaveDataTypes.SavedData_Plane.ToString(), (string)RequestNode["planedata"]);
                    }

                    if(!string.IsNullOrEmpty(RequestNode["leveldata"]))
                    {
                        PlayerPrefs.SetString(SaveDataTypes.SavedData_Level.ToString(), (string)RequestNode["leveldata"]);
                    }

                    if(!string.IsNullOrEmpty(RequestNode["settingsdata"]))
                    {
                        PlayerPrefs.SetString(SaveDataTypes.SavedData_Settings.ToString(), (string)RequestNode["settingsdata"]);
                    }

                    if(!string.IsNullOrEmpty(RequestNode["analyticsdata"]))
                    {
                        PlayerPrefs.SetString(SaveDataTypes.SavedData_Analytics.ToString(), (string)RequestNode["analyticsdata"]);
                    }

                    if(!string.IsNullOrEmpty(RequestNode["iabdata"]))
                    {
                        PlayerPrefs.SetString(SaveDataTypes.SavedData_IABInventory.ToString(), (string)RequestNode["iabdata"]);
                    }

                    if(!string.IsNullOrEmpty(RequestNode["coindata"]))
                    {
                        PlayerPrefs.SetString(SaveDataTypes.SavedData_Coins.ToString(), (string)RequestNode["coindata"]);
                    }

                    //This also becomes the new Device ID - This must be encrypted, or Google will assume the value is a GAID - And then consider it Google Advertising Data and have Google install a dependency package - Annoying and wasteful of data
                    if(!string.IsNullOrEmpty(RequestNode["analyticsdeviceid"]))
                    {
                        // Unlike the save keys, this value is decrypted before it is stored, so
                        // DeviceID holds the plain string form of whatever object it decodes to.
                        PlayerPrefs.SetString("DeviceID", DecryptString((string)RequestNode["analyticsdeviceid"], string.Empty).ToString());
                    }

                    // Cloud data that can't be read waits for the player to clear it, as on startup
                    try
                    {
                        // LoadData rebuilds every in-memory store from the keys just written. A
                        // Base64 or deserialization error thrown by DecryptString surfaces here.
                        LoadData();
                    }
                    catch (Exception)
                    {
                        GameManager.Instance.DisplayInvalidSaveScreen();
                        // Leaves the switch without setting HasTransferredSave or saving, so the
                        // unreadable strings stay in PlayerPrefs.
                        break;
                    }

                    PlayerAnalytics.HasTransferredSave = true;
                    // Persists the transfer flag together with the reloaded and resized data, and
                    // refreshes the token map.
                    SaveData();
                    GoogleAnalytics.Instance.LogEvent("Save Transfer", "Transfer Success", PlayerPrefs.GetString("DeviceID", "Unknown"));

                    MessagePopupHandler.Instance.SetValues("Progress transferred!", "Your progress from\n[c][FF3333]Airplane Pilot Simulator 3D[-][/c]\nhas successfully transferred!", "Tap here to continue!");
                    break;
                // LoadCloudOnFocus picks between two prompt wordings. Both offer to open the older
                // game's store page or to skip the transfer.
                case "LOAD_FAILURE":

                    //If the player reinstalled while the game was opened, but not in foreground, it probably means the player has not yet installed the new version.
                    if(GameManager.Instance.LoadCloudOnFocus)
                    {
                        QuestionPopupManager.Instance.SetValues("Transfer your progress!", "We still can't load your game progress!\n\nMake sure to [c][FF8833]update[-][/c] and [c][FF8833]launch[-][/c]\n[c][FF3333]Airplane Pilot Simulator 3D[-][/c]\n then come back to load your progress!", QuestionPopupManager.QuestionTypes.AskOpenOldGame, "Open the Airplane Pilot Simulator 3D store page", "Skip progress transfer");
                        GoogleAnalytics.Instance.LogEvent("Save Transfer", "Transfer DB Empty (After Minimize)");
                    }
                    else
                    {
                        QuestionPopupManager.Instance.SetValues("Transfer your progress!", "Update and launch\n[c][FF3333]Airplane Pilot Simulator 3D[-][/c]\nthen come back and your progress will be loaded!", QuestionPopupManager.QuestionTypes.AskOpenOldGame, "Open the Airplane Pilot Simulator 3D store page", "Skip progress transfer");
                        GoogleAnalytics.Instance.LogEvent("Save Transfer", "Transfer DB Empty");
                    }

                    break;
                default:
                    GoogleAnalytics.Instance.LogEvent("Save Transfer", "Unknown Response", (string)RequestNode["response"]);
                    break;
            }
        }
        //Error with the server connection
        else
        {
            // HasTransferredSave stays false here, so a later Init, with training still unfinished
            // and the older game installed, tries the request again.
            MessagePopupHandler.Instance.SetValues("Could not connect to cloud!", "Cloud server connection failed!\nCouldn't check your [c][FF3333]Airplane Pilot Simulator 3D[-][/c] progress!\n\n[c][FF8833](Retrieve old data from options to try again!)[-][/c]",
                "Tap here to continue!");
            GoogleAnalytics.Instance.LogEvent("Save Transfer", "Error", SendRequest.error);
        }

        // Reset on every path, including the early break after an unreadable save.
        GameManager.Instance.LoadCloudOnFocus = false;
    }

    public void Init()
    {
        // Ready is raised before LoadData and SaveData so the save guards let this first write
        // through.
        Ready = true;
        LoadData();

        // Writes back any entries LoadData padded and seeds the token map. The check below indexes
        // PlaneInfo[0], which LoadData guarantees to exist only when the plane manager has planes.
        SaveData();

        //If this player has never transferred save data before and has not completed training
        if(!PlayerAnalytics.HasTransferredSave && !PlaneInfo[0].HasCompletedTraining)
        {
            bool HasOldGame = false;
            //Check if the player has the old game installed
            if(IAS_Manager.Instance.InstalledApps.Count > 0)
            {
                // Scans the installed package list for the older game's identifier and stops at
                // the first match.
                foreach(string AppInfo in IAS_Manager.Instance.InstalledApps)
                {
                    if(AppInfo == "com.i6.AirplanePilotSimulator3D")
                    {
                        HasOldGame = true;
                        break;
                    }
                }
            }

            //Player has the old game, try to load the saved data in the cloud
            if(HasOldGame)
            {
                // Runs asynchronously, so Init returns before the reply arrives. When the older
                // game is absent, the flag set below changes only in memory and is persisted at
                // the next save of analytics.
                StartCoroutine(LoadCloudData());
            }
            else
            {
                //Player doesn't have the old game, no need to transfer cloud saves - Stop trying to check for save data for this player
                PlayerAnalytics.HasTransferredSave = true;
            }
        }
    }

    public void DeleteSaveData()
    {
        // Removes every PlayerPrefs key, including DeviceID and the stored version, not only the
        // enum keys. LoadData then finds no values and builds defaults, and SaveData writes those
        // defaults back.
        PlayerPrefs.DeleteAll();
        LoadData();
        SaveData();
    }

    /// <summary>
    /// Saves a string XOR encrypted to the Cache.
    /// </summary>
    /// <param name="KeyName">Key name.</param>
    /// <param name="Data">XOR encrypted string value.</param>
    public void SaveEncryptedString(SaveDataTypes KeyName, string Data)
    {
        if(!Ready)
            return;

        string Key = KeyName.ToString();
        // Writes without PlayerPrefs.Save. SaveData or SaveSingle flushes afterwards.
        PlayerPrefs.SetString(Key, Data);

        // Inserting or overwriting keeps exactly one entry per key name for the token.
        if(!EncryptedTokenData.ContainsKey(Key))
        {
            EncryptedTokenData.Add(Key, Data);
        }
        else
        {
            EncryptedTokenData[Key] = Data;
        }
    }

    void SaveVersionNumber(string EncryptedVersionNumber)
    {
        PlayerPrefs.SetString(SaveDataTypes.VersionNumber.ToString(), EncryptedVersionNumber);
        // Flushes at once, so the new version is stored even if nothing else is saved this
        // session.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Determines whether the player just opened new update.
    /// </summary>
    /// <returns><c>true</c> if is a new update; otherwise, <c>false</c>.</returns>
    bool IsNewAppVersion()
    {
        // Returns false only when the genuine check is unavailable and the application is also
        // reported as not genuine. It logs the claimed and actual package names first.
        if(!Application.genuineCheckAvailable && !Application.genuine)
        {
            GoogleAnalytics.Instance.LogEvent("Genuine check failed", "Assumed Application Bundle ID: " + Application.bundleIdentifier + " - Real Bundle ID: " + JarLoader.GetSelfPackageName());
            return false;
        }

        float CurrentAppVersion;
        // A version string that doesn't parse as a float leaves CurrentAppVersion at 0.
        float.TryParse(Application.version, out CurrentAppVersion);

        float SavedAppVersion;
        string EncryptedVersionNumber = PlayerPrefs.GetString(SaveDataTypes.VersionNumber.ToString(), string.Empty);
        // With no stored version, DecryptString returns the default "0.0", which parses to 0 and
        // so counts as a new version.
        float.TryParse(DecryptString(EncryptedVersionNumber, "0.0").ToString(), out SavedAppVersion);

        string CurrentEncryptVersionNumber = EncryptData(CurrentAppVersion);
        // The current version overwrites the saved one before the result is returned, so a second
        // call in the same session compares equal values. Example: saved 1.2 and current 1.3 gives
        // true, and the next call sees 1.3 against 1.3 and gives false.
        SaveVersionNumber(CurrentEncryptVersionNumber);

        return (SavedAppVersion == 0.0f || SavedAppVersion < CurrentAppVersion);
    }

    /// <summary>
    /// Determines whether this player is new.
    /// </summary>
    /// <returns><c>true</c> if this player is new; otherwise, <c>false</c>.</returns>
    bool IsNewPlay()
    {
        // All three must hold: no recorded launches, zero coins and training unfinished on the
        // first plane. PlaneInfo must not be empty.
        return (PlayerAnalytics.TotalLaunches <= 0 && CoinInfo == 0 && !PlaneInfo[0].HasCompletedTraining);
    }
    
    /// <summary>
    /// Returns MD5 hash from all saved data- used to protect from hacking. (Data must be loaded already, must be run after SaveData()) 
    /// </summary>
    string GetMD5Token()
    {
        // Depends on SaveData, SaveSingle or SaveEncryptedString having run this session, since
        // only writes fill EncryptedTokenData. With nothing written it returns an empty string
        // instead of a hash.
        string ConcatenatedData = string.Empty;
        if(EncryptedTokenData.Count > 0)
        {
            foreach(string EncryptedValue in EncryptedTokenData.Values)
            {
                // Values are joined in the dictionary's enumeration order with no separator, so
                // any change to a saved string changes the token.
                ConcatenatedData += EncryptedValue;
            }
        }
        else
        {
            Debug.Log("EncryptedTokenData is empty!");
            return ConcatenatedData;
        }

        byte[] ToByteData = System.Text.Encoding.ASCII.GetBytes(ConcatenatedData);
        var MD5Crypt = System.Security.Cryptography.MD5.Create();
        byte[] Hashed = MD5Crypt.ComputeHash(ToByteData);

        // BitConverter gives dash-separated upper-case hex pairs. Removing the dashes and lowering
        // the case yields 32 lower-case hex characters for the 16-byte digest.
        string EncryptedToken = System.BitConverter.ToString(Hashed).Replace("-", string.Empty).ToLower();
        return EncryptedToken;
    }

    public void SaveSingle(SaveDataTypes SelectedSave)
    {
        if(!Ready)
            return;

        string Encrypted = string.Empty;
        // SecurityToken and VersionNumber match no case, so Encrypted stays empty and nothing is
        // written, though PlayerPrefs.Save still runs.
        switch(SelectedSave)
        {
            case SaveDataTypes.SavedData_Plane:
                Encrypted = EncryptData(PlaneInfo);
                break;
            case SaveDataTypes.SavedData_Level:
                Encrypted = EncryptData(LevelInfo);
                break;
            case SaveDataTypes.SavedData_Coins:
                
                Encrypted = EncryptData(CoinInfo);
                break;
            case SaveDataTypes.SavedData_Settings:
                Encrypted = EncryptData(PlayerSettings);
                break;
            case SaveDataTypes.SavedData_Analytics:
                Encrypted = EncryptData(PlayerAnalytics);
                break;
            case SaveDataTypes.SavedData_IABInventory:
                Encrypted = EncryptData(IABInventory);
                break;
        }

        // An empty result, from an unmatched type or a failed serialization, leaves the previously
        // stored value and its token entry in place.
        if(!String.IsNullOrEmpty(Encrypted))
        {
            SaveEncryptedString(SelectedSave, Encrypted);
        }

        PlayerPrefs.Save();

    }

    /// <summary>
    /// Saves all data.
    /// </summary>
    public void SaveData()
    {
        if(!Ready)
            return;

        // Writes all six keys in a fixed order and flushes once at the end. A PlayerPrefsException
        // partway through is logged and rethrown, which skips the final Save.
        try
        {
            string Encrypted = EncryptData(PlaneInfo);
            SaveEncryptedString(SaveDataTypes.SavedData_Plane, Encrypted);

            Encrypted = EncryptData(LevelInfo);
            SaveEncryptedString(SaveDataTypes.SavedData_Level, Encrypted);

            Encrypted = EncryptData(CoinInfo);
            SaveEncryptedString(SaveDataTypes.SavedData_Coins, Encrypted);
            
            Encrypted = EncryptData(PlayerSettings);
            SaveEncryptedString(SaveDataTypes.SavedData_Settings, Encrypted);

            Encrypted = EncryptData(PlayerAnalytics);
            SaveEncryptedString(SaveDataTypes.SavedData_Analytics, Encrypted);

            Encrypted = EncryptData(IABInventory);
            SaveEncryptedString(SaveDataTypes.SavedData_IABInventory, Encrypted);
        }
        catch(PlayerPrefsException Err)
        {
            Debug.Log("Failed to save PlayerPrefs! Reason: " + Err.Message);
            throw;
        }

        PlayerPrefs.Save();
    }

    public void LoadData()
    {
        // The old lists are emptied in place before being replaced, so anything still holding the
        // previous list objects sees them empty.
        PlaneInfo.Clear();
        LevelInfo.Clear();
        CoinInfo = 0;

        try
        {
            // Each key decrypts on its own with its own default. A missing key yields that
            // default. A present but unreadable string throws FormatException or
            // SerializationException, which the PlayerPrefsException handler doesn't catch, so it
            // reaches the caller.
            PlaneInfo = (List<PlaneDataStore>)DecryptString(PlayerPrefs.GetString(SaveDataTypes.SavedData_Plane.ToString(), string.Empty), new List<PlaneDataStore>());
            LevelInfo = (List<LevelDataStore>)DecryptString(PlayerPrefs.GetString(SaveDataTypes.SavedData_Level.ToString(), string.Empty), new List<LevelDataStore>());
            PlayerSettings = (SettingsStore)DecryptString(PlayerPrefs.GetString(SaveDataTypes.SavedData_Settings.ToString(), string.Empty), new SettingsStore(true, true, true, true, true, true, 1f, 1f, GameManager.QualityLevels.High));
            PlayerAnalytics = (AnalyticsStore)DecryptString(PlayerPrefs.GetString(SaveDataTypes.SavedData_Analytics.ToString(), string.Empty), new AnalyticsStore());
            IABInventory = (List<CachedIABInventory>)DecryptString(PlayerPrefs.GetString(SaveDataTypes.SavedData_IABInventory.ToString(), string.Empty), new List<CachedIABInventory>());

            // Coins use a null default so that a missing key ends at 0. A stored value is parsed
            // back from its string form.
            object LoadedCoins = DecryptString(PlayerPrefs.GetString(SaveDataTypes.SavedData_Coins.ToString(), string.Empty), null);
            int CoinsLoaded = 0;
            if(LoadedCoins != null)
            {
                int.TryParse(LoadedCoins.ToString(), out CoinsLoaded);
            }
            CoinInfo = CoinsLoaded;
        }
        catch(PlayerPrefsException Err)
        {
            Debug.Log("Failed to load PlayerPrefs! Reason: " + Err.Message);
            throw;
        }

        // When the plane manager has no planes, resizing is skipped with only a log and PlaneInfo
        // stays as decoded.
        if(PlaneManager.Instance.Planes.Count > 0)
        {
            List<PlaneDataStore> NewPlaneData = new List<PlaneDataStore>();
            // Padding example: three stored entries with TotalPlanes of 5 keep entries 0 to 2 and
            // add two PlaneDataStore(false). Six stored entries keep only the first five. A list
            // of matching length is left untouched.
            if(PlaneInfo == null || PlaneInfo.Count != PlaneManager.Instance.TotalPlanes)
            {
                for(int i = 0; i < PlaneManager.Instance.TotalPlanes; i++)
                {
                    if(PlaneInfo != null && PlaneInfo.Count > i)
                    {
                        NewPlaneData.Add(PlaneInfo[i]);
                    }
                    else
                    {
                        NewPlaneData.Add(new PlaneDataStore(false));
                    }
                }

                PlaneInfo = NewPlaneData;
            }
        }
        else
        {
            Debug.Log("No planes have been set! Cannot load plane data!");
        }

        // Same resizing for levels against the level manager's count. Kept entries are copied
        // field by field into new LevelDataStore objects, and added ones start uncompleted with
        // zero counts.
        if(LevelManager.Instance.Levels.Count > 0)
        {
            List<LevelDataStore> NewLevelData = new List<LevelDataStore>();
            if(LevelInfo == null || LevelInfo.Count != LevelManager.Instance.Levels.Count)
            {
                for(int i = 0; i < LevelManager.Instance.Levels.Count; i++)
                {
                    if(LevelInfo != null && LevelInfo.Count > i)
                    {
                        NewLevelData.Add(new LevelDataStore(LevelInfo[i].HasCompleted, LevelInfo[i].TotalAttempts, LevelInfo[i].TotalFails, LevelInfo[i].StarsUnlocked, LevelInfo[i].TotalTimePlayed, LevelInfo[i].TotalMoneyEarned));
                    }
                    else
                    {
                        NewLevelData.Add(new LevelDataStore(false, 0, 0, 0, 0.0f, 0));
                    }
                }

                LevelInfo = NewLevelData;
            }
        }
        else
        {
            Debug.Log("No levels have been set! Cannot load level data!");
        }
    }

    /// <summary>
    /// Encrypts the object so that it can be wrote to the device's cache
    /// </summary>
    /// <returns>Returns an encrypted string.</returns>
    /// <param name="SessionData">An object that is being passed to the function.</param>
    public string EncryptData(object SessionData)
    {
        // Returns an empty string if serialization throws SerializationException or the Base64
        // text comes out empty. Other exceptions propagate to the caller.
        BinaryFormatter bf = new BinaryFormatter();

        MemoryStream ms = new MemoryStream();
            
        try
        {
            bf.Serialize(ms, SessionData);
            string convStr = string.Empty;

            try
            {
                convStr = Convert.ToBase64String(ms.GetBuffer());
            }
            catch(FormatException CantEncrypt)
            {
                Debug.Log("Current inventory is corrupted! It was not possible to convert the inventory to Base64 format! " + CantEncrypt.Message);
            }
                
            //Avoid Index out of range
            if(!string.IsNullOrEmpty(convStr))
            {
                //length/limit
                int XORDeviceAt = convStr.Length < IterationLimit ? 1 : Mathf.FloorToInt(convStr.Length / IterationLimit);
                // Step example: a 1200-character string with limit 500 gives step 2 and 600
                // iterations. That XORs indices 0, 2, ... 1198, each with the key character at
                // that index modulo the key length. A 300-character string gives step 1, so every
                // character changes.
                int Iterations = Mathf.CeilToInt(convStr.Length / XORDeviceAt);

                StringBuilder XORStr = new StringBuilder(convStr);

                for(int i = 0; i < Iterations; i++)
                {
                    XORStr[i * XORDeviceAt] = (char)(convStr[i * XORDeviceAt] ^ EncryptionKey[(i * XORDeviceAt) % EncryptionKey.Length]);
                }

                string ReturnStr = XORStr.ToString();
                
                // Escaping comes after the XOR, which can produce characters Base64 never
                // contains. DecryptString unescapes first, so the lengths it uses for the step
                // match.
                ReturnStr = WWW.EscapeURL(ReturnStr);

                return ReturnStr;
            }
        }
        catch(SerializationException SerialError)
        {
            Debug.Log("Save data serialization failed! Reason: " + SerialError.Message);
        }
            
        return string.Empty;
    }
        
    /// <summary>
    /// Decrypts the string and returns it to the caller as an object.
    /// </summary>
    /// <returns>The decrypted string.</returns>
    /// <param name="LoadedRawData">A string to be de-encrypted.</param>
    public object DecryptString(string LoadedRawData, object DefaultReturnVal)
    {
        // Unescaping restores the exact XORed string, so the step and iteration count match those
        // EncryptData used, and the same XOR restores the Base64 text. An empty input gives step 1
        // and zero iterations, so the default is returned.
        LoadedRawData = WWW.UnEscapeURL(LoadedRawData);

        int XORDeviceAt = LoadedRawData.Length < IterationLimit ? 1 : Mathf.FloorToInt(LoadedRawData.Length / IterationLimit);
        int Iterations = Mathf.CeilToInt(LoadedRawData.Length / XORDeviceAt);
            
        StringBuilder XORStr = new StringBuilder(LoadedRawData);

        for(int i = 0; i < Iterations; i++)
        {
            XORStr[i * XORDeviceAt] = (char)(LoadedRawData[i * XORDeviceAt] ^ EncryptionKey[(i * XORDeviceAt) % EncryptionKey.Length]);
        }

        if(!string.IsNullOrEmpty(XORStr.ToString()))
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The binder limits which types the formatter will build. An unlisted type throws
                // SerializationException, which is logged and rethrown below.
                bf.Binder = new SaveDataBinder();
                MemoryStream ms = null;

                try
                {
                    // Bad Base64, such as a string saved under a different key or limit, is logged
                    // and rethrown instead of returning the default.
                    ms = new MemoryStream(Convert.FromBase64String(XORStr.ToString()));
                }
                catch(FormatException FormErr)
                {
                    Debug.Log("Load data serialization failed! Reason: " + FormErr.Message);
                    throw;
                }

                return bf.Deserialize(ms);
            }
            catch(SerializationException SerialError)
            {
                Debug.Log("Load data serialization failed! Reason: " + SerialError.Message);
                throw;
            }
        }

        return DefaultReturnVal;
    }

    /// <summary>
    /// Lets the deserializer build only the types that the save data holds.
    /// </summary>
    sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Each type written into a save stream must be listed here. Giving any stored class a
        /// field of an unlisted type makes loading that save throw.
        /// </summary>
        static readonly Type[] SavedTypes =
        {
            typeof(List<PlaneDataStore>), typeof(PlaneDataStore), typeof(List<LevelDataStore>), typeof(LevelDataStore),
            typeof(SettingsStore), typeof(GameManager.ControlModes), typeof(GameManager.QualityLevels), typeof(AnalyticsStore),
            typeof(List<CachedIABInventory>), typeof(CachedIABInventory), typeof(int), typeof(float), typeof(string)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it can't resolve, and IndexOf then reports -1,
            // so unresolvable types are rejected the same way as unlisted ones.
            Type Found = Type.GetType(typeName + ", " + assemblyName);
            if (Array.IndexOf(SavedTypes, Found) < 0)
            {
                throw new SerializationException("Unexpected type in save data: " + typeName);
            }
            return Found;
        }
    }
}
