/*
 * Stands in for the game server by implementing INetworkManager with no network traffic at all.
 * Each request method builds a success-style reply object in memory. Where the request concerns
 * shared game state, it also writes fixed or random values straight into the DM.Inst data manager
 * or into the PlayerData, FriendData and GoodsEventData objects the caller passes in. Most replies
 * go through a coroutine that waits RESPONSE_DELAY_TIME, so the callback runs on a later frame
 * after the request method has returned; SaveMyInfo, InGameData and SaveInGameData call back
 * before returning. State is written before the reply is scheduled, so DM.Inst already holds it
 * when any callback fires.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Registers the component under this path in Unity's Add Component menu; it has no effect on
/// runtime behaviour.
/// </summary>
[AddComponentMenu("Project/Global/Managers/Network/DummyNetworkManager")]
public class DummyNetworkManager : MonoBehaviour, INetworkManager
{
    /// <summary>
    /// The getter always returns an empty string and the setter discards its value, so a URL
    /// assigned by the caller is never kept and reading it back after setting it still yields
    /// empty.
    /// </summary>
    public string ServerUrl
    {
        get { return string.Empty; }
        set { }
    }

    /// <summary>
    /// Always reads as 0.0f and ignores assignment, so no timeout set through the interface has any
    /// effect on how replies are timed here.
    /// </summary>
    public float RequestTimeout
    {
        get { return 0.0f; }
        set { }
    }

    /// <summary>
    /// Destroy(this) removes only this component, not its GameObject, and Unity carries it out at
    /// the end of the current frame. Coroutines started by this component stop with it, so any
    /// reply still waiting in a Do...CallBack coroutine is then never delivered.
    /// </summary>
    public void DestroySelf()
    {
        Destroy(this);
    }

    /// <summary>
    /// Unconditionally true, so any caller that gates a request on network availability always goes
    /// ahead when this implementation is installed.
    /// </summary>
    public bool IsNetworkAvailable()
    {
        return true;
    }

    /// <summary>
    /// Always true; this is the only interface member by which this implementation identifies
    /// itself as the in-memory one.
    /// </summary>
    public bool IsDummyNetwork()
    {
        return true;
    }

    /// <summary>
    /// Unity calls Start once and Update every frame while the component is enabled; both bodies
    /// are empty, so the component does no per-frame work of its own.
    /// </summary>
    void Start()
    {
    }

    void Update()
    {
    }

    // for init
    public void LoadServerConfig(string configServerUrl, Action<LoadServerConfigCBData> callBack)
    {
        // Ignores configServerUrl entirely; the reply is built from constants and never depends on
        // the argument.
        GL.Inst.DebugLog("DummyNetworkManager::LoadServerConfig");

        LoadServerConfigCBData loadServerConfigCBData = new LoadServerConfigCBData();
        // Result.Code 0 is the code this class uses for a reply that carries data; only Notice and
        // a missing in-game data file report 1.
        loadServerConfigCBData.Result.Code = 0;
        loadServerConfigCBData.Result.Message = string.Empty;
        loadServerConfigCBData.ServerState = 0;
        // An empty ServerUrl and a RequestTimeout of 0.0f go back to the caller as the
        // configuration, matching what the ServerUrl and RequestTimeout properties return.
        loadServerConfigCBData.ServerUrl = string.Empty;
        // NoticeType 1 together with NoticeText gives the caller a notice to show on start-up; the
        // image URL is left empty so no image is referenced.
        loadServerConfigCBData.NoticeType = 1;
        loadServerConfigCBData.NoticeImageUrl = string.Empty;
        loadServerConfigCBData.NoticeText = "Dummy Network Manager!!";
        loadServerConfigCBData.RequestTimeout = 0.0f;

        // The reply is delivered from a coroutine rather than called here, so the caller's code
        // after LoadServerConfig runs before its callback does, the same ordering a real request
        // would have.
        StartCoroutine(DoLoadServerConfigCallBack(callBack, loadServerConfigCBData));
    }

    /// <summary>
    /// Shared delay for every coroutine-delivered reply. WaitForSeconds counts scaled game time and
    /// resumes no earlier than the next frame, so in practice each reply arrives at least one frame
    /// after the request; if Time.timeScale is 0 these waits do not finish and the callbacks do not
    /// run.
    /// </summary>
    const float RESPONSE_DELAY_TIME = 0.001f;
    /// <summary>
    /// Every Do...CallBack coroutine in this class has this shape: wait RESPONSE_DELAY_TIME, then
    /// pass the already-built reply object to the callback. The reply is complete before the
    /// coroutine starts, so nothing changes it during the wait.
    /// </summary>
    IEnumerator DoLoadServerConfigCallBack(Action<LoadServerConfigCBData> callBack, LoadServerConfigCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        // A null callBack throws here inside the coroutine, where Unity logs the exception; the
        // requesting method has already returned and does not see it.
        callBack(cbData);
    }

    public void VersionCheck(MarketType mID, string clientVersion, Action<VersionCheckCBData> callBack)
    {
        // mID and clientVersion are ignored, so every client version gets the same reply
        // regardless of market or build.
        GL.Inst.DebugLog("DummyNetworkManager::VersionCheck");

        VersionCheckCBData versionCheckCBData = new VersionCheckCBData();
        versionCheckCBData.Result.Code = 0;
        versionCheckCBData.Result.Message = string.Empty;
        // SeasonType.Normal and an empty MarketURL are sent back every time, so callers never
        // receive a market link from this implementation.
        versionCheckCBData.SeasonType = SeasonType.Normal;
        versionCheckCBData.MarketURL = string.Empty;

        StartCoroutine(DoVersionCheckCallBack(callBack, versionCheckCBData));
    }

    IEnumerator DoVersionCheckCallBack(Action<VersionCheckCBData> callBack, VersionCheckCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void Login(MarketType mID, long kakaoID, string token, string phoneNumber, Action<LoginCBData> callBack)
    {
        // Ignores mID, kakaoID, token and phoneNumber; any credentials produce the same successful
        // reply.
        GL.Inst.DebugLog("DummyNetworkManager::Login");

        LoginCBData loginCBData = new LoginCBData();
        loginCBData.Result.Code = 0;
        loginCBData.Result.Message = string.Empty;
        // LoginTime is the current local time packed with DateTime.ToBinary, which keeps the
        // DateTimeKind; DateTime.FromBinary turns it back into a DateTime.
        loginCBData.LoginTime = DateTime.Now.ToBinary();
        // LogoutTime 0L together with FirstLogin, ScoreReset and TodayFirst all false gives the
        // caller a plain repeat login with no daily reward (GiftType None, GiftCount 0).
        loginCBData.LogoutTime = 0L;
        loginCBData.FirstLogin = false;
        loginCBData.ScoreReset = false;
        loginCBData.TodayFirst = false;
        loginCBData.DayCount = 0;
        loginCBData.GiftType = RewardGiftType.None;
        loginCBData.GiftCount = 0;
        // 604800 seconds is 7 × 24 × 3600; FriendList sends the same value as its ListResetTime,
        // so both replies agree.
        loginCBData.ListResetTime = 604800.0f;
        loginCBData.RemainTime = 0.0f;

        StartCoroutine(DoLoginCallBack(callBack, loginCBData));
    }

    IEnumerator DoLoginCallBack(Action<LoginCBData> callBack, LoginCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void Notice(MarketType mID, Action<NoticeCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::Notice");

        // Unlike the other replies, Notice reports Result.Code 1.
        NoticeCBData noticeCBData = new NoticeCBData();
        noticeCBData.Result.Code = 1;
        noticeCBData.Result.Message = string.Empty;
        // NoticeList is a new empty list rather than null, so a caller that iterates it gets zero
        // notices instead of a NullReferenceException.
        noticeCBData.NoticeList = new List<NoticeCBData.Notice>();

        StartCoroutine(DoNoticeCallBack(callBack, noticeCBData));
    }

    IEnumerator DoNoticeCallBack(Action<NoticeCBData> callBack, NoticeCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void Logout(long kakaoID, Action<LogoutCBData> callBack)
    {
        // Logout changes no state and ignores kakaoID; only a code-0 reply is scheduled.
        GL.Inst.DebugLog("DummyNetworkManager::Logout");

        LogoutCBData logoutCBData = new LogoutCBData();
        logoutCBData.Result.Code = 0;
        logoutCBData.Result.Message = string.Empty;

        StartCoroutine(DoLogoutCallBack(callBack, logoutCBData));
    }

    IEnumerator DoLogoutCallBack(Action<LogoutCBData> callBack, LogoutCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for Unregister
    public void Unregister(long kakaoID, Action<UnregisterCBData> callBack)
    {
        // Unregister likewise leaves player and friend data untouched and only schedules a code-0
        // reply.
        GL.Inst.DebugLog("DummyNetworkManager::Unregister");

        UnregisterCBData unregisterCBData = new UnregisterCBData();
        unregisterCBData.Result.Code = 0;
        unregisterCBData.Result.Message = string.Empty;

        StartCoroutine(DoUnregisterCallBack(callBack, unregisterCBData));
    }

    IEnumerator DoUnregisterCallBack(Action<UnregisterCBData> callBack, UnregisterCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for CommonInfo
    public void CommonInfo(Action<CommonInfoCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::CommonInfo");

        // The static game tables are rebuilt before the reply is scheduled, so they are already in
        // DM.Inst when the callback fires; each builder clears its table first, so repeated
        // CommonInfo calls replace the tables rather than appending duplicates.
        this.MakeDummyCommonInfoData();

        CommonInfoCBData commonInfoCBData = new CommonInfoCBData();
        commonInfoCBData.Result.Code = 0;
        commonInfoCBData.Result.Message = string.Empty;

        StartCoroutine(DoCommonInfoCallBack(callBack, commonInfoCBData));
    }

    IEnumerator DoCommonInfoCallBack(Action<CommonInfoCBData> callBack, CommonInfoCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for MyInfo
    public void MyInfo(PlayerData pData, Action<MyInfoCBData> callBack)
    {
        // pData is not used; every change is made on DM.Inst.PlayerData.
        GL.Inst.DebugLog("DummyNetworkManager::MyInfo");

        // If ReadPlayerDataFromFile returns false, the player data is reset to the defaults built
        // in MakeDummyMyInfoData; if it returns true, the loaded data is kept apart from the two
        // gift counts below.
        bool fileLoaded = DM.Inst.ReadPlayerDataFromFile();
        if (fileLoaded == false)
        {
            this.MakeDummyMyInfoData();
        }
        else  // 무조건 10개로 세팅 : 테스트 용
        {
            // These two counts are written only on the loaded-file branch; on the default branch
            // MakeDummyMyInfoData sets both to 0.
            DM.Inst.PlayerData.ShakeGiftCount = 10;
            DM.Inst.PlayerData.ChocoBoxGiftCount = 10;
        }

        MyInfoCBData myInfoCBData = new MyInfoCBData();
        myInfoCBData.Result.Code = 0;
        myInfoCBData.Result.Message = string.Empty;

        StartCoroutine(DoMyInfoCallBack(callBack, myInfoCBData));
    }

    IEnumerator DoMyInfoCallBack(Action<MyInfoCBData> callBack, MyInfoCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for SaveMyInfo
    public void SaveMyInfo(PlayerData pData, Action<SaveMyInfoCBData> callBack)
    {
        // Nothing is saved and pData is ignored.
        GL.Inst.DebugLog("DummyNetworkManager::SaveMyInfo");

        SaveMyInfoCBData saveMyInfoCBData = new SaveMyInfoCBData();
        saveMyInfoCBData.Result.Code = 0;
        saveMyInfoCBData.Result.Message = string.Empty;
        saveMyInfoCBData.ScoreReset = false;

        // The callback is invoked directly, before SaveMyInfo returns, so any caller code placed
        // after the call runs after the callback has finished, not before it as with the
        // coroutine-delivered replies.
        callBack(saveMyInfoCBData);
    }

    // for SaveUpdateMyInfo
    public void SaveUpdateMyInfo(PlayerData pData, Action<SaveUpdateMyInfoCBData> callBack)
    {
        // Same reply as SaveMyInfo, with ScoreReset false, but delivered through a coroutine, so
        // unlike SaveMyInfo the callback runs on a later frame.
        GL.Inst.DebugLog("DummyNetworkManager::SaveUpdateMyInfo");

        SaveUpdateMyInfoCBData saveUpdateMyInfoCBData = new SaveUpdateMyInfoCBData();
        saveUpdateMyInfoCBData.Result.Code = 0;
        saveUpdateMyInfoCBData.Result.Message = string.Empty;
        saveUpdateMyInfoCBData.ScoreReset = false;

        StartCoroutine(DoSaveUpdateMyInfoCallBack(callBack, saveUpdateMyInfoCBData));
    }

    IEnumerator DoSaveUpdateMyInfoCallBack(Action<SaveUpdateMyInfoCBData> callBack, SaveUpdateMyInfoCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void EventInfo(MarketType mID, Action<EventInfoCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::EventInfo");

        // Rebuilds DM.Inst's event table before the reply is scheduled; mID is ignored, so every
        // market gets the same events.
        this.MakeDummyEventInfoData();

        EventInfoCBData eventInfoCBData = new EventInfoCBData();
        eventInfoCBData.Result.Code = 0;
        eventInfoCBData.Result.Message = string.Empty;

        StartCoroutine(DoEventInfoCallBack(callBack, eventInfoCBData));
    }

    IEnumerator DoEventInfoCallBack(Action<EventInfoCBData> callBack, EventInfoCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void GoodsEventList(MarketType mID, long kakaoID, Action<GoodsEventListCBData> callBack)
    {
        // Sends an empty code-0 reply and touches no goods event data in DM.Inst.
        GL.Inst.DebugLog("DummyNetworkManager::GoodsEventList");

        GoodsEventListCBData goodsEventListCBData = new GoodsEventListCBData();
        goodsEventListCBData.Result.Code = 0;
        goodsEventListCBData.Result.Message = string.Empty;

        StartCoroutine(DoGoodsEventListCallBack(callBack, goodsEventListCBData));
    }

    IEnumerator DoGoodsEventListCallBack(Action<GoodsEventListCBData> callBack, GoodsEventListCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for FriendList
    public void FriendList(PlayerData pData, Action<FriendListCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::FriendList");

        // Only the FriendData objects stored as values are modified, not the dictionary itself, so
        // changing them while enumerating Values is allowed.
        foreach (FriendData fData in pData.AppFriendDict.Values)
        {
            // Level, Score and LastScore are zeroed and both flags cleared for every app friend,
            // so every friend reaches the sorts below with equal scores.
            fData.Level = 0;
            fData.Score = 0;
            fData.LastScore = 0;
            fData.HeartResetSec = 0.0f;
            // Works out to about 60 seconds, the length of one minute; DateTime.Now is read twice,
            // so the exact result can differ slightly from 60.0.
            fData.GiftResetSec = (float)(DateTime.Now.AddMinutes(1.0f) - DateTime.Now).TotalSeconds;
            // Stamped with the current local time in DateTime.ToBinary form, the same encoding
            // used for LoginTime.
            fData.GiftUpdatedTime = DateTime.Now.ToBinary();
            fData.MsgBlocked = false;
            fData.Unregisterd = false;
        }

        // The sorts run after the fields are reset so that the sorted lists are built from the new
        // values; sorting first would order friends by the scores they held before this call.
        pData.SortFriendScoreList();
        pData.SortFriendLastScoreList();

        FriendListCBData fListCBData = new FriendListCBData();
        fListCBData.Result.Code = 0;
        fListCBData.Result.Message = string.Empty;
        // ListResetTime matches Login's 604800 seconds, and ListElapsedTime 0.0f presents the list
        // period as just started.
        fListCBData.ListResetTime = 604800.0f;
        fListCBData.ListElapsedTime = 0.0f;
        // ServerTime is this device's local clock, packed with ToBinary.
        fListCBData.ServerTime = DateTime.Now.ToBinary();

        StartCoroutine(DoFriendListCallBack(callBack, fListCBData));
    }

    IEnumerator DoFriendListCallBack(Action<FriendListCBData> callBack, FriendListCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for HeartFriendList
    public void HeartFriendList(PlayerData pData, Action<HeartFriendListCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::HeartFriendList");

        foreach (FriendData fData in pData.AppFriendDict.Values)
        {
            // UnityEngine.Random.Range with int arguments excludes its upper bound, so each
            // HeartScore falls in 1 to 9999.
            fData.HeartScore = UnityEngine.Random.Range(1, 10000);
            fData.Unregisterd = false;
        }

        // Sorting comes after the scores are assigned so the heart list reflects the random
        // values.
        pData.SortFriendHeartList();

        HeartFriendListCBData hfListCBData = new HeartFriendListCBData();
        hfListCBData.Result.Code = 0;
        hfListCBData.Result.Message = string.Empty;

        StartCoroutine(DoHeartFriendListCallBack(callBack, hfListCBData));
    }

    IEnumerator DoHeartFriendListCallBack(Action<HeartFriendListCBData> callBack, HeartFriendListCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for InviteList
    public void InviteList(PlayerData pData, Action<InviteListCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::InviteList");

        // Walks FriendDict, not the AppFriendDict used by FriendList and HeartFriendList, and
        // leaves every entry with an InviteResetSec of 0.0f.
        foreach (FriendData fData in pData.FriendDict.Values)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                fData.InviteResetSec = 0.0f;
            }
            else
            {
                fData.InviteResetSec = 0.0f;
            }
            // Every friend gets the same current-time stamp, in DateTime.ToBinary form.
            fData.InviteUpdatedTime = DateTime.Now.ToBinary();
        }

        InviteListCBData inviteCBData = new InviteListCBData();
        inviteCBData.Result.Code = 0;
        inviteCBData.Result.Message = string.Empty;

        StartCoroutine(DoInviteListCallBack(callBack, inviteCBData));
    }

    IEnumerator DoInviteListCallBack(Action<InviteListCBData> callBack, InviteListCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for GiftMessageList
    public void GiftMessageList(PlayerData pData, Action<GiftMessageListCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::GiftMessageList");

        // Clearing first is what allows the Add calls below to use MessageID values 0, 1, 2 and so
        // on: Dictionary.Add throws ArgumentException on a key already present, so messages left
        // from an earlier call would collide.
        pData.GiftMessageDict.Clear();

        GiftMessageData newData = null;
        // Range(0, 101) yields 0 to 100 inclusive, so the gift list can come back empty; with
        // maxCount 0 the loop body never runs.
        int maxCount = UnityEngine.Random.Range(0, 101);
        for (int i = 0; i < maxCount; ++i)
        {
            newData = new GiftMessageData();
            newData.MessageID = i;
            // SenderID is always MessageID + 1, for example message 0 from sender 1 and message 41
            // from sender 42.
            newData.SenderID = i + 1;
            // Range(0, 6) gives 0 to 5, which is cast to GiftMessageType; an enum cast does not
            // check that the enum defines the value.
            newData.GiftType = (GiftMessageType)UnityEngine.Random.Range(0, 6);
            newData.GiftCount = 1;
            // Every generated message has a GiftCount of 1, a HeartScore of 100 and an ExpireTime
            // of 0.0f; only the type varies.
            newData.HeartScore = 100;
            newData.ExpireTime = 0.0f;

            pData.GiftMessageDict.Add(newData.MessageID, newData);
        }

        GiftMessageListCBData gmListCBData = new GiftMessageListCBData();
        gmListCBData.Result.Code = 0;
        gmListCBData.Result.Message = string.Empty;

        StartCoroutine(DoGiftMessageListCallBack(callBack, gmListCBData));
    }

    IEnumerator DoGiftMessageListCallBack(Action<GiftMessageListCBData> callBack, GiftMessageListCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for ShopItemList
    public void ShopItemList(ShopItemType itemType, Action<ShopItemListCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::ShopItemList");

        // Stays null for an itemType that no case below handles; in that case no list is changed,
        // yet the reply still reports code 0.
        List<ShopItemData> itemList = null;
        switch (itemType)
        {
            case ShopItemType.Cacao:
                {
                    // The list returned by DM.Inst.GetShopItemList is cleared and then filled in
                    // place, so each call replaces that type's catalogue instead of appending to
                    // it.
                    itemList = DM.Inst.GetShopItemList(ShopItemType.Cacao);
                    itemList.Clear();

                    itemList.Add(new ShopItemData("cacao_10", ShopItemType.Cacao, ShopPaymentType.Cash, 0, 10, 1100, 0));
                    itemList.Add(new ShopItemData("cacao_35", ShopItemType.Cacao, ShopPaymentType.Cash, 1, 35, 2900, 0));
                    itemList.Add(new ShopItemData("cacao_60", ShopItemType.Cacao, ShopPaymentType.Cash, 2, 60, 4900, 0));
                    itemList.Add(new ShopItemData("cacao_130", ShopItemType.Cacao, ShopPaymentType.Cash, 3, 130, 9900, 0));
                    itemList.Add(new ShopItemData("cacao_420", ShopItemType.Cacao, ShopPaymentType.Cash, 4, 420, 29000, 0));
                    itemList.Add(new ShopItemData("cacao_750", ShopItemType.Cacao, ShopPaymentType.Cash, 5, 750, 49000, 0));

                    // Runs only after every entry has been added, because CalcBonusRate takes the
                    // first entry as its base and compares each later entry with it.
                    this.CalcBonusRate(itemList);
                }
                break;
            case ShopItemType.Choco:
                {
                    itemList = DM.Inst.GetShopItemList(ShopItemType.Choco);
                    itemList.Clear();

                    // The Choco catalogue has five packages against Cacao's six and uses the same
                    // five PaymentCount values, so each Choco package is the Cacao package at the
                    // same position with ten times the ItemCount.
                    itemList.Add(new ShopItemData("choco_100", ShopItemType.Choco, ShopPaymentType.Cash, 0, 100, 1100, 0));
                    itemList.Add(new ShopItemData("choco_350", ShopItemType.Choco, ShopPaymentType.Cash, 1, 350, 2900, 0));
                    itemList.Add(new ShopItemData("choco_650", ShopItemType.Choco, ShopPaymentType.Cash, 2, 650, 4900, 0));
                    itemList.Add(new ShopItemData("choco_1400", ShopItemType.Choco, ShopPaymentType.Cash, 3, 1400, 9900, 0));
                    itemList.Add(new ShopItemData("choco_4500", ShopItemType.Choco, ShopPaymentType.Cash, 4, 4500, 29000, 0));

                    this.CalcBonusRate(itemList);
                }
                break;
            case ShopItemType.Shake:
                {
                    itemList = DM.Inst.GetShopItemList(ShopItemType.Shake);
                    itemList.Clear();

                    // Shake items have an empty first argument and ShopPaymentType.Cacao instead
                    // of Cash, unlike the four other catalogues.
                    itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 0, 1, 2, 0));
                    itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 1, 3, 5, 0));
                    itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 2, 7, 10, 0));
                    itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 2, 11, 15, 0));
                    itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 2, 16, 20, 0));

                    this.CalcBonusRate(itemList);
                }
                break;
            case ShopItemType.CacaoUSD:
                {
                    itemList = DM.Inst.GetShopItemList(ShopItemType.CacaoUSD);
                    itemList.Clear();

                    // The USD catalogues reuse the Cacao and Choco identifier strings and item
                    // counts with different prices, so the bonus rates CalcBonusRate derives for
                    // them differ from the local-price lists.
                    itemList.Add(new ShopItemData("cacao_10", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 0, 10, 99, 0));
                    itemList.Add(new ShopItemData("cacao_35", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 1, 35, 299, 0));
                    itemList.Add(new ShopItemData("cacao_60", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 2, 60, 499, 0));
                    itemList.Add(new ShopItemData("cacao_130", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 3, 130, 899, 0));
                    itemList.Add(new ShopItemData("cacao_420", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 4, 420, 2599, 0));
                    itemList.Add(new ShopItemData("cacao_750", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 5, 750, 4499, 0));

                    this.CalcBonusRate(itemList);
                }
                break;
            case ShopItemType.ChocoUSD:
                {
                    itemList = DM.Inst.GetShopItemList(ShopItemType.ChocoUSD);
                    itemList.Clear();

                    itemList.Add(new ShopItemData("choco_100", ShopItemType.ChocoUSD, ShopPaymentType.Cash, 0, 100, 99, 0));
                    itemList.Add(new ShopItemData("choco_350", ShopItemType.ChocoUSD, ShopPaymentType.Cash, 1, 350, 299, 0));
                    itemList.Add(new ShopItemData("choco_650", ShopItemType.ChocoUSD, ShopPaymentType.Cash, 2, 650, 499, 0));
                    itemList.Add(new ShopItemData("choco_1400", ShopItemType.ChocoUSD, ShopPaymentType.Cash, 3, 1400, 899, 0));
                    itemList.Add(new ShopItemData("choco_4500", ShopItemType.ChocoUSD, ShopPaymentType.Cash, 4, 4500, 2599, 0));

                    this.CalcBonusRate(itemList);
                }
                break;
        }

        ShopItemListCBData shopItemListCBData = new ShopItemListCBData();
        shopItemListCBData.Result.Code = 0;
        shopItemListCBData.Result.Message = string.Empty;

        StartCoroutine(DoShopItemListCallBack(callBack, shopItemListCBData));
    }

    IEnumerator DoShopItemListCallBack(Action<ShopItemListCBData> callBack, ShopItemListCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for ThemeShopItemList
    public void ThemeShopItemList(Action<ThemeShopItemListCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::ThemeShopItemList");

        // Clearing first keeps repeated calls from stacking a second copy of every theme entry.
        DM.Inst.ClearThemeShopItemData();

        // Four Castle themes are added and then five Coin themes; the first constructor argument
        // counts up from 0 within each ThemeType.
        DM.Inst.AddThemeShopItemData(ThemeType.Castle, new ThemeShopItemData(0, 0, 0, 0, 1, "Choco Castle", " The basic theme made out of sweet chocolate\n  - 9 different basic collection sets will be dropped."));
        DM.Inst.AddThemeShopItemData(ThemeType.Castle, new ThemeShopItemData(1, 10000, 100, 10, 2, "Christmas Castle", " Holy and silent Christmas theme\n  - When you purchase this, the Christmas collection set will be dropped."));
        DM.Inst.AddThemeShopItemData(ThemeType.Castle, new ThemeShopItemData(2, 20000, 200, 20, 3, "Cookie Castle", " Crispy cookie theme\n  - When you purchase this, the Cookie collection set will be dropped."));
        DM.Inst.AddThemeShopItemData(ThemeType.Castle, new ThemeShopItemData(3, 30000, 300, 30, 4, "Candy Mine", " Candy mine theme packed with Gold, Silver and Jewelry\n  - When you purchase this, Candy mine collection will be dropped."));

        DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(0, 0, 0, 1, 1, "선물용 초콜릿", "달콤한 밀크초콜릿 모음이에요.\n  - 기본 코인"));
        DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(1, 0, 0, 1, 0, "크리스마스 초콜릿", "연말에 어울리는 초콜릿 모음이에요.\n  - 크리스마스 이벤트 선물"));
        DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(2, 0, 10, 10, 2, "크리스마스 초콜릿 2", "좀 더 고급스럽게 포장해 보았어요.\n  - 무게 80%"));
        DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(3, 0, 20, 20, 3, "벨기에식 쿠키", "버터를 듬뿍 넣은 쿠키 모음이에요.\n  - 무게 80%"));
        DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(4, 0, 30, 30, 4, "광산 캔디", "광산 모음이에요.\n  - 무게 80%"));

        ThemeShopItemListCBData themeShopItemListCBData = new ThemeShopItemListCBData();
        themeShopItemListCBData.Result.Code = 0;
        themeShopItemListCBData.Result.Message = string.Empty;

        StartCoroutine(DoThemeShopItemListCallBack(callBack, themeShopItemListCBData));
    }

    IEnumerator DoThemeShopItemListCallBack(Action<ThemeShopItemListCBData> callBack, ThemeShopItemListCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for SendGiftMessage
    public void SendGiftMessage(long senderID, long receiverID, GiftMessageType msgType, Action<SendGiftCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::SendGiftMessage");

        // A fixed reply whatever the sender, receiver or msgType: GiftResetTime 3600.0f and
        // GiftLeftCount 10, with no friend or message data touched.
        SendGiftCBData sendGiftCBData = new SendGiftCBData();
        sendGiftCBData.Result.Code = 0;
        sendGiftCBData.Result.Message = string.Empty;
        sendGiftCBData.GiftResetTime = 3600.0f;
        sendGiftCBData.GiftLeftCount = 10;

        StartCoroutine(DoSendGiftMessageCallBack(callBack, sendGiftCBData));
    }

    IEnumerator DoSendGiftMessageCallBack(Action<SendGiftCBData> callBack, SendGiftCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for SendInviteMessage
    public void SendInviteMessage(long senderID, long receiverID, Action<SendInviteCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::SendInviteMessage");

        SendInviteCBData sendInviteCBData = new SendInviteCBData();
        sendInviteCBData.Result.Code = 0;
        sendInviteCBData.Result.Message = string.Empty;
        // The invite reward is always RewardGiftType.Choco with a GiftCount of 10.
        sendInviteCBData.GiftType = RewardGiftType.Choco;
        sendInviteCBData.GiftCount = 10;
        // Seven days in seconds, about 604800 (the same figure as Login's ListResetTime); the two
        // DateTime.Now reads can shift the result slightly.
        sendInviteCBData.InviteResetTime = (float)(DateTime.Now.AddDays(7.0f) - DateTime.Now).TotalSeconds;
        // Range(1, 11) gives an InviteCount of 1 to 10 that changes from call to call.
        sendInviteCBData.InviteCount = UnityEngine.Random.Range(1, 11);

        StartCoroutine(DoSendInviteMessageCallBack(callBack, sendInviteCBData));
    }

    IEnumerator DoSendInviteMessageCallBack(Action<SendInviteCBData> callBack, SendInviteCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for ReceiveGiftMessage
    public void ReceiveGiftMessage(long kakaoID, long[] messageIDs, Action<ReceiveGiftCBData> callBack)
    {
        // messageIDs is ignored and GiftMessageDict is not touched, so received messages stay in
        // the player's list until the next GiftMessageList call clears it.
        GL.Inst.DebugLog("DummyNetworkManager::ReceiveGiftMessage");

        ReceiveGiftCBData receiveGiftCBData = new ReceiveGiftCBData();
        receiveGiftCBData.Result.Code = 0;
        receiveGiftCBData.Result.Message = string.Empty;

        StartCoroutine(DoReceiveGiftMessageCallBack(callBack, receiveGiftCBData));
    }

    IEnumerator DoReceiveGiftMessageCallBack(Action<ReceiveGiftCBData> callBack, ReceiveGiftCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for BuyShopItem
    public void BuyShopItem(long kakaoID, ShopItemType itemType, int packageID, Action<BuyShopItemCBData> callBack)
    {
        // Neither the item, the package nor any currency is changed and no log line is written;
        // only a code-0 reply is scheduled.
        BuyShopItemCBData buyShopItemCBData = new BuyShopItemCBData();
        buyShopItemCBData.Result.Code = 0;
        buyShopItemCBData.Result.Message = string.Empty;

        StartCoroutine(DoBuyShopItemCallBack(callBack, buyShopItemCBData));
    }

    IEnumerator DoBuyShopItemCallBack(Action<BuyShopItemCBData> callBack, BuyShopItemCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for BuyThemeShopItem
    public void BuyThemeShopItem(long kakaoID, ThemeType themeType, int themeItemType, Action<BuyThemeShopItemCBData> callBack)
    {
        // Like BuyShopItem, leaves theme ownership unchanged and writes no log line.
        BuyThemeShopItemCBData buyThemeShopItemCBData = new BuyThemeShopItemCBData();
        buyThemeShopItemCBData.Result.Code = 0;
        buyThemeShopItemCBData.Result.Message = string.Empty;

        StartCoroutine(DoBuyThemeShopItemCallBack(callBack, buyThemeShopItemCBData));
    }

    IEnumerator DoBuyThemeShopItemCallBack(Action<BuyThemeShopItemCBData> callBack, BuyThemeShopItemCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for WholeRankingList
    public void WholeRankingList(long kakaoID, Action<WholeRankingListCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::WholeRankingList");

        WholeRankingListCBData wholeRankingListCBData = new WholeRankingListCBData();
        wholeRankingListCBData.Result.Code = 0;
        wholeRankingListCBData.Result.Message = string.Empty;
        // MyTotalScore and MyRanking are drawn independently from 1 to 999999, so neither is
        // consistent with the other or with the list built below.
        wholeRankingListCBData.MyTotalScore = UnityEngine.Random.Range(1, 1000000);
        wholeRankingListCBData.MyRanking = UnityEngine.Random.Range(1, 1000000);
        wholeRankingListCBData.RankingList = new List<WholeRankingListCBData.RankingData>();

        // Assigning fields of this local before it has been given a value compiles only because
        // RankingData is a struct, and the struct must have every field assigned before it is
        // passed to Add. Add then stores a copy, so reusing the one variable across iterations
        // gives 100 separate entries.
        WholeRankingListCBData.RankingData rankingData;
        // Builds exactly 100 entries: KakaoID 0 to 99 with Ranking one higher, so entry 0 is
        // "NickName0" ranked 1 and entry 99 is "NickName99" ranked 100, all with zero Level,
        // TotalScore and Exp.
        for (int i = 0; i < 100; ++i)
        {
            rankingData.KakaoID = i;
            rankingData.NickName = "NickName" + i;
            rankingData.Level = 0;
            rankingData.TotalScore = 0;
            rankingData.Exp = 0;
            rankingData.Ranking = i + 1;
            wholeRankingListCBData.RankingList.Add(rankingData);
        }

        StartCoroutine(DoWholeRankingListCallBack(callBack, wholeRankingListCBData));
    }

    IEnumerator DoWholeRankingListCallBack(Action<WholeRankingListCBData> callBack, WholeRankingListCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for InGameData
    public void InGameData(long kakaoID, Action<InGameDataCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::InGameData");

        // Reads the saved game blob for this kakaoID through DM.Inst; a null result means there is
        // nothing to return.
        byte[] gData = DM.Inst.ReadInGameDataFromFile(kakaoID);

        InGameDataCBData inGameDataInfoCBData = new InGameDataCBData();
        // A null read yields Result.Code 1 with null GameData; any non-null array, even an empty
        // one, yields code 0 with that array.
        if (gData == null)
        {
            inGameDataInfoCBData.Result.Code = 1;
            inGameDataInfoCBData.Result.Message = string.Empty;
            inGameDataInfoCBData.GameData = null;
        }
        else
        {
            inGameDataInfoCBData.Result.Code = 0;
            inGameDataInfoCBData.Result.Message = string.Empty;
            inGameDataInfoCBData.GameData = gData;
        }

        // Called synchronously, so the callback has run by the time InGameData returns.
        callBack(inGameDataInfoCBData);
    }

    // for SaveInGameData
    public void SaveInGameData(long kakaoID, byte[] gameData, Action<SaveInGameDataCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::SaveInGameData");

        // Writes gameData through DM.Inst, the same store InGameData reads from, so a later
        // InGameData call with this kakaoID returns this data.
        DM.Inst.SaveInGameDataToFile(kakaoID, gameData);

        SaveInGameDataCBData saveInGameDataInfoCBData = new SaveInGameDataCBData();
        saveInGameDataInfoCBData.Result.Code = 0;
        saveInGameDataInfoCBData.Result.Message = string.Empty;

        // Called synchronously, like SaveMyInfo and InGameData.
        callBack(saveInGameDataInfoCBData);
    }

    // for SendHeartScore
    public void SendHeartScore(long kakaoID, int heartScore, long[] friendKakaoIDs, Action<SendHeartScoreCBData> callBack)
    {
        // heartScore and friendKakaoIDs are ignored and no friend data changes; only a code-0
        // reply is scheduled.
        SendHeartScoreCBData sendHeartScoreInfoCBData = new SendHeartScoreCBData();
        sendHeartScoreInfoCBData.Result.Code = 0;
        sendHeartScoreInfoCBData.Result.Message = string.Empty;

        StartCoroutine(DoSendHeartScoreCallBack(callBack, sendHeartScoreInfoCBData));
    }

    IEnumerator DoSendHeartScoreCallBack(Action<SendHeartScoreCBData> callBack, SendHeartScoreCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for InGameRanking
    public void InGameRanking(Dictionary<long, FriendData> rankDict, Action<InGameRankingCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::InGameRanking");

        // Overwrites Score on the FriendData objects in the dictionary the caller passed, with
        // values from 1 to 999; unlike FriendList, nothing is sorted afterwards.
        foreach (FriendData fData in rankDict.Values)
        {
            fData.Score = UnityEngine.Random.Range(1, 1000);
        }

        InGameRankingCBData inGameRankingCBData = new InGameRankingCBData();
        inGameRankingCBData.Result.Code = 0;
        inGameRankingCBData.Result.Message = string.Empty;

        StartCoroutine(DoInGameRankingCallBack(callBack, inGameRankingCBData));
    }

    IEnumerator DoInGameRankingCallBack(Action<InGameRankingCBData> callBack, InGameRankingCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void GoodsItemDrop(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemDropCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::GoodsItemDrop");

        currGoodsEventData.MyItemCount = currGoodsEventData.MyItemCount;
        // ItemMaxCount 10 and GoodsLeftCount 2100 are written onto the caller's GoodsEventData by
        // every Goods method in this class, so after any of them those two fields hold these
        // values.
        currGoodsEventData.ItemMaxCount = 10;
        currGoodsEventData.GoodsLeftCount = 2100;

        GoodsItemDropCBData infoCBData = new GoodsItemDropCBData();
        infoCBData.Result.Code = 0;
        infoCBData.Result.Message = string.Empty;
        // IsItemDrop is always true, so every drop request reports a drop.
        infoCBData.IsItemDrop = true;

        StartCoroutine(DoGoodsItemDropCallBack(callBack, infoCBData));
    }

    IEnumerator DoGoodsItemDropCallBack(Action<GoodsItemDropCBData> callBack, GoodsItemDropCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void GoodsItemGain(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemGainCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::GoodsItemGain");

        // The cap uses the ItemMaxCount held before this call, because the assignment of 10 comes
        // on the next line. With MyItemCount 9 and ItemMaxCount 10 the result is 10; with
        // MyItemCount 10 it stays 10; if ItemMaxCount was 0 the result is 0.
        currGoodsEventData.MyItemCount = Mathf.Min(currGoodsEventData.MyItemCount + 1, currGoodsEventData.ItemMaxCount);
        currGoodsEventData.ItemMaxCount = 10;
        currGoodsEventData.GoodsLeftCount = 2100;

        GoodsItemGainCBData infoCBData = new GoodsItemGainCBData();
        infoCBData.Result.Code = 0;
        infoCBData.Result.Message = string.Empty;

        StartCoroutine(DoGoodsItemGainCallBack(callBack, infoCBData));
    }

    IEnumerator DoGoodsItemGainCallBack(Action<GoodsItemGainCBData> callBack, GoodsItemGainCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void GoodsItemExchange(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemExchangeCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::GoodsItemExchange");

        // The count is set to the previous ItemMaxCount before the maximum is reset to 10, so
        // after a call where the old maximum was 10 the player holds 10.
        currGoodsEventData.MyItemCount = currGoodsEventData.ItemMaxCount;
        currGoodsEventData.ItemMaxCount = 10;
        currGoodsEventData.GoodsLeftCount = 2100;

        // The state becomes Exchanged, and GiftData and GiftDescription are cleared so no gift
        // detail remains on the object.
        currGoodsEventData.MyItemState = GoodsItemState.Exchanged;
        currGoodsEventData.GiftData = null;
        currGoodsEventData.GiftDescription = string.Empty;

        GoodsItemExchangeCBData infoCBData = new GoodsItemExchangeCBData();
        infoCBData.Result.Code = 0;
        infoCBData.Result.Message = string.Empty;

        StartCoroutine(DoGoodsItemExchangeCallBack(callBack, infoCBData));
    }

    IEnumerator DoGoodsItemExchangeCallBack(Action<GoodsItemExchangeCBData> callBack, GoodsItemExchangeCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void GoodsItemInfo(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemInfoCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::GoodsItemInfo");

        // Same count and limit updates as GoodsItemExchange, but MyItemState keeps its current
        // value rather than being set to Exchanged.
        currGoodsEventData.MyItemCount = currGoodsEventData.ItemMaxCount;
        currGoodsEventData.ItemMaxCount = 10;
        currGoodsEventData.GoodsLeftCount = 2100;

        currGoodsEventData.MyItemState = currGoodsEventData.MyItemState;
        currGoodsEventData.GiftData = null;
        currGoodsEventData.GiftDescription = string.Empty;

        GoodsItemInfoCBData infoCBData = new GoodsItemInfoCBData();
        infoCBData.Result.Code = 0;
        infoCBData.Result.Message = string.Empty;

        StartCoroutine(DoGoodsItemInfoCallBack(callBack, infoCBData));
    }

    IEnumerator DoGoodsItemInfoCallBack(Action<GoodsItemInfoCBData> callBack, GoodsItemInfoCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    public void GoodsSendGift(long kakaoID, long friendKakaoID, GoodsEventData currGoodsEventData, Action<GoodsSendGiftCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::GoodsSendGift");

        // The guard keeps MyItemCount from going below 0: 3 becomes 2, but 0 stays 0.
        if (currGoodsEventData.MyItemCount > 0)
        {
            currGoodsEventData.MyItemCount--;
        }
        currGoodsEventData.ItemMaxCount = 10;
        currGoodsEventData.GoodsLeftCount = 2100;

        // Sending a gift always sets the state back to Collecting, whatever it was before.
        currGoodsEventData.MyItemState = GoodsItemState.Collecting;

        GoodsSendGiftCBData infoCBData = new GoodsSendGiftCBData();
        infoCBData.Result.Code = 0;
        infoCBData.Result.Message = string.Empty;

        StartCoroutine(DoGoodsSendGiftCallBack(callBack, infoCBData));
    }

    IEnumerator DoGoodsSendGiftCallBack(Action<GoodsSendGiftCBData> callBack, GoodsSendGiftCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for BuyGoogleInAppItem
    public void BuyGoogleInAppItem(MarketType mID, long kakaoID, Dictionary<string, object> receiptDict, Action<BuyGoogleInAppItemCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::BuyGoogleInAppItem");

        BuyGoogleInAppItemCBData buyIAPCBData = new BuyGoogleInAppItemCBData();
        buyIAPCBData.Result.Code = 0;
        buyIAPCBData.Result.Message = string.Empty;

        // The product ID is read through a nested path: the "signeddata" string in receiptDict is
        // parsed as JSON, and the code takes the first element of its "orders" list as a
        // dictionary and reads that element's "productId" string. For example, signeddata
        // {"orders":[{"productId":"cacao_10"}]} gives ProductID "cacao_10".
        string signedData = JsonUtil.GetStringValue(receiptDict, "signeddata");
        Dictionary<string, object> signedDataDict = JsonUtil.JsonDeserialize(signedData);
        // This expects "orders" to hold at least one object whose "productId" is a string; the
        // indexer and the casts throw if those shapes are not present, before any reply is
        // scheduled.
        buyIAPCBData.ProductID = (string)((Dictionary<string, object>)JsonUtil.GetListValue(signedDataDict, "orders")[0])["productId"];

        StartCoroutine(DoBuyGoogleInAppItemCallBack(callBack, buyIAPCBData));
    }

    IEnumerator DoBuyGoogleInAppItemCallBack(Action<BuyGoogleInAppItemCBData> callBack, BuyGoogleInAppItemCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    // for BuyAppleInAppItem
    public void BuyAppleInAppItem(MarketType mID, long kakaoID, AppleSandBoxType sandBoxType, StoreKitTransaction transactionData, Action<BuyAppleInAppItemCBData> callBack)
    {
        GL.Inst.DebugLog("DummyNetworkManager::BuyAppleInAppItem");

        BuyAppleInAppItemCBData buyIAPCBData = new BuyAppleInAppItemCBData();
        buyIAPCBData.Result.Code = 0;
        buyIAPCBData.Result.Message = string.Empty;
        // The product identifier is copied from the transaction, and sandBoxType, mID and kakaoID
        // are ignored, so the reply names whatever product the caller's transaction names.
        buyIAPCBData.ProductID = transactionData.productIdentifier;

        StartCoroutine(DoBuyAppleInAppItemCallBack(callBack, buyIAPCBData));
    }

    IEnumerator DoBuyAppleInAppItemCallBack(Action<BuyAppleInAppItemCBData> callBack, BuyAppleInAppItemCBData cbData)
    {
        yield return new WaitForSeconds(RESPONSE_DELAY_TIME);

        callBack(cbData);
    }

    /// <summary>
    /// Sets timing fields on PlayerData and two fixed IDs on ConfigData, then rebuilds the choco
    /// box, coin, combo and collection tables; each builder clears its own table first, so calling
    /// this again replaces rather than appends.
    /// </summary>
    private void MakeDummyCommonInfoData()
    {
        // The three timing fields take whatever PlayerData.SetSkill returns for the given
        // arguments, so they depend on the player data that is loaded when CommonInfo runs.
        DM.Inst.PlayerData.CoinRegenTime = DM.Inst.PlayerData.SetSkill(0);
        DM.Inst.PlayerData.InGameCoinRegenTime = DM.Inst.PlayerData.SetSkill(999);
        DM.Inst.PlayerData.HeartTime = DM.Inst.PlayerData.SetSkill(13);

        // Fixed account IDs written into ConfigData on every CommonInfo call.
        DM.Inst.ConfigData.GMKakaoID = 9998L;
        DM.Inst.ConfigData.RankRewardKakaoID = 999L;

        MakeDummyChocoBoxData();
        MakeDummyCoinData();
        MakeDummyComboData();
        MakeDummyCollectionData();
    }

    private void MakeDummyChocoBoxData()
    {
        // Clearing first means a second call replaces the table instead of doubling it.
        DM.Inst.ClearChocoBoxData();

        // A new ChocoBoxData is created before each entry, so no two entries in the table are the
        // same object.
        ChocoBoxData chocoBoxData = new ChocoBoxData();
        /// 컬렉션
        chocoBoxData.Type = ChocoBoxOpenType.CollectionSet;
        // The thirteen non-red entries' Probability values add up to 100
        // (10+10+10+5+10+10+10+5+5+3+2+10+10), and the four RedBox entries below add up to 100 on
        // their own (30+15+5+50).
        chocoBoxData.Probability = 10;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        /// 보너스 경험치	
        chocoBoxData.Type = ChocoBoxOpenType.GetExp25;
        chocoBoxData.Probability = 10;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.GetExp50;
        chocoBoxData.Probability = 10;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.GetExp100;
        chocoBoxData.Probability = 5;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        /// 보너스 초콜릿
        chocoBoxData.Type = ChocoBoxOpenType.CenterDropChoco;
        chocoBoxData.Probability = 10;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.GetChoco100;
        chocoBoxData.Probability = 10;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.GetChoco200;
        chocoBoxData.Probability = 10;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.GetChoco300;
        chocoBoxData.Probability = 5;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        /// 보너스 캐쉬
        chocoBoxData.Type = ChocoBoxOpenType.GetCash1;
        chocoBoxData.Probability = 5;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.GetCash3;
        chocoBoxData.Probability = 3;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.GetCash5;
        chocoBoxData.Probability = 2;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        /// 보너스 쉐이크
        chocoBoxData.Type = ChocoBoxOpenType.GetCashShake;
        chocoBoxData.Probability = 10;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.TotalEvent;
        chocoBoxData.Probability = 10;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        /// 레드박스(초초박스)
        chocoBoxData.Type = ChocoBoxOpenType.RedBoxGetCash3;
        chocoBoxData.Probability = 30;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.RedBoxGetCash5;
        chocoBoxData.Probability = 15;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.RedBoxGetCash10;
        chocoBoxData.Probability = 5;
        DM.Inst.AddChocoBoxData(chocoBoxData);
        chocoBoxData = new ChocoBoxData();
        chocoBoxData.Type = ChocoBoxOpenType.RedBoxGetCashShake3;
        chocoBoxData.Probability = 50;
        DM.Inst.AddChocoBoxData(chocoBoxData);
    }

    private void MakeDummyCoinData()
    {
        // Clears the coin table before the sixteen entries below are added, so repeated CommonInfo
        // calls don't accumulate coins.
        DM.Inst.ClearCoinData();

        CoinData coinData = new CoinData();
        coinData.Type = CoinType.Basic;
        // For the four Basic types, RegenCount and Score scale together: 1/10, 2/20, 5/50, 10/100;
        // every coin in the table has a HeartGauge of 0.01f.
        coinData.RegenCount = 1;
        coinData.Score = 10;
        coinData.Exp = 1;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 100;
        DM.Inst.AddCoinData(coinData);
        coinData = new CoinData();
        coinData.Type = CoinType.Basicx2;
        coinData.RegenCount = 2;
        coinData.Score = 20;
        coinData.Exp = 1;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 25;
        DM.Inst.AddCoinData(coinData);
        coinData = new CoinData();
        coinData.Type = CoinType.Basicx5;
        coinData.RegenCount = 5;
        coinData.Score = 50;
        coinData.Exp = 5;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 20;
        DM.Inst.AddCoinData(coinData);
        coinData = new CoinData();
        coinData.Type = CoinType.Basicx10;
        coinData.RegenCount = 10;
        coinData.Score = 100;
        coinData.Exp = 10;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 20;
        DM.Inst.AddCoinData(coinData);
        coinData = new CoinData();
        coinData.Type = CoinType.Box;
        // The box and special coins from here on have RegenCount 0, unlike the Basic coins.
        coinData.RegenCount = 0;
        coinData.Score = 500;
        coinData.Exp = 300;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 10;
        DM.Inst.AddCoinData(coinData);
        coinData = new CoinData();
        coinData.Type = CoinType.Box1;
        coinData.RegenCount = 0;
        coinData.Score = 500;
        coinData.Exp = 300;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 10;
        DM.Inst.AddCoinData(coinData);
        /// 롱푸쉬 코인	
        coinData = new CoinData();
        coinData.Type = CoinType.LongPush;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 15;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 25;
        // The special coins from here on use N1Value for a per-type count and set N2Value to -1.
        coinData.N1Value = 5;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// 셰이크 코인	
        coinData = new CoinData();
        coinData.Type = CoinType.Shake;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 15;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 15;
        coinData.N1Value = 3;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// 성벽 코인	
        coinData = new CoinData();
        coinData.Type = CoinType.Wall;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 15;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 20;
        // Unlike the other coins, the Wall coin's N1Value depends on the player: 10 plus
        // SetSkill(5), cast to int, so any fractional part is dropped and the value follows
        // whatever PlayerData holds when CommonInfo runs.
        coinData.N1Value = 10 + (int)DM.Inst.PlayerData.SetSkill(5);
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// 25 EXP 코인
        coinData = new CoinData();
        coinData.Type = CoinType.Coin25Exp;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 25;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 15;
        coinData.N1Value = 3;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// 50 EXP 코인
        coinData = new CoinData();
        coinData.Type = CoinType.Coin50Exp;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 50;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 15;
        coinData.N1Value = 3;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// 75 EXP 코인
        coinData = new CoinData();
        coinData.Type = CoinType.Coin75Exp;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 75;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 15;
        coinData.N1Value = 3;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// 100 EXP 코인
        coinData = new CoinData();
        coinData.Type = CoinType.Coin100Exp;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 100;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 15;
        coinData.N1Value = 3;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// Special 코인
        coinData = new CoinData();
        coinData.Type = CoinType.Special;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 15;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 15;
        coinData.N1Value = 3;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// Shower 코인
        coinData = new CoinData();
        coinData.Type = CoinType.Shower;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        // Shower is the only special coin with an Exp of 0.
        coinData.Exp = 0;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 15;
        coinData.N1Value = 3;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
        /// Bomb 코인
        coinData = new CoinData();
        coinData.Type = CoinType.Bomb;
        coinData.RegenCount = 0;
        coinData.Score = 100;
        coinData.Exp = 15;
        coinData.HeartGauge = 0.01f;
        coinData.Probability = 15;
        coinData.N1Value = 3;
        coinData.N2Value = -1;
        DM.Inst.AddCoinData(coinData);
    }

    private void MakeDummyComboData()
    {
        // Four combos are added after clearing, each with a bonus coin type and a BonusScore that
        // doubles at every step: Double 5, Triple 10, Quadruple 20, Excellent 40.
        DM.Inst.ClearComboData();

        ComboData comboData = new ComboData();
        comboData.Type = ComboType.Double;
        comboData.BonusCoinType = CoinType.Basicx5;
        comboData.BonusScore = 5;
        DM.Inst.AddComboData(comboData);

        comboData = new ComboData();
        comboData.Type = ComboType.Triple;
        comboData.BonusCoinType = CoinType.Basicx10;
        comboData.BonusScore = 10;
        DM.Inst.AddComboData(comboData);

        comboData = new ComboData();
        comboData.Type = ComboType.Quadruple;
        comboData.BonusCoinType = CoinType.LongPush;
        comboData.BonusScore = 20;
        DM.Inst.AddComboData(comboData);

        comboData = new ComboData();
        comboData.Type = ComboType.Excellent;
        comboData.BonusCoinType = CoinType.Special;
        comboData.BonusScore = 40;
        DM.Inst.AddComboData(comboData);
    }

    private void MakeDummyCollectionData()
    {
        // Fifteen collection sets are added after clearing. Each set's three items A, B and C get
        // Probability 40, 25 and 15, and share one Score, which climbs by 10 per set from 100 for
        // HeartChoco to 210 for Mine and then stays at 210.
        DM.Inst.ClearCollectionData();

        // Both locals are reused across sets; each CollectionData is newly created before it is
        // filled, and item data is always fetched from the set just created.
        CollectionData collectionData = null;
        CollectionItemData collectionItemData = null;

        collectionData = new CollectionData();
        collectionData.Type = CollectionType.HeartChoco;
        collectionData.Name = "Heart Chocolate";
        collectionData.Description = "Reduces Choco refill time.";
        collectionData.LevelMin = 1;
        collectionData.LevelMax = 20;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.BasicCoin;
        collectionData.SkillType = CollectionSkillType.CoinRegen;
        collectionData.N1Value = 10;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        // Items are obtained through GetItemData on the set after the set has been added to
        // DM.Inst, and are then given their name, probability, score and gauge.
        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Milk Heart Chocolate";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 100;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Strawberry Heart Chocolate";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 100;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Orange Heart Chocolate";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 100;
        collectionItemData.HeartGauge = 0.01f;

        /// 1
        /// 초콜릿으로 만든 칩!
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Chocochip;
        collectionData.Name = "Chocochip";
        collectionData.Description = "Raises the max capacity of Choco storage.";
        collectionData.LevelMin = 4;
        collectionData.LevelMax = 20;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.Exp;
        collectionData.SkillType = CollectionSkillType.CoinboxMax;
        collectionData.N1Value = 20;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Choco Chip Cookie";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 110;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "White Chip Cookie";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 110;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Candy Choco Chip Cookie";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 110;
        collectionItemData.HeartGauge = 0.01f;

        /// 2
        /// 초콜릿으로 만든 도넛
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Donut;
        collectionData.Name = "Donut";
        collectionData.Description = "When mega choco appears, you get extra choco drop.";
        collectionData.LevelMin = 7;
        collectionData.LevelMax = 30;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.HeartGauge;
        collectionData.SkillType = CollectionSkillType.BigDropCoinShower;
        collectionData.N1Value = 20;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Sugar Glazed Donut";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 120;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Choco Coating Donut";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 120;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Sprinkled Donut";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 120;
        collectionItemData.HeartGauge = 0.01f;

        /// 3
        /// 초콜릿으로 만든 우유
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Milk;
        collectionData.Name = "Milk";
        collectionData.Description = "Extended dozer to push Chocos further.";
        collectionData.LevelMin = 11;
        collectionData.LevelMax = 30;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.ChocoBox;
        collectionData.SkillType = CollectionSkillType.LongPush;
        collectionData.N1Value = 1;
        collectionData.N2Value = 1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Raw Milk";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 130;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Banana Milk";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 130;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Melon Milk";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 130;
        collectionItemData.HeartGauge = 0.01f;

        /// 4
        /// 초콜릿으로 만든 와플
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Waffle;
        collectionData.Name = "Waffle";
        collectionData.Description = "After extended push, you get an extra Choco drop.";
        collectionData.LevelMin = 14;
        collectionData.LevelMax = 40;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.BasicCoin;
        collectionData.SkillType = CollectionSkillType.LongPushCoinShower;
        collectionData.N1Value = 12;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Maple Syrup Waffle";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 140;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Strawberry Syrup Waffle";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 140;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Choco Syrup Waffle";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 140;
        collectionItemData.HeartGauge = 0.01f;

        /// 5
        /// 초콜릿으로만든 곰 컵케익
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.TeddyCupcake;
        collectionData.Name = "Teddy Cupcake";
        collectionData.Description = "Extends the lifetime of Walls.";
        collectionData.LevelMin = 17;
        collectionData.LevelMax = 40;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.Exp;
        collectionData.SkillType = CollectionSkillType.WallTime;
        collectionData.N1Value = 25;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Grizzly Cupcake";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 150;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Polar Bear Cupcake";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 150;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Pink Bear Cupcake";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 150;
        collectionItemData.HeartGauge = 0.01f;

        /// 6
        /// 초콜릿으로 만든 푸딩
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Pudding;
        collectionData.Name = "Pudding";
        collectionData.Description = "Increases the number of Chocos when it Rains Chocos.";
        collectionData.LevelMin = 21;
        collectionData.LevelMax = 50;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.HeartGauge;
        collectionData.SkillType = CollectionSkillType.CoinShower;
        collectionData.N1Value = 25;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Vanilla Pudding";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 160;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Choco Pudding";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 160;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Blueberry Pudding";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 160;
        collectionItemData.HeartGauge = 0.01f;

        /// 7
        /// 초콜릿으로 만든 부활절 달걀
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.EasterEgg;
        collectionData.Name = "Easter Egg";
        collectionData.Description = "Increases the XP of Special Coins and Collections.";
        collectionData.LevelMin = 24;
        collectionData.LevelMax = 50;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.ChocoBox;
        collectionData.SkillType = CollectionSkillType.CollExp;
        collectionData.N1Value = 1;
        collectionData.N2Value = 2;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Chick Egg Chocolate";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 170;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Spotted Egg Chocolate";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 170;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Wave Egg Chocolate";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 170;
        collectionItemData.HeartGauge = 0.01f;

        /// 8
        /// 초콜릿으로 만든 케익
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Cake;
        collectionData.Name = "Piece of Cake";
        collectionData.Description = "Increases chance for Collection Items in Mega Chocos.";
        collectionData.LevelMin = 27;
        collectionData.LevelMax = 60;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.BasicCoin;
        collectionData.SkillType = CollectionSkillType.BigCoinCollection;
        collectionData.N1Value = 15;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Tirami Su Cake";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 180;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Cherry Cheese Cake";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 180;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Choco Cheese Cake";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 180;
        collectionItemData.HeartGauge = 0.01f;

        /// 1. 크리스마스 테마
        collectionData = new CollectionData();
        // The three theme sets (ThemeXmas, ThemeCookie and Mine) are the only ones with a
        // ThemeCastle other than None; they all start at LevelMin 1 and use int.MaxValue as
        // LevelMax, so no level is above their range.
        collectionData.Type = CollectionType.ThemeXmas;
        collectionData.Name = "Christmas";
        collectionData.Description = "Increases the duration of Heart Time.";
        collectionData.LevelMin = 1;
        collectionData.LevelMax = int.MaxValue;
        collectionData.ThemeCastle = ThemeCastleType.Christmas;
        collectionData.ActionType = CollectionActionType.BasicCoinXRandom;
        collectionData.SkillType = CollectionSkillType.HeartTime;
        collectionData.N1Value = 5;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Christmas Candy";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 190;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Snowman Candy";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 190;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Tree Candy";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 190;
        collectionItemData.HeartGauge = 0.01f;

        /// 2. 쿠키 테마!
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.ThemeCookie;
        collectionData.Name = "Gingerbread Man";
        collectionData.Description = "Bonus gift when collected sideways.";
        collectionData.LevelMin = 1;
        collectionData.LevelMax = int.MaxValue;
        collectionData.ThemeCastle = ThemeCastleType.Cookie;
        collectionData.ActionType = CollectionActionType.BasicCoin;
        collectionData.SkillType = CollectionSkillType.BoxSideDrop;
        collectionData.N1Value = 10;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Choco Gingerbread Man";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 200;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "White Gingerbread Man";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 200;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Pink Gingerbread Man";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 200;
        collectionItemData.HeartGauge = 0.01f;

        /// 3. 광산 테마
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Mine;
        collectionData.Name = "Mine";
        collectionData.Description = "Increases the Defuse time for Time Bombs.";
        collectionData.LevelMin = 1;
        collectionData.LevelMax = int.MaxValue;
        collectionData.ThemeCastle = ThemeCastleType.Mine;
        collectionData.ActionType = CollectionActionType.BasicCoin;
        collectionData.SkillType = CollectionSkillType.BombTime;
        collectionData.N1Value = 10;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Choco Gold Bar";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Choco Lamp";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Choco Kart";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        /// 4. Pizza
        collectionData = new CollectionData();
        // Pizza, Crepe and Sandwich have SkillType None and, like the theme sets, use int.MaxValue
        // as their upper level, but start at levels 28, 31 and 34.
        collectionData.Type = CollectionType.Pizza;
        collectionData.Name = "Pizza Slice";
        collectionData.Description = "Boosts the odds of Chocos and Coins from combos.";
        collectionData.LevelMin = 28;
        collectionData.LevelMax = int.MaxValue;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.BasicCoin;
        collectionData.SkillType = CollectionSkillType.None;
        collectionData.N1Value = 20;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Pepperoni Pizza";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Broccoli Pizza";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Shrimp Pizza";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        /// 5. Crepe
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Crepe;
        collectionData.Name = "Crepe";
        collectionData.Description = "When you get Special Coins, you earn extra Chocos.";
        collectionData.LevelMin = 31;
        collectionData.LevelMax = int.MaxValue;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.Shake;
        collectionData.SkillType = CollectionSkillType.None;
        collectionData.N1Value = 20;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Strawberry Crepe";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Kiwi Crepe";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Choco Fruits Crepe";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        /// 6. Sandwich
        collectionData = new CollectionData();
        collectionData.Type = CollectionType.Sandwich;
        collectionData.Name = "Sandwich";
        collectionData.Description = "Lowers the heart time guage's requirement.";
        collectionData.LevelMin = 34;
        collectionData.LevelMax = int.MaxValue;
        collectionData.ThemeCastle = ThemeCastleType.None;
        collectionData.ActionType = CollectionActionType.Exp;
        collectionData.SkillType = CollectionSkillType.None;
        collectionData.N1Value = 20;
        collectionData.N2Value = -1;
        collectionData.N3Value = -1;
        collectionData.Probability = 30;
        DM.Inst.AddCollectionData(collectionData);

        collectionItemData = collectionData.GetItemData(CollectionItemType.A);
        collectionItemData.Name = "Pork Cutlet Sandwich";
        collectionItemData.Probability = 40;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.B);
        collectionItemData.Name = "Vegi Sandwich";
        collectionItemData.Probability = 25;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;

        collectionItemData = collectionData.GetItemData(CollectionItemType.C);
        collectionItemData.Name = "Fruit Sandwich";
        collectionItemData.Probability = 15;
        collectionItemData.Score = 210;
        collectionItemData.HeartGauge = 0.01f;
    }

    // for Dummy Data
    private void MakeDummyMyInfoData()
    {
        // Resets the player to fixed starting values: level 1 with no exp or score, 50 coins, 3
        // shakes, no cacao or choco boxes, all reward flags false.
        DM.Inst.PlayerData.UnderTrashBomb = 20;
        DM.Inst.PlayerData.LastLogoutTime = 0L;
        DM.Inst.PlayerData.Level = 1;
        DM.Inst.PlayerData.Exp = 0;
        DM.Inst.PlayerData.Score = 0;
        DM.Inst.PlayerData.LastScore = 10;
        DM.Inst.PlayerData.TotalScore = 0;
        DM.Inst.PlayerData.Coin = 50;
        DM.Inst.PlayerData.Cacao = 0;
        DM.Inst.PlayerData.Shake = 3;// 쉐이크 아이템
        DM.Inst.PlayerData.ChocoBox = 0;
        DM.Inst.PlayerData.ShakeGiftCount = 0;
        DM.Inst.PlayerData.ChocoBoxGiftCount = 0;
        DM.Inst.PlayerData.HeartGauge = 0.0f;
        DM.Inst.PlayerData.HeartScore = 0;
        DM.Inst.PlayerData.HeartDeltaTime = 0.0f;
        DM.Inst.PlayerData.HeartPlayTime = 0.0f;
        DM.Inst.PlayerData.MsgBlocked = false;
        DM.Inst.PlayerData.ReviewRewarded = false;
        DM.Inst.PlayerData.BannerRewarded = false;
        DM.Inst.PlayerData.OpenRewarded = false;
        // Both loops stop before the Max members, so every real collection and item type pair is
        // set to 0 and the Max values themselves are never passed to SetCollection.
        for (int i = 0; i < (int) CollectionType.Max; ++i)
        {
            for (int j = 0; j < (int) CollectionItemType.Max; ++j)
            {
                DM.Inst.PlayerData.SetCollection((CollectionType)i, (CollectionItemType)j, 0);
            }
        }

        // Clearing must come before the Add calls, so each theme list ends up with item 0 alone,
        // and item 0 is added before it is marked as used for Castle and for Coin.
        DM.Inst.PlayerData.ClearThemeList(ThemeType.Castle);
        DM.Inst.PlayerData.ClearThemeList(ThemeType.Coin);
        DM.Inst.PlayerData.AddThemeItem(ThemeType.Castle, 0);
        DM.Inst.PlayerData.AddThemeItem(ThemeType.Coin, 0);
        DM.Inst.PlayerData.SetUsedThemeItem(ThemeType.Castle, 0);
        DM.Inst.PlayerData.SetUsedThemeItem(ThemeType.Coin, 0);
    }

    private void MakeDummyEventInfoData()
    {
        // Clears the event table and then adds seven events, one per ChocoEventType used below.
        DM.Inst.ClearEventData();

        // Reused across all seven events; a new EventData is created before each one is filled.
        EventData eData = null;

        // 0. 리뷰 이벤트
        eData = new EventData();
        eData.Type = ChocoEventType.Review;
        eData.RewardType = RewardGiftType.Cacao;
        // Review, Invite, GiftMultiple, Christmas, CrossBanner, Open and Level each set N1Value to
        // N5Value and S1Value to S3Value explicitly, with unused slots left at 0 or empty.
        eData.N1Value = 7;
        eData.N2Value = 3;
        eData.N3Value = 0;
        eData.N4Value = 0;
        eData.N5Value = 0;
        eData.S1Value = "market://details?id=com.dorvera.chocodozer";
        eData.S2Value = string.Empty;
        eData.S3Value = string.Empty;
        DM.Inst.AddEventData(eData);

        // 1. 오픈 프로모션 초대 이벤트
        eData = new EventData();
        eData.Type = ChocoEventType.Invite;
        eData.RewardType = RewardGiftType.Shake;
        eData.N1Value = 1;
        eData.N2Value = 3;
        eData.N3Value = 0;
        eData.N4Value = 0;
        eData.N5Value = 0;
        eData.S1Value = string.Empty;
        eData.S2Value = string.Empty;
        eData.S3Value = string.Empty;
        DM.Inst.AddEventData(eData);

        // 2. 선물 2배 확률 이벤트
        eData = new EventData();
        eData.Type = ChocoEventType.GiftMultiple;
        eData.RewardType = RewardGiftType.None;
        eData.N1Value = 2;
        eData.N2Value = 0;
        eData.N3Value = 0;
        eData.N4Value = 0;
        eData.N5Value = 0;
        eData.S1Value = string.Empty;
        eData.S2Value = string.Empty;
        eData.S3Value = string.Empty;
        DM.Inst.AddEventData(eData);

        // 3. 크리스마스 컬렉션 이벤트
        eData = new EventData();
        eData.Type = ChocoEventType.Christmas;
        eData.RewardType = RewardGiftType.None;
        eData.N1Value = 50;
        eData.N2Value = 50;
        eData.N3Value = 50;
        eData.N4Value = 0;
        eData.N5Value = 0;
        eData.S1Value = string.Empty;
        eData.S2Value = string.Empty;
        eData.S3Value = string.Empty;
        DM.Inst.AddEventData(eData);

        // 4. 크로스 배너 이벤트
        eData = new EventData();
        eData.Type = ChocoEventType.CrossBanner;
        eData.RewardType = RewardGiftType.Shake;
        eData.N1Value = 5;
        eData.N2Value = 0;
        eData.N3Value = 0;
        eData.N4Value = 0;
        eData.N5Value = 0;
        eData.S1Value = "http://choko.solvilor.co.kr:60001/xxxxxx";
        eData.S2Value = "market://details?id=xxxxx";
        eData.S3Value = string.Empty;
        DM.Inst.AddEventData(eData);

        // 5. 오픈 프로모션 이벤트
        eData = new EventData();
        eData.Type = ChocoEventType.Open;
        eData.RewardType = RewardGiftType.Choco;
        eData.N1Value = 20;
        eData.N2Value = 200;
        eData.N3Value = 0;
        eData.N4Value = 0;
        eData.N5Value = 0;
        eData.S1Value = string.Empty;
        eData.S2Value = string.Empty;
        eData.S3Value = string.Empty;
        DM.Inst.AddEventData(eData);

        // 6. 레벨 이벤트(초콜릿보상)
        eData = new EventData();
        eData.Type = ChocoEventType.Level;
        eData.RewardType = RewardGiftType.Choco;
        eData.N1Value = 50;
        eData.N2Value = 100;
        eData.N3Value = 0;
        eData.N4Value = 0;
        eData.N5Value = 0;
        eData.S1Value = string.Empty;
        eData.S2Value = string.Empty;
        eData.S3Value = string.Empty;
        DM.Inst.AddEventData(eData);
    }

    private void MakeDummyGoodsEventListData()
    {
        // Clears the goods event table and adds nothing.
        DM.Inst.ClearGoodsEventData();
    }

    /// <summary>
    /// Fills BonusRate for each entry as the percentage by which its ItemCount per PaymentCount
    /// exceeds that of the first entry. For example, ItemCount 10 and PaymentCount 1100 at index 0
    /// give a base of 0.00909; ItemCount 35 and PaymentCount 2900 then give 0.01207, a ratio of
    /// 1.3276 and a BonusRate of 33.
    /// </summary>
    void CalcBonusRate(List<ShopItemData> itemList)
    {
        int itemCount = itemList.Count;
        ShopItemData shopItemData;
        // baseRate is only written when i is 0, so every later entry is compared with the first
        // entry's ratio.
        float baseRate = 0.0f;
        float itemRate = 0.0f;
        for (int i = 0; i < itemCount; ++i)
        {
            shopItemData = itemList[i];
            // An entry with PaymentCount 0 gets BonusRate 0 and is skipped, which keeps the
            // divisions below from dividing by zero.
            if (shopItemData.PaymentCount == 0)
            {
                shopItemData.BonusRate = 0;
                continue;
            }

            if (i == 0)
            {
                baseRate = (float)shopItemData.ItemCount / (float)shopItemData.PaymentCount;
                // The first entry is the reference point, so its own bonus is 0.
                shopItemData.BonusRate = 0;
            }
            else
            {
                itemRate = (float)shopItemData.ItemCount / (float)shopItemData.PaymentCount;
                // Mathf.RoundToInt rounds to the nearest whole percent. An entry with a lower
                // ratio than the base gets a negative BonusRate: ItemCount 8 for PaymentCount 1100
                // against a base of 10 for 1100 gives a ratio of 0.8 and -20.
                shopItemData.BonusRate = Mathf.RoundToInt(((itemRate / baseRate) - 1.0f) * 100.0f);
            }
        }
    }
}
