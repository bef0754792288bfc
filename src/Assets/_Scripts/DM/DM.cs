/*
 * DM is a single lazily created object that holds the player and config data, plus lookup tables
 * of game data keyed by enum values. In those tables, Add keeps the first entry for a key and logs
 * a warning on a duplicate, and most Get methods log a warning and return null on a miss. Player
 * and in-game data are read from encrypted local files when a config flag says the last save went
 * there, and otherwise from NetworkMgr. Each network request stores the caller's callback in a
 * field, which the matching private callback invokes once and then clears. A failed server save
 * falls back to a local file and sets the flag, so the next read prefers that file. The backup
 * methods post base64 form fields over a blocking HTTP request, and UserDataState (1 save, 2 load)
 * decides which confirm flow GetUserLevel and ConfirmLevelDele follow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

public class DM
{
    private class FileSystem
    {
        private static string GAMEDATA_DIR = Application.persistentDataPath + "/";
        private static string INGAMEDATA_FILENAME = "ChocodozerData_{0}";
        private static string PLAYERDATA_FILENAME = "playerdata_{0}";

        public static void SaveGameData(long UserID, string[] gameData)
        {
        }
        public static void ReadGameData(long UserID)
        {

        }
        public static void DelGameData(long UserID)
        {

        }

    }
    
    /// <summary>
    /// Builds a per-user file name by formatting the user ID into a name pattern, then passes the
    /// directory and that name to MProtect for encryption or decryption. In-game data and player
    /// data differ only in pattern, so each ID has two separate files: for ID 42 they are
    /// ChocodozerData_42 and playerdata_42.
    /// </summary>
    private class FileManager
    {
        /// <summary>
        /// Read once, when FileManager's static fields are first initialized, and shared by every
        /// file this class saves or reads.
        /// </summary>
        private static string GAMEDATA_DIR = Application.persistentDataPath + "/";
        private static string INGAMEDATA_FILENAME = "ChocodozerData_{0}";
        private static string PLAYERDATA_FILENAME = "playerdata_{0}";
        
        /// <summary>
        /// Saving again for the same ID reuses the same name, so the new bytes take the place of
        /// the previous save.
        /// </summary>
        public static void SaveInGameData(long kakaoID, byte[] gameData)
        {
            string strName = string.Format(INGAMEDATA_FILENAME, kakaoID);
            SaveFileData(GAMEDATA_DIR, strName, gameData);
        }
        /// <summary>
        /// Returns whatever ReadFileData yields; ReadPlayerInGameData treats null as meaning there
        /// is no local save and falls back to the server.
        /// </summary>
        public static byte[] ReadInGameData(long kakaoID)
        {
            string strName = string.Format(INGAMEDATA_FILENAME, kakaoID);
            return ReadFileData(GAMEDATA_DIR, strName);
        }
        public static void DeleteInGameData(long kakaoID)
        {
            string strName = string.Format(INGAMEDATA_FILENAME, kakaoID);
            DeleteFile(GAMEDATA_DIR, strName);
            Debug.Log("데이터삭제!!");
        }

        /// <summary>
        /// Same flow as SaveInGameData but with the player-data pattern, so the two kinds of save
        /// never share a file.
        /// </summary>
        public static void SavePlayerData(long kakaoID, byte[] gameData)
        {
            string strName = string.Format(PLAYERDATA_FILENAME, kakaoID);
            SaveFileData(GAMEDATA_DIR, strName, gameData);
        }
        public static byte[] ReadPlayerData(long kakaoID)
        {
            string strName = string.Format(PLAYERDATA_FILENAME, kakaoID);
            return ReadFileData(GAMEDATA_DIR, strName);
        }
        public static void DeletePlayerData(long kakaoID)
        {
            string strName = string.Format(PLAYERDATA_FILENAME, kakaoID);
            DeleteFile(GAMEDATA_DIR, strName);
            Debug.Log("데이터삭제!!");
        }

        /// <summary>
        /// The encrypt result is only logged as a warning when it is not Success; nothing is
        /// returned or thrown, so callers proceed the same way either way.
        /// </summary>
        private static void SaveFileData(string path, string name, byte[] data)
        {
            FileSecurityResType fsRes = MProtect.FileEncrypt(data, path, name);
            if (fsRes != FileSecurityResType.Success)
            {
                GL.Inst.DebugLogWarning("DataManager::SaveFileDataFailed: " + fsRes.ToString());
            }
        }
        /// <summary>
        /// data starts as null and holds whatever FileDecrypt puts into the out parameter; callers
        /// read a null result as "no saved file".
        /// </summary>
        private static byte[] ReadFileData(string path, string name)
        {
            byte[] data = null;
            FileSecurityResType fsRes = MProtect.FileDecrypt(out data, path, name);
            return data;
        }
        private static void DeleteFile(string path, string name)
        {

        }
    }


    static DM m_Instance = null;
    /// <summary>
    /// The instance is created on first access; because the constructor is private, this property
    /// is the only way to obtain a DM.
    /// </summary>
    public static DM Inst
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new DM();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Every Add, Get and Clear method below dereferences its container without a null check, so
    /// CreateDataInstances must run here, before any of them can be called.
    /// </summary>
    private DM()
    {
        m_MyInfoCallBack = null;
        m_SaveMyInfoCallBack = null;
        m_InGameDataCallBack = null;
        m_SaveInGameDataCallBack = null;

        CreateDataInstances();
    }

    public void Create()
    {

    }
    
    // season type
    private SeasonType m_CurrSeason;
    public SeasonType CurrentSeason
    {
        get
        {
            return m_CurrSeason;
        }
        set
        {
            m_CurrSeason = value;
        }
    }
        
    /// <summary>
    /// DM assigns this field only in CreateDataInstances; file loads and backup loads pass this
    /// same object to the deserializer instead of assigning a new one, so references to it held
    /// elsewhere stay current.
    /// </summary>
    PlayerData m_PlayerData;
    public PlayerData PlayerData
    {
        get
        {
            return m_PlayerData;
        }
    }
    ConfigData m_ConfigData;
    public ConfigData ConfigData
    {
        get
        {
            return m_ConfigData;
        }
    }

    /// <summary>
    /// Holds one entry per open type; call ClearChocoBoxData before loading a fresh set, because
    /// Add will not overwrite an existing key.
    /// </summary>
    Dictionary<ChocoBoxOpenType, ChocoBoxData> m_ChocoBoxDataList;
    public void ClearChocoBoxData()
    {
        m_ChocoBoxDataList.Clear();
    }
    /// <summary>
    /// The first entry for a Type wins: if two entries with the same Type are added, the second is
    /// dropped with a warning and the first stays.
    /// </summary>
    public void AddChocoBoxData(ChocoBoxData data)
    {
        if (m_ChocoBoxDataList.ContainsKey(data.Type))
        {
            GL.Inst.DebugLogWarning("DataManager::AddChocoBoxData(" + data.Type.ToString() + ") key has already existed!");
            return;
        }

        m_ChocoBoxDataList.Add(data.Type, data);
    }
    /// <summary>
    /// On a miss, TryGetValue leaves ret null, so callers get null after the warning and must check
    /// for it before use.
    /// </summary>
    public ChocoBoxData GetChocoBoxData(ChocoBoxOpenType type)
    {
        ChocoBoxData ret = null;
        m_ChocoBoxDataList.TryGetValue(type, out ret);

        if (ret == null)
        {
            GL.Inst.DebugLogWarning("DataManager::GetChocoBoxData(" + type.ToString() + "): key has not found!");
        }

        return ret;
    }

    /// <summary>
    /// Same first-wins add and null-on-miss lookup as the choco box table, keyed by CoinType.
    /// </summary>
    Dictionary<CoinType, CoinData> m_CoinDataList;
    public void ClearCoinData()
    {
        m_CoinDataList.Clear();
    }
    public void AddCoinData(CoinData data)
    {
        if (m_CoinDataList.ContainsKey(data.Type))
        {
            GL.Inst.DebugLogWarning("DataManager::AddCoinData(" + data.Type.ToString() + ") key has already existed!");
            return;
        }

        m_CoinDataList.Add(data.Type, data);
    }
    public CoinData GetCoinData(CoinType type)
    {
        CoinData ret = null;
        m_CoinDataList.TryGetValue(type, out ret);

        if (ret == null)
        {
            GL.Inst.DebugLogWarning("DataManager::GetCoinData(" + type.ToString() + "): key has not found!");
        }

        return ret;
    }

    /// <summary>
    /// Same first-wins add and null-on-miss lookup as the choco box table, keyed by ComboType.
    /// </summary>
    Dictionary<ComboType, ComboData> m_ComboDataList;
    public void ClearComboData()
    {
        m_ComboDataList.Clear();
    }
    public void AddComboData(ComboData data)
    {
        if (m_ComboDataList.ContainsKey(data.Type))
        {
            GL.Inst.DebugLogWarning("DataManager::AddComboData(" + data.Type.ToString() + ") key has already existed!");
            return;
        }

        m_ComboDataList.Add(data.Type, data);
    }
    public ComboData GetComboData(ComboType type)
    {
        ComboData ret = null;
        m_ComboDataList.TryGetValue(type, out ret);

        if (ret == null)
        {
            GL.Inst.DebugLogWarning("DataManager::GetComboData(" + type.ToString() + "): key has not found!");
        }

        return ret;
    }

    /// <summary>
    /// Same first-wins add and null-on-miss lookup as the choco box table, keyed by CollectionType.
    /// </summary>
    Dictionary<CollectionType, CollectionData> m_CollectionDataList;
    public void ClearCollectionData()
    {
        m_CollectionDataList.Clear();
    }
    public void AddCollectionData(CollectionData data)
    {
        if (m_CollectionDataList.ContainsKey(data.Type))
        {
            GL.Inst.DebugLogWarning("DataManager::AddCollectionData(" + data.Type.ToString() + ") key has already existed!");
            return;
        }

        m_CollectionDataList.Add(data.Type, data);
    }
    public CollectionData GetCollectionData(CollectionType type)
    {
        CollectionData ret = null;
        m_CollectionDataList.TryGetValue(type, out ret);

        if (ret == null)
        {
            GL.Inst.DebugLogWarning("DataManager::GetCollectionData(" + type.ToString() + "): key has not found!");
        }

        return ret;
    }

    /// <summary>
    /// A two-level table: the outer key is the theme, and the inner key is the item's integer
    /// ItemType.
    /// </summary>
    Dictionary<ThemeType, Dictionary<int/*ItemType*/, ThemeShopItemData>> m_ThemeShopItemList;
    public void ClearThemeShopItemData()
    {
        m_ThemeShopItemList.Clear();
    }
    /// <summary>
    /// The inner dictionary is created the first time a theme is added. For example, after adding
    /// items 1 and 2 to theme A and item 1 to theme B, A holds {1, 2} and B holds {1}; a later item
    /// 1 for A is dropped with a warning, while B is unaffected.
    /// </summary>
    public void AddThemeShopItemData(ThemeType type, ThemeShopItemData data)
    {
        Dictionary<int, ThemeShopItemData> shopItemDict = null;

        if (m_ThemeShopItemList.ContainsKey(type))
        {
            m_ThemeShopItemList.TryGetValue(type, out shopItemDict);
        }
        else
        {
            shopItemDict = new Dictionary<int, ThemeShopItemData>();
            m_ThemeShopItemList.Add(type, shopItemDict);
        }

        if (shopItemDict.ContainsKey(data.ItemType))
        {
            GL.Inst.DebugLogWarning("DataManager::AddThemeShopItemData(" + data.ItemType.ToString() + ") key has already existed!");
            return;
        }

        shopItemDict.Add(data.ItemType, data);
    }
    /// <summary>
    /// Returns the stored inner dictionary itself, so changes made through it persist in DM; the
    /// result is null when no item was ever added for that theme.
    /// </summary>
    public Dictionary<int/*ItemType*/, ThemeShopItemData> GetThemeShopItemList(ThemeType type)
    {
        Dictionary<int, ThemeShopItemData> shopItemDict = null;
        m_ThemeShopItemList.TryGetValue(type, out shopItemDict);

        if (shopItemDict == null)
        {
            GL.Inst.DebugLogWarning("DataManager::GetThemeShopItemList(" + type.ToString() + "): key has not found!");
        }

        return shopItemDict;
    }

    
    private Dictionary<ChocoEventType, EventData> m_EventList;
    public void ClearEventData()
    {
        m_EventList.Clear();
    }
    public void AddEventData(EventData eventData)
    {
        if (m_EventList.ContainsKey(eventData.Type))
        {
            GL.Inst.DebugLogWarning("DataManager::AddEventData(" + eventData.Type.ToString() + ") key has already existed!");
            return;
        }

        m_EventList.Add(eventData.Type, eventData);
    }
    /// <summary>
    /// Unlike the other lookups, a miss here returns null without logging a warning.
    /// </summary>
    public EventData GetEventData(ChocoEventType type)
    {
        EventData ret = null;
        m_EventList.TryGetValue(type, out ret);

        return ret;
    }

    private Dictionary<GoodsEventType, GoodsEventData> m_GoodsEventList;
    public void ClearGoodsEventData()
    {
        m_GoodsEventList.Clear();
    }
    public void AddGoodsEventData(GoodsEventData eventData)
    {
        if (m_GoodsEventList.ContainsKey(eventData.Type))
        {
            GL.Inst.DebugLogWarning("DataManager::AddGoodsEventData(" + eventData.Type.ToString() + ") key has already existed!");
            return;
        }

        m_GoodsEventList.Add(eventData.Type, eventData);
    }
    public GoodsEventData GetGoodsEventData(GoodsEventType type)
    {
        GoodsEventData ret = null;
        m_GoodsEventList.TryGetValue(type, out ret);
        if (ret == null)
        {
            GL.Inst.DebugLogWarning("DataManager::GetGoodsEventData(" + type.ToString() + "): key has not found!");
        }

        return ret;
    }
    /// <summary>
    /// Returns the first entry whose IsEventDoing is true, or null if none is. Dictionary
    /// enumeration order is not specified, so if several events are active at once, which one is
    /// returned is not fixed.
    /// </summary>
    public GoodsEventData GetCurrGoodsEventData()
    {
        GoodsEventData ret = null;
        foreach (GoodsEventData eventData in m_GoodsEventList.Values)
        {
            if (eventData.IsEventDoing)
            {
                ret = eventData;
                break;
            }
        }

        return ret;
    }


    /// <summary>
    /// shop item list
    /// </summary>
    private Dictionary<ShopItemType, List<ShopItemData>> m_ShopItemList;
    /// <summary>
    /// Pre-creates an empty list for each ShopItemType cast from 0 through 4. For those values
    /// GetShopItemList returns an empty list rather than null, and any other value still misses.
    /// </summary>
    private void CreateShopItemListInst()
    {
        m_ShopItemList = new Dictionary<ShopItemType, List<ShopItemData>>();

        List<ShopItemData> dataList = null;
        for (int i = 0; i < 5; i++)
        {
            dataList = new List<ShopItemData>();
            m_ShopItemList.Add((ShopItemType)i, dataList);
        }
    }

    /// <summary>
    /// Returns the stored list itself, so items added to or removed from it through this reference
    /// persist in DM.
    /// </summary>
    public List<ShopItemData> GetShopItemList(ShopItemType type)
    {
        List<ShopItemData> dataList = null;
        m_ShopItemList.TryGetValue(type, out dataList);
        if (dataList == null)
        {
            GL.Inst.DebugLogWarning("DataManager::GetShopItemList(" + type.ToString() + "): key has not found!");
        }

        return dataList;
    }

    /// <summary>
    /// AdLatte item list
    /// </summary>
    private Dictionary<AdLatteType, List<AdLatteData>> m_AdLatteItemList;
    
    /// <summary>
    /// Null with a warning for any type that has no list in the dictionary.
    /// </summary>
    public List<AdLatteData> GetAdLatteItemList(AdLatteType type)
    {
        List<AdLatteData> dataList = null;
        m_AdLatteItemList.TryGetValue(type, out dataList);
        if (dataList == null)
        {
            GL.Inst.DebugLogWarning("DataManager::GetAdLatteItemList(" + type.ToString() + "): key has not found!");
        }

        return dataList;
    }


    /// <summary>
    /// 공지사항 정보 저장
    /// </summary>
    List<NoticeCBData.Notice> m_NoticeList;
    /// <summary>
    /// The backing list is not created in CreateDataInstances, so this property is null until
    /// something assigns it.
    /// </summary>
    public List<NoticeCBData.Notice> NoticeList
    {
        get
        {
            return m_NoticeList;
        }
        set
        {
            m_NoticeList = value;
        }
    }

    /// <summary>
    /// GAME LODING
    /// </summary>
    List<LoginCBData> m_LoginDataList;
    /// <summary>
    /// Created once, empty, in CreateDataInstances; with a getter only, callers can change its
    /// contents but cannot replace the list.
    /// </summary>
    public List<LoginCBData> LoginDataList
    {
        get
        {
            return m_LoginDataList;
        }
    }

    /// <summary>
    /// The three in-game wrappers only log and then pass straight through to FileManager with the
    /// given ID.
    /// </summary>
    public void SaveInGameDataToFile(long kakaoID, byte[] gameData)
    {
        GL.Inst.DebugLog("DataManager::SaveInGameDataToFile()");

        FileManager.SaveInGameData(kakaoID, gameData);
    }
    public byte[] ReadInGameDataFromFile(long kakaoID)
    {
        GL.Inst.DebugLog("DataManager::ReadInGameDataFromFile()");

        return FileManager.ReadInGameData(kakaoID);
    }
    public void DeleteInGameDataFile(long kakaoID)
    {
        GL.Inst.DebugLog("DataManager::DeleteInGameDataFile()");

        FileManager.DeleteInGameData(kakaoID);
    }

    /// <summary>
    /// LastLogoutTime is stamped before serializing so the written file carries it. ToBinary keeps
    /// the DateTimeKind, so DateTime.FromBinary gives back the same local time.
    /// </summary>
    public void SavePlayerDataToFile()
    {
        GL.Inst.DebugLog("DataManager::SavePlayerDataToFile()");

        // last logout time update before save
        Inst.PlayerData.LastLogoutTime = DateTime.Now.ToBinary();

        byte[] gameData = PlayerDataSerializer.DoJsonSerialize(this.PlayerData);
        FileManager.SavePlayerData(this.PlayerData.ID, gameData);
    }
    /// <summary>
    /// The file name comes from PlayerData.ID, so the ID must already be set. The method returns
    /// false when no data comes back; otherwise it deserializes into the existing PlayerData and
    /// returns true.
    /// </summary>
    public bool ReadPlayerDataFromFile()
    {
        GL.Inst.DebugLog("DataManager::ReadPlayerDataFromFile()");

        byte[] data = FileManager.ReadPlayerData(this.PlayerData.ID);
        if (data == null)
            return false;

        PlayerDataSerializer.DoJsonDeserialize(this.PlayerData, data);
        return true;
    }
    public void DeletePlayerDataFile()
    {
        GL.Inst.DebugLog("DataManager::DeletePlayerDataFile()");
    }

    // network data callbacks
    System.Action<MyInfoCBData> m_MyInfoCallBack;
    /// <summary>
    /// Each field holds one pending caller per request kind. A second request of the same kind sent
    /// before the reply arrives overwrites the field, so only the latest caller receives that
    /// reply.
    /// </summary>
    System.Action<SaveMyInfoCBData> m_SaveMyInfoCallBack;
    System.Action<InGameDataCBData> m_InGameDataCallBack;
    System.Action<SaveInGameDataCBData> m_SaveInGameDataCallBack;

    // 게임데이터 읽기
    // 데이터는 네트워크나 파일에서 읽어지기 때문에
    // 콜백을 걸어놓는다.
    public void ReadPlayerData(System.Action<MyInfoCBData> callBack)
    {
        // cbData is used only on the local-file path; the server paths build their result in
        // NetworkMgr and deliver it through MyInfoCallBack.
        MyInfoCBData cbData = new MyInfoCBData();

        if (this.ConfigData.LocalSavedMyInfo == true)
        {
            // 파일에서 읽어 들인다. - 성공하면
            if (!ReadPlayerDataFromFile())
            {
                // 서버에서 읽어 들인다. - 실패하면
                GL.Inst.DebugLogError("DataManager::ReadPlayerData():Can't found player data.");
                // Clearing the flag makes later reads go straight to the server instead of
                // retrying a file that is missing.
                this.ConfigData.LocalSavedMyInfo = false;
                // The caller is stored before MyInfo is called, so MyInfoCallBack can find it even
                // if the reply arrives during that call.
                m_MyInfoCallBack = callBack;
                GL.Inst.NetworkMgr.MyInfo(Inst.PlayerData, MyInfoCallBack);
            }
            else
            {
                //성공
                cbData.Result.Code = 0;
                // A code of 0 is the success value that the save callbacks also test for; here the
                // success result is built locally and handed back without any server call.
                cbData.Result.Message = String.Empty;
                callBack(cbData);
            }
        }
        else
        {
            m_MyInfoCallBack = callBack;
            GL.Inst.NetworkMgr.MyInfo(Inst.PlayerData, MyInfoCallBack);
        }
    }

    // 인게임 데이터 읽기
    public void ReadPlayerInGameData(System.Action<InGameDataCBData> callBack)
    {
        // Same file-first, then-server choice as ReadPlayerData, gated by LocalSavedGameData, but
        // the file bytes are returned raw in GameData rather than deserialized.
        InGameDataCBData cbData = new InGameDataCBData();

        // file data
        if (this.ConfigData.LocalSavedGameData == true)
        {
            byte[] data = ReadInGameDataFromFile(this.PlayerData.ID);
            if (data == null)
            {
                // data not exist
                GL.Inst.DebugLogError("DataManager::ReadPlayerInGameData():Can't found player's game data.");
                // Cleared so that the next read goes to the server instead of looking for the
                // missing file again.
                this.ConfigData.LocalSavedGameData = false;
                m_InGameDataCallBack = callBack;
                GL.Inst.NetworkMgr.InGameData(this.PlayerData.ID, InGameDataCallBack);
            }
            else
            {
                // data callback
                cbData.Result.Code = 0;
                cbData.Result.Message = String.Empty;
                cbData.GameData = data;
                callBack(cbData);
            }
        }
        else
        {
            m_InGameDataCallBack = callBack;
            GL.Inst.NetworkMgr.InGameData(this.PlayerData.ID, InGameDataCallBack);
        }
    }

    // 게임데이터 저장
    public void SavePlayerData(System.Action<SaveMyInfoCBData> callBack)
    {
        // Always tries the server first; SaveMyInfoCallBack decides whether to fall back to a
        // local file.
        m_SaveMyInfoCallBack = callBack;
        GL.Inst.NetworkMgr.SaveMyInfo(this.PlayerData, SaveMyInfoCallBack);
    }

    // 인게임 데이터 저장
    public void SavePlayerInGameData(System.Action<SaveInGameDataCBData> callBack)
    {
        // Sends PlayerData.InGameData as it is at call time; on failure, SaveInGameDataCallBack
        // writes the same bytes to a file.
        m_SaveInGameDataCallBack = callBack;
        GL.Inst.NetworkMgr.SaveInGameData(this.PlayerData.ID, this.PlayerData.InGameData, SaveInGameDataCallBack);
    }

    //  게임중 저장
    public void SaveUpdatePlayerDataWithoutCB()
    {
        // No caller callback is stored or replaced, so this can run while a SavePlayerData request
        // is pending without disturbing m_SaveMyInfoCallBack.
        GL.Inst.NetworkMgr.SaveUpdateMyInfo(this.PlayerData, SaveUpdateMyInfoCallBack);
    }

    public String MakePlayerGUID()
    {
        // The ID is followed by a new GUID in its default hyphenated form, for example 42_ plus 36
        // characters; a fresh value is made on each call.
        return this.PlayerData.ID.ToString() + "_" + System.Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Order here does not matter, but all of these containers must exist before any Add or Get
    /// method runs; m_NoticeList is the one field left null.
    /// </summary>
    private void CreateDataInstances()
    {
        m_PlayerData = new PlayerData();
        m_ConfigData = new ConfigData();
        m_ChocoBoxDataList = new Dictionary<ChocoBoxOpenType, ChocoBoxData>();
        m_CoinDataList = new Dictionary<CoinType, CoinData>();
        m_ComboDataList = new Dictionary<ComboType, ComboData>();
        m_CollectionDataList = new Dictionary<CollectionType, CollectionData>();
        m_ThemeShopItemList = new Dictionary<ThemeType, Dictionary<int, ThemeShopItemData>>();
        m_EventList = new Dictionary<ChocoEventType, EventData>();
        m_GoodsEventList = new Dictionary<GoodsEventType, GoodsEventData>();
        m_AdLatteItemList = new Dictionary<AdLatteType, List<AdLatteData>>();
        CreateShopItemListInst();
        m_LoginDataList = new List<LoginCBData>();
        
    }


    // network data callback
    private void MyInfoCallBack(MyInfoCBData cbData)
    {
        // m_MyInfoCallBack must have been stored by ReadPlayerData before this reply arrives; it
        // is cleared after one call, so each stored caller is invoked at most once.
        m_MyInfoCallBack(cbData);
        m_MyInfoCallBack = null;
    }

    private void InGameDataCallBack(InGameDataCBData cbData)
    {
        m_InGameDataCallBack(cbData);
        m_InGameDataCallBack = null;
    }

    /// <summary>
    /// On server success the flag is cleared, so the next read uses the server. On any nonzero code
    /// the player data goes to a file and the flag is set, and the result is rewritten to code 0
    /// with ScoreReset false. For example, a reply with code 500 writes playerdata_&lt;ID&gt;, sets
    /// LocalSavedMyInfo, and the caller still sees success; the next ReadPlayerData then loads that
    /// file.
    /// </summary>
    private void SaveMyInfoCallBack(SaveMyInfoCBData cbData)
    {
        if (cbData.Result.Code == 0)
        {
            Inst.ConfigData.LocalSavedMyInfo = false;
            m_SaveMyInfoCallBack(cbData);
            m_SaveMyInfoCallBack = null;
        }
        else
        {
            // network error
            // 실제 저장할 데이터를 파일시스템에 저장한다.
            SavePlayerDataToFile();

            Inst.ConfigData.LocalSavedMyInfo = true;

            cbData.Result.Code = 0;
            cbData.Result.Message = String.Empty;
            cbData.ScoreReset = false;

            m_SaveMyInfoCallBack(cbData);
            m_SaveMyInfoCallBack = null;
        }
    }

    /// <summary>
    /// Mirrors SaveMyInfoCallBack for in-game data: a server failure saves InGameData to the
    /// in-game file, sets LocalSavedGameData, and reports code 0 to the caller.
    /// </summary>
    private void SaveInGameDataCallBack(SaveInGameDataCBData cbData)
    {
        if (cbData.Result.Code == 0)
        {
            Inst.ConfigData.LocalSavedGameData = false;
            m_SaveInGameDataCallBack(cbData);
            m_SaveInGameDataCallBack = null;
        }
        else
        {
            // network error
            // 실제 저장할 데이터를 파일시스템에 저장한다.
            SaveInGameDataToFile(this.PlayerData.ID, this.PlayerData.InGameData);

            Inst.ConfigData.LocalSavedGameData = true;

            cbData.Result.Code = 0;
            cbData.Result.Message = String.Empty;

            m_SaveInGameDataCallBack(cbData);
            m_SaveInGameDataCallBack = null;
        }
    }

    private void SaveUpdateMyInfoCallBack(SaveUpdateMyInfoCBData cbData)
    {
    }

    /// <summary>
    /// GetUserLevel and ConfirmLevelDele read this as 1 for save and 2 for load; for any other
    /// value they show no confirm popup and start no request, so it must be set before GetUserLevel
    /// runs.
    /// </summary>
    public int UserDataState;
    // 백업 서버 주소 : CHOCO_BACKUP_SERVER 설정이 없으면 기본 주소.
    static string BackupServer
    {
        // The variable is read on every access, so a change takes effect on the next request; the
        // endpoint paths such as /backup_user/save are appended to this base.
        get { return Environment.GetEnvironmentVariable("CHOCO_BACKUP_SERVER") ?? "http://203.0.113.10:80"; }
    }

    /// <summary>
    /// Shows the loading UI, base64-encodes each form field from its Encoding.Default bytes, then
    /// POSTs them and waits on the calling thread for the reply. The outcome is reported in a
    /// popup, and the loading UI is hidden on both the success and the exception path.
    /// </summary>
    public void BackUpUserSave()
    {
        GL.Inst.LoadingUI.Show(true);

        Encoding encodResNum = Encoding.Default;
        Encoding encodMarketId = Encoding.Default;
        Encoding encodNation = Encoding.Default;
        Encoding encodSaveData = Encoding.Default;

        // GAMEID is sent in the field named phone_number; the load and level requests use the same
        // field.
        string resNum = Inst.ConfigData.GAMEID;
        byte[] bytes = encodResNum.GetBytes(resNum);
        resNum = Convert.ToBase64String(bytes);

        string marketId = "1";
        bytes = encodMarketId.GetBytes(marketId);
        marketId = Convert.ToBase64String(bytes);

        byte[] gameData = PlayerDataSerializer.DoJsonSerialize(this.PlayerData);

        string saveData;
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
        string nation = "01";
        bytes = encodNation.GetBytes(nation);
        nation = Convert.ToBase64String(bytes);

        // The serialized bytes pass through an ASCII string and then Encoding.Default before
        // base64. ASCIIEncoding.GetString turns every byte above 127 into '?', so the data
        // survives unchanged only when the serialized JSON is plain ASCII.
        saveData = asciiEncoding.GetString(gameData);
        bytes = encodSaveData.GetBytes(saveData);
        saveData = Convert.ToBase64String(bytes);

        string postData = "phone_number=" + resNum + "&market_id=" + marketId + "&save_data=" + saveData + "&nation=" + nation;
        
        try
        {
            // The request is synchronous. Any exception from creating it, from sending, from
            // GetResponse (which throws WebException on an error status) or from parsing the JSON
            // ends in the catch below, which shows the connection popup.
            HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(BackupServer + "/backup_user/save");
            ASCIIEncoding byteEncoding = new ASCIIEncoding();
            byte[] postBytes = byteEncoding.GetBytes(postData);

            WebReq.Method = "POST";
            WebReq.ContentType = "application/x-www-form-urlencoded; ";
            WebReq.ContentLength = postBytes.Length;

            using (Stream postDataStream = WebReq.GetRequestStream())
                postDataStream.Write(postBytes, 0, postBytes.Length);

            HttpWebResponse WebResp = (HttpWebResponse)WebReq.GetResponse();

            using (StreamReader sr = new StreamReader(WebResp.GetResponseStream(), Encoding.UTF8))
            {
                string resultValue = string.Empty;
                
                string str = sr.ReadToEnd();
                var dict = JsonUtil.JsonDeserialize(str);

                // The result is compared as text with True and False; a missing key or any other
                // value leaves the popup showing with no message set.
                if (dict.ContainsKey("result"))
                    resultValue = dict["result"].ToString();
                

                AlertPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup);

                if (resultValue == "True")
                    popup.SetMessageText("Data save success.");
                else if (resultValue == "False")
                    popup.SetMessageText("Data save fail.");
                
                GL.Inst.LoadingUI.Show(false);
            }
        }
        catch
        {
            AlertPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup);
            popup.SetMessageText("Can not connect to the server.");
            GL.Inst.LoadingUI.Show(false);
        }
    }

    /// <summary>
    /// Mirrors BackUpUserSave without save_data. On a True result it undoes the save encoding
    /// (base64, then Encoding.Default, then ASCII bytes) and deserializes the result into the
    /// existing PlayerData.
    /// </summary>
    public void BackUpUserLoad()
    {
        GL.Inst.LoadingUI.Show(true);

        Encoding Encod = Encoding.Default;
        string resNum = Inst.ConfigData.GAMEID;
        byte[] bytes = Encod.GetBytes(resNum);
        resNum = Convert.ToBase64String(bytes);
        
        string marketId = "1";
        bytes = Encod.GetBytes(marketId);
        marketId = Convert.ToBase64String(bytes);

        string nation = "01";
        bytes = Encod.GetBytes(nation);
        nation = Convert.ToBase64String(bytes);

        string postData = "phone_number=" + resNum + "&market_id=" + marketId +  "&nation=" + nation;

        
        try
        {
            HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(BackupServer + "/backup_user/load");
            ASCIIEncoding byteEncoding = new ASCIIEncoding();
            byte[] postBytes = byteEncoding.GetBytes(postData);

            WebReq.Method = "POST";
            WebReq.ContentType = "application/x-www-form-urlencoded; ";
            WebReq.ContentLength = postBytes.Length;

            using (Stream postDataStream = WebReq.GetRequestStream())
                postDataStream.Write(postBytes, 0, postBytes.Length);

            HttpWebResponse WebResp = (HttpWebResponse)WebReq.GetResponse();
        
            using (StreamReader sr = new StreamReader(WebResp.GetResponseStream(), Encoding.UTF8))
            {
                string resultValue = string.Empty;
                string saveDataValue = string.Empty;
            
                string str = sr.ReadToEnd();
                var dict = JsonUtil.JsonDeserialize(str);

                if (dict.ContainsKey("result"))
                    resultValue = dict["result"].ToString();
            
                if (dict.ContainsKey("save_data"))
                    saveDataValue= dict["save_data"].ToString();

            

                AlertPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup);
            
                if (resultValue == "True")
                {
                    popup.SetMessageText("Data load success.");
                    // FromBase64String throws FormatException on bad text; that exception goes to
                    // the outer catch, which adds the connection popup on top of the success popup
                    // already shown.
                    byte[] data = Convert.FromBase64String(saveDataValue);
                    saveDataValue = Encod.GetString(data);
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    byte[] gameData = asciiEncoding.GetBytes(saveDataValue);
                    PlayerDataSerializer.DoJsonDeserialize(this.PlayerData, gameData);
                }
                else if (resultValue == "False")
                    popup.SetMessageText("Data load fail.");
            
                GL.Inst.LoadingUI.Show(false);

            }
        }
        catch
        {
            AlertPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup);
            popup.SetMessageText("Can not connect to the server.");
            GL.Inst.LoadingUI.Show(false);
        }

    }


    /// <summary>
    /// Asks the server for the stored level and picks a popup. In save mode, a server level at or
    /// below the local level asks for confirmation, and a higher one refuses. In load mode it
    /// always asks. Error 1 means the server has no data. For example, with server level 12, local
    /// level 15 and state 1, a confirm popup shows both levels; with server level 20, only the
    /// refusal alert appears.
    /// </summary>
    public void GetUserLevel()
    {
        string saveQuestion = "Save Level {0}\nGame Level {1}.\nSave Data?";
        string loadQuestion = "Save Level {0}\nGame Level {1}.\nLoad Data?";
        string noneData = "Server Data is none.\nSave Data?";
        GL.Inst.LoadingUI.Show(true);

        Encoding Encod = Encoding.Default;
        string resNum = Inst.ConfigData.GAMEID;
        Debug.Log("phone_number//" + resNum);
        byte[] bytes = Encod.GetBytes(resNum);
        resNum = Convert.ToBase64String(bytes);

        string marketId = "1";
        bytes = Encod.GetBytes(marketId);
        marketId = Convert.ToBase64String(bytes);

        string nation = "01";
        bytes = Encod.GetBytes(nation);
        nation = Convert.ToBase64String(bytes);


        string postData = "phone_number=" + resNum + "&market_id=" + marketId + "&nation=" + nation;

        try
        {
            HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(BackupServer + "/backup_user/user_level");
            ASCIIEncoding byteEncoding = new ASCIIEncoding();
            byte[] postBytes = byteEncoding.GetBytes(postData);

            WebReq.Method = "POST";
            WebReq.ContentType = "application/x-www-form-urlencoded; ";
            WebReq.ContentLength = postBytes.Length;

            using (Stream postDataStream = WebReq.GetRequestStream())
                postDataStream.Write(postBytes, 0, postBytes.Length);

            HttpWebResponse WebResp = (HttpWebResponse)WebReq.GetResponse();

            using (StreamReader sr = new StreamReader(WebResp.GetResponseStream(), Encoding.UTF8))
            {
                string resultValue = string.Empty;
                string gameLevelValue = string.Empty;
                string errorCodeValue = string.Empty;

                string str = sr.ReadToEnd();
                var dict = JsonUtil.JsonDeserialize(str);

                if (dict.ContainsKey("result"))
                    resultValue = dict["result"].ToString();

                if (dict.ContainsKey("level"))
                    gameLevelValue = dict["level"].ToString();

                if (dict.ContainsKey("error"))
                    errorCodeValue = dict["error"].ToString();

                if (resultValue == "True") //success
                {
                    Debug.Log("Level Test1");
                    byte[] data = Convert.FromBase64String(gameLevelValue);
                    gameLevelValue = Encod.GetString(data);
                    if (UserDataState == 1)//save
                    {
                        // The decoded level must be a plain integer; int.Parse throws on anything
                        // else, and the outer catch then shows the connection popup.
                        int gameLevel = int.Parse(gameLevelValue);
                        if (gameLevel <= DM.Inst.PlayerData.Level)
                        {
                            ConfirmPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup);
                            popup.SetDelegate(this.ConfirmLevelDele);
                            popup.SetMessageText(string.Format(saveQuestion, gameLevelValue, DM.Inst.PlayerData.Level));
                        }
                        else
                        {
                            AlertPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup);
                            popup.SetMessageText("Stored on the server has a higher level can not be saved.");

                        }

                    }

                    else if (UserDataState == 2)//load
                    {
                        ConfirmPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup);
                        popup.SetDelegate(this.ConfirmLevelDele);
                        popup.SetMessageText(string.Format(loadQuestion, gameLevelValue, DM.Inst.PlayerData.Level));
                    }
                }
                else if (resultValue == "False") //fail
                {
                    Debug.Log("load fail :: " + errorCodeValue);
                    Debug.Log("load fail== " + UserDataState);
                    // Error codes other than 100 and 1 show no popup and only hide the loading UI.
                    if (errorCodeValue == "100")
                    {
                        AlertPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup);
                        popup.SetMessageText("Data load Fail.");
                    }
                    else if (errorCodeValue == "1")
                    {
                        if (UserDataState == 1)
                        {
                            ConfirmPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup);
                            popup.SetDelegate(this.ConfirmLevelDele);
                            popup.SetMessageText(noneData);
                        }
                        else if (UserDataState == 2)
                        {
                            AlertPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup);
                            popup.SetMessageText("Server data is none.");
                        }
                    }
                }

                GL.Inst.LoadingUI.Show(false);
            }
        }
        catch
        {
            AlertPopup popup = (GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup);
            popup.SetMessageText("Can not connect to the server.");
            GL.Inst.LoadingUI.Show(false);
        }


    }

    /// <summary>
    /// Every popup is closed before the request starts, so the result alert is the only one on
    /// screen. Answering No only closes the popups.
    /// </summary>
    private void ConfirmLevelDele(bool isYes)
    {
        GL.Inst.PopupMgr.DestroyAllPopup();
        if (isYes)
        {
            if (UserDataState == 1)
            {
                BackUpUserSave();
            }
            else if (UserDataState == 2)
            {
                BackUpUserLoad();
            }
        }
    }

    /// <summary>
    /// Calls the Java method GetPhoneNumber on the current Unity activity and returns an empty
    /// string on other platforms. A leading +82 is replaced by 0, so +8212345 becomes 012345; a
    /// null result from Java is returned as null.
    /// </summary>
    public String GetPhoneNumber()
    {
        if (GL.Inst.IsAndroid())
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

            String phoneNumber = currentActivity.Call<String>("GetPhoneNumber");
            String prefix = String.Empty;
            if (phoneNumber != null && phoneNumber.Length >= 3)
                prefix = phoneNumber.Substring(0, 3);
            if (prefix == "+82")
                phoneNumber = "0" + phoneNumber.Substring(3, phoneNumber.Length - 3);
            return phoneNumber;
        }
        return String.Empty;
    }
}
