// --------------------------------------------------------------
// 게스트 로그인 네트워크 매니저 클래스
// --------------------------------------------------------------

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// INetworkManager that talks to no server. Every request is answered locally, mostly with result
/// code 0. Where a real response would carry data, this class writes it straight into DM or into
/// the objects passed in. Most callbacks are sent from a coroutine after RESPONSE_DELAY_TIME.
/// SaveMyInfo, InGameData and SaveInGameData instead invoke theirs before returning.
/// </summary>
[AddComponentMenu("Project/Global/Managers/Network/GuestNetworkManager")]
public class GuestNetworkManager : MonoBehaviour, INetworkManager {

	/// <summary>
	/// Every Do...CallBack coroutine waits this long before invoking its callback, so callers
	/// always get the result on a later frame, as they would from a real request. WaitForSeconds
	/// uses scaled time, so while Time.timeScale is 0 the callbacks are held back.
	/// </summary>
	private const float RESPONSE_DELAY_TIME = 0.1f;
    /// <summary>
    /// 60 * 60 * 24 * 7 = 604800 seconds, one week. Login and FriendList both report it as the
    /// ranking list reset period.
    /// </summary>
    private const float RANKING_LIST_RESETTIME = (60.0f * 60.0f * 24.0f * 7.0f); // 주간 랭킹 리셋 주기는 "1주"

	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}

	/// <summary>
	/// Both setters discard the value, so ServerUrl always reads as empty and RequestTimeout always
	/// as 0.
	/// </summary>
	public string ServerUrl { get { return string.Empty; } set { /* Nothing */ } }
	public float RequestTimeout { get { return 0.0f; } set { /* Nothing */ } }

    public void DestroySelf() {
        // Removes only this component, not its GameObject, and Unity performs the removal at the
        // end of the frame. Coroutines started by this component stop with it, so any callback
        // still waiting out RESPONSE_DELAY_TIME is never invoked.
        UnityEngine.Object.Destroy(this);
    }

    /// <summary>
    /// Both checks always return true: the network counts as available, and as a dummy one.
    /// </summary>
    public bool IsNetworkAvailable() {
        return true;
    }

    public bool IsDummyNetwork() {
        return true;
    }

	public void LoadServerConfig(string configServerUrl, Action<LoadServerConfigCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::LoadServerConfig");

		LoadServerConfigCBData cbData = new LoadServerConfigCBData();

		// The config always comes back with server state 0, an empty target URL, empty notice
		// fields and a RequestTimeout of 0.
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		cbData.ServerState = 0;// 서버 상태 값 (0:Normal, 1:Notice, 2:Update, 3:Update Optional, 4:Inspection, 5:HTTP Default Error, 6:CPLST Default Error)
		cbData.ServerUrl = string.Empty;// 대상 서버 URL

		cbData.NoticeType = 1;// 공지의 종류(0:이미지만, 1:이미지와 텍스트)
		cbData.NoticeImageUrl = string.Empty;// 상단 공지 이미지 URL
		cbData.NoticeText = string.Empty;// 상단 공지 텍스트 URL

		cbData.RequestTimeout = 0.0f;

		// StartCoroutine needs the GameObject to be active. On an inactive one the coroutine does
		// not start and the callback never comes. This applies to every delayed request in this
		// class.
		StartCoroutine(DoLoadServerConfigCallBack(callBack, cbData));
	}

	/// <summary>
	/// A null callBack fails only when the delay ends, inside the coroutine, not at the original
	/// call.
	/// </summary>
	IEnumerator DoLoadServerConfigCallBack(Action<LoadServerConfigCBData> callBack, LoadServerConfigCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void VersionCheck(MarketType mID, string clientVersion, Action<VersionCheckCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::VersionCheck");

		VersionCheckCBData cbData = new VersionCheckCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		// Every market and client version passes the check with the normal season and no market
		// URL.
		cbData.SeasonType = SeasonType.Normal; // 시즌 타입
		cbData.MarketURL = string.Empty; // 마켓 경로 URL

		StartCoroutine(DoVersionCheckCallBack(callBack, cbData));
	}

	IEnumerator DoVersionCheckCallBack(Action<VersionCheckCBData> callBack, VersionCheckCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void Login(MarketType mID, long kakaoID, string token, string phoneNumber, Action<LoginCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::Login");

		LoginCBData cbData = new LoginCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
		// ToBinary keeps the DateTime kind, so this local time must be decoded with
		// DateTime.FromBinary, not by treating it as ticks.
		cbData.LoginTime = DateTime.Now.ToBinary();// 로그인 시간	
		cbData.LogoutTime = 0;// 전회 로그아웃 시간
		// Every guest login reports no first login, no score reset, no daily gift and no time
		// remaining, while ListResetTime is a full week.
		cbData.FirstLogin = false;// 최초 로그인 여부		
		cbData.ScoreReset = false;// 점수 초기화 여부
		cbData.TodayFirst = false; // 주차별 첫 로그인 여부
		cbData.DayCount = 0; // 현재 일수
		cbData.GiftType = RewardGiftType.None; // 일수 보상 선물 타입
		cbData.GiftCount = 0; // 일수 보상 선물 갯수
		cbData.ListResetTime = RANKING_LIST_RESETTIME; // 주간 랭킹 리셋 시간(단위:초)
		cbData.RemainTime = 0.0f; // 리셋까지 남은 시간(단위:초)

		StartCoroutine(DoLoginCallBack(callBack, cbData));
	}

	IEnumerator DoLoginCallBack(Action<LoginCBData> callBack, LoginCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void Notice(MarketType mID, Action<NoticeCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::Notice");

		NoticeCBData cbData = new NoticeCBData();
	
		// Result code 1, not 0, together with an empty list. Apart from InGameData with no saved
		// data, this is the only request here that answers with a non-zero code.
		cbData.Result.Code = 1;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
	
		cbData.NoticeList = new List<NoticeCBData.Notice>();// 보드 정보 리스트
	
		StartCoroutine(DoNoticeCallBack(callBack, cbData));
	}

	IEnumerator DoNoticeCallBack(Action<NoticeCBData> callBack, NoticeCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void Logout(long kakaoID, Action<LogoutCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::Logout");

		LogoutCBData cbData = new LogoutCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
	
		StartCoroutine(DoLogoutCallBack(callBack, cbData));
	}

	IEnumerator DoLogoutCallBack(Action<LogoutCBData> callBack, LogoutCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}
	
	public void Unregister(long kakaoID, Action<UnregisterCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::Unregister");

		UnregisterCBData cbData = new UnregisterCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
	
		StartCoroutine(DoUnregisterCallBack(callBack, cbData));
	}

	IEnumerator DoUnregisterCallBack(Action<UnregisterCBData> callBack, UnregisterCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void CommonInfo(Action<CommonInfoCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::CommonInfo");

		// The shared tables are rebuilt in DM before the callback is scheduled, so they are
		// already in place when the caller hears back.
		MakeGuestCommonInfoData();

		CommonInfoCBData cbData = new CommonInfoCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoCommonInfoCallBack(callBack, cbData));
	}

	IEnumerator DoCommonInfoCallBack(Action<CommonInfoCBData> callBack, CommonInfoCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void MyInfo(PlayerData pData, Action<MyInfoCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::MyInfo");

		// Either branch leaves DM.Inst.PlayerData filled in before the callback is scheduled.
		// Fresh defaults are written only when no backup file could be read.
		if (!DM.Inst.ReadPlayerDataFromFile()) { // 수동 백업 파일이 없으면
			MakeGuestMyInfoData();
		} else { // 수동 백업 파일이 있으면
			DM.Inst.PlayerData.ShakeGiftCount = 10; // 게스트는 일단 무조건 선물을 보낼수 있도록 처리
			DM.Inst.PlayerData.ChocoBoxGiftCount = 10; // 게스트는 일단 무조건 선물을 보낼수 있도록 처리
		}

		MyInfoCBData cbData = new MyInfoCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoMyInfoCallBack(callBack, cbData));
	}

	IEnumerator DoMyInfoCallBack(Action<MyInfoCBData> callBack, MyInfoCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void SaveMyInfo(PlayerData pData, Action<SaveMyInfoCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::SaveMyInfo");

		// The player data is written to file before the result is built. The ScoreReset flag below
		// is always false.
		DM.Inst.SavePlayerDataToFile();

		SaveMyInfoCBData cbData = new SaveMyInfoCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		cbData.ScoreReset = false;// 점수 초기화 여부
		
		// Unlike most requests here, this callback runs synchronously, before SaveMyInfo returns.
		// Callers must not assume they are called back on a later frame. SaveUpdateMyInfo does the
		// same save but answers after the delay.
		callBack.Invoke(cbData);
	}
	
	public void SaveUpdateMyInfo(PlayerData pData, Action<SaveUpdateMyInfoCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::SaveUpdateMyInfo");

		// Same file save as SaveMyInfo; only the callback timing differs.
		DM.Inst.SavePlayerDataToFile();

		SaveUpdateMyInfoCBData cbData = new SaveUpdateMyInfoCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		cbData.ScoreReset = false;// 점수 초기화 여부
		
		StartCoroutine(DoSaveUpdateMyInfoCallBack(callBack, cbData));
	}

	IEnumerator DoSaveUpdateMyInfoCallBack(Action<SaveUpdateMyInfoCBData> callBack, SaveUpdateMyInfoCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void EventInfo(MarketType mID, Action<EventInfoCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::EventInfo");

		// Event data is only cleared, so guests see no events.
		MakeGuestEventInfoData();

		EventInfoCBData cbData = new EventInfoCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoEventInfoCallBack(callBack, cbData));
	}

	IEnumerator DoEventInfoCallBack(Action<EventInfoCBData> callBack, EventInfoCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void GoodsEventList(MarketType mID, long kakaoID, Action<GoodsEventListCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::GoodsEventList");

		// Goods event data is only cleared, so guests see no goods events.
		MakeGuestGoodsEventListData();

		GoodsEventListCBData cbData = new GoodsEventListCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoGoodsEventListCallBack(callBack, cbData));
	}

	IEnumerator DoGoodsEventListCallBack(Action<GoodsEventListCBData> callBack, GoodsEventListCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void FriendList(PlayerData pData, Action<FriendListCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::FriendList");

		// Gives each app friend random stats in place. Random.Range with int arguments excludes
		// the upper bound, so levels run from 1 to 150 and both scores from 1 to 999.
		foreach (FriendData fData in pData.AppFriendDict.Values) {
			fData.Level = UnityEngine.Random.Range(1, 151);
			fData.Score = UnityEngine.Random.Range(1, 1000);
			fData.LastScore = UnityEngine.Random.Range(1, 1000);
			fData.HeartResetSec = 0.0f;
			fData.GiftResetSec = 0.0f;
			fData.GiftUpdatedTime = DateTime.Now.ToBinary();
			fData.MsgBlocked = false;
			fData.Unregisterd = false;
		}

		// Sorting must come after the loop above, or the sorted lists would still reflect the
		// previous scores.
		pData.SortFriendScoreList();
		pData.SortFriendLastScoreList();

		FriendListCBData cbData = new FriendListCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		cbData.ListResetTime = RANKING_LIST_RESETTIME; // 주간 랭킹 리셋 시간(단위:초)
		cbData.ListElapsedTime = 0.0f; // 리셋 후 흐른 시간(단위:초)

		// The device's local clock in ToBinary form; this class has no server clock to read.
		cbData.ServerTime = DateTime.Now.ToBinary();
		
		StartCoroutine(DoFriendListCallBack(callBack, cbData));
	}

	IEnumerator DoFriendListCallBack(Action<FriendListCBData> callBack, FriendListCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void HeartFriendList(PlayerData pData, Action<HeartFriendListCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::HeartFriendList");

		// HeartScore runs from 1 to 9999 because the upper bound is excluded. SortFriendHeartList
		// has to run after this loop for the same reason as in FriendList.
		foreach (FriendData fData in pData.AppFriendDict.Values) {
			fData.HeartScore = UnityEngine.Random.Range(1, 10000);
			fData.Unregisterd = false;
		}

		pData.SortFriendHeartList();

		HeartFriendListCBData cbData = new HeartFriendListCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoHeartFriendListCallBack(callBack, cbData));
	}

	IEnumerator DoHeartFriendListCallBack(Action<HeartFriendListCBData> callBack, HeartFriendListCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void InviteList(PlayerData pData, Action<InviteListCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::InviteList");

		// Works on FriendDict, not AppFriendDict as the ranking lists do. Every friend gets an
		// invite cooldown of 0, stamped with the current time.
		foreach (FriendData fData in pData.FriendDict.Values) {
			fData.InviteResetSec = 0.0f;
			fData.InviteUpdatedTime = DateTime.Now.ToBinary();
		}

		InviteListCBData cbData = new InviteListCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoInviteListCallBack(callBack, cbData));
	}

	IEnumerator DoInviteListCallBack(Action<InviteListCBData> callBack, InviteListCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void GiftMessageList(PlayerData pData, Action<GiftMessageListCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::GiftMessageList");

		// Guests have no gift inbox, so the player's messages are wiped on every fetch and the
		// callback reports success.
		pData.GiftMessageDict.Clear();

		GiftMessageListCBData cbData = new GiftMessageListCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoGiftMessageListCallBack(callBack, cbData));
	}

	IEnumerator DoGiftMessageListCallBack(Action<GiftMessageListCBData> callBack, GiftMessageListCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void ShopItemList(ShopItemType itemType, Action<ShopItemListCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::ShopItemList");

        List<ShopItemData> itemList = null;
        // A type with no case leaves itemList null and DM unchanged, yet the result is still
        // reported as success.
        switch (itemType) {
        case ShopItemType.Cacao:
            itemList = DM.Inst.GetShopItemList(ShopItemType.Cacao);

            // The list returned by GetShopItemList for this type is cleared and refilled in place,
            // never replaced with a new list.
            itemList.Clear();
            itemList.Add(new ShopItemData("ch.10", ShopItemType.Cacao, ShopPaymentType.Cash, 0, 10, 1000, 0));
            itemList.Add(new ShopItemData("ch.35", ShopItemType.Cacao, ShopPaymentType.Cash, 1, 35, 2610, 0));
            itemList.Add(new ShopItemData("ch.60", ShopItemType.Cacao, ShopPaymentType.Cash, 2, 60, 4410, 0));
            itemList.Add(new ShopItemData("ch.130", ShopItemType.Cacao, ShopPaymentType.Cash, 3, 130, 9000, 0));
            itemList.Add(new ShopItemData("ch.420", ShopItemType.Cacao, ShopPaymentType.Cash, 4, 420, 29000, 0));
            itemList.Add(new ShopItemData("ch.750", ShopItemType.Cacao, ShopPaymentType.Cash, 5, 750, 49000, 0));

            // CalcBonusRate reads the entries in the order added above, and the first one is the
            // baseline for the rest.
            CalcBonusRate(itemList);
            break;
        case ShopItemType.Choco:
            itemList = DM.Inst.GetShopItemList(ShopItemType.Choco);

            itemList.Clear();
            itemList.Add(new ShopItemData("ch_100", ShopItemType.Choco, ShopPaymentType.Cash, 0, 100, 1100, 0));
            itemList.Add(new ShopItemData("ch_350", ShopItemType.Choco, ShopPaymentType.Cash, 1, 350, 2900, 0));
            itemList.Add(new ShopItemData("ch_650", ShopItemType.Choco, ShopPaymentType.Cash, 2, 650, 4900, 0));
            itemList.Add(new ShopItemData("ch_1400", ShopItemType.Choco, ShopPaymentType.Cash, 3, 1400, 9900, 0));
            itemList.Add(new ShopItemData("ch_4500", ShopItemType.Choco, ShopPaymentType.Cash, 4, 4500, 29000, 0));

            CalcBonusRate(itemList);
            break;
		case ShopItemType.Shake:
			itemList = DM.Inst.GetShopItemList(ShopItemType.Shake);

			itemList.Clear();
			itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 0, 1, 4, 0));
			itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 1, 3, 10, 0));
			itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 2, 7, 20, 0));
			itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 2, 12, 30, 0));
			itemList.Add(new ShopItemData(string.Empty, ShopItemType.Shake, ShopPaymentType.Cacao, 2, 25, 50, 0));

			CalcBonusRate(itemList);
			break;
        case ShopItemType.CacaoUSD:
            itemList = DM.Inst.GetShopItemList(ShopItemType.CacaoUSD);

            itemList.Clear();
            itemList.Add(new ShopItemData("choco01", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 0, 10, 99, 0));
            itemList.Add(new ShopItemData("choco02", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 1, 33, 299, 0));
            itemList.Add(new ShopItemData("choco03", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 2, 55, 499, 0));
            itemList.Add(new ShopItemData("choco04", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 3, 120, 999, 0));
            itemList.Add(new ShopItemData("choco05", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 4, 400, 2999, 0));
            itemList.Add(new ShopItemData("choco06", ShopItemType.CacaoUSD, ShopPaymentType.Cash, 5, 750, 4999, 0));

            CalcBonusRate(itemList);
            break;
        }
			// The callback carries only the result; the item lists themselves stay in DM.
			ShopItemListCBData cbData = new ShopItemListCBData();

        cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
        cbData.Result.Message = string.Empty;// 처리 결과 메시지

        StartCoroutine(DoShopItemListCallBack(callBack, cbData));
	}

	IEnumerator DoShopItemListCallBack(Action<ShopItemListCBData> callBack, ShopItemListCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void ThemeShopItemList(Action<ThemeShopItemListCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::ThemeShopItemList");

		// Clearing first means each call rebuilds the theme catalogue instead of adding to the
		// previous one.
		DM.Inst.ClearThemeShopItemData();

		// ThemeType.Castle
		DM.Inst.AddThemeShopItemData(ThemeType.Castle, new ThemeShopItemData(0, 0, 0, 1, 1, "초코 캐슬", "달콤한 초콜릿 성으로 떠나요.\n- 기본테마"));

		DM.Inst.AddThemeShopItemData(ThemeType.Castle, new ThemeShopItemData(1, 0, 10, 1, 1, "크리스마스 캐슬", "눈덮인 크리스마스의 과자성이에요.\n- 특수 초코의 출현 확률 증가: 5%\n- (무료셋 6% / 유료셋 10%\n- 크리스마스 콜렉션 등장"));

		DM.Inst.AddThemeShopItemData(ThemeType.Castle, new ThemeShopItemData(2, 0, 20, 1, 1, "쿠키 캐슬", "바삭한 쿠키로 세상을 가득 채워요.\n- 하트 타임 지속시간 증가: 5초\n- (세트는 10초)\n- 생강인형 쿠키 콜렉션 등장"));

		// ThemeType.Coin
		DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(0, 0, 0, 1, 1, "선물용 초코", "달콤한 밀크초콜릿 모음이에요.\n- 기본 초코"));

		DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(1, 0, 0, 1, 0, "크리스마스 초콜릿", "연말에 어울리는 초콜릿 모음이에요.\n  - 크리스마스 이벤트 선물"));

		DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(2, 0, 10, 1, 1, "예쁜 크리스마스 초코", "좀 더 예쁜 크리스마스 초콜릿 모음이에요.\n- 특수 초코의 출현 확률 증가: 3%\n- (세트는 10%)"));

		DM.Inst.AddThemeShopItemData(ThemeType.Coin, new ThemeShopItemData(3, 0, 20, 1, 1, "벨기에식 쿠키", "버터를 듬뿍 넣은 쿠키 모음이에요.\n- 하트 타임 지속시간 증가: 3초\n- (세트는 10초)"));

		ThemeShopItemListCBData cbData = new ThemeShopItemListCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoThemeShopItemListCallBack(callBack, cbData));
	}

	IEnumerator DoThemeShopItemListCallBack(Action<ThemeShopItemListCBData> callBack, ThemeShopItemListCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void SendGiftMessage(long senderID, long receiverID, GiftMessageType msgType, Action<SendGiftCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::SendGiftMessage");

		SendGiftCBData cbData = new SendGiftCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		// A cooldown of 0 and 0 sends left are returned on every call, whatever the sender,
		// receiver or message type.
		cbData.GiftResetTime = 0; // 선물 보내기 쿨 타임(단위:초)
		cbData.GiftLeftCount = 0; // 남은 선물 보내기 횟수

		StartCoroutine(DoSendGiftMessageCallBack(callBack, cbData));
	}

	IEnumerator DoSendGiftMessageCallBack(Action<SendGiftCBData> callBack, SendGiftCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void SendInviteMessage(long senderID, long receiverID, Action<SendInviteCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::SendInviteMessage");

		SendInviteCBData cbData = new SendInviteCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		cbData.GiftType = RewardGiftType.None; // 초대 보내기 보상 선물 타입
		cbData.GiftCount = 0; // 초대 보내기 보상 선물 갯수

		// The cooldown and invite count are always 0, and no reward is attached.
		cbData.InviteResetTime = 0; // 초대 보내기 쿨 타임(단위:초)
		cbData.InviteCount = 0; // 초대 보내기 횟수(서버에서 관리)
		
		StartCoroutine(DoSendInviteMessageCallBack(callBack, cbData));
	}

	IEnumerator DoSendInviteMessageCallBack(Action<SendInviteCBData> callBack, SendInviteCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void ReceiveGiftMessage(long kakaoID, long[] messageIDs, Action<ReceiveGiftCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::ReceiveGiftMessage");

		ReceiveGiftCBData cbData = new ReceiveGiftCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoReceiveGiftMessageCallBack(callBack, cbData));
	}
	
	IEnumerator DoReceiveGiftMessageCallBack(Action<ReceiveGiftCBData> callBack, ReceiveGiftCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void BuyShopItem(long kakaoID, ShopItemType itemType, int packageID, Action<BuyShopItemCBData> callBack) {
		// Reports success without changing any currency or item in DM.
		BuyShopItemCBData cbData = new BuyShopItemCBData();

		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		StartCoroutine(DoBuyShopItemCallBack(callBack, cbData));
	}
	
	IEnumerator DoBuyShopItemCallBack(Action<BuyShopItemCBData> callBack, BuyShopItemCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void BuyThemeShopItem(long kakaoID, ThemeType themeType, int themeItemType, Action<BuyThemeShopItemCBData> callBack) {
		BuyThemeShopItemCBData cbData = new BuyThemeShopItemCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
		StartCoroutine(DoBuyThemeShopItemCallBack(callBack, cbData));
	}
	
	IEnumerator DoBuyThemeShopItemCallBack(Action<BuyThemeShopItemCBData> callBack, BuyThemeShopItemCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

    public void WholeRankingList(long kakaoID, Action<WholeRankingListCBData> callBack) {
		WholeRankingListCBData cbData = new WholeRankingListCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
        // MyTotalScore is the player's current score. The guest is always ranked first, and the
        // list of other players is always empty.
        cbData.MyTotalScore = DM.Inst.PlayerData.Score; // 내 든 점

        cbData.MyRanking = 1; // 내 전체 순위

		cbData.RankingList = new List<WholeRankingListCBData.RankingData>();
		
		StartCoroutine(DoWholeRankingListCallBack(callBack, cbData));
	}
	
	IEnumerator DoWholeRankingListCallBack(Action<WholeRankingListCBData> callBack, WholeRankingListCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void InGameData(long kakaoID, Action<InGameDataCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::InGameData");

		byte[] gameData = DM.Inst.ReadInGameDataFromFile(kakaoID);

		InGameDataCBData cbData = new InGameDataCBData();
		
		// A null read from DM means no game data is saved for this kakaoID. The result is then
		// code 1 with null GameData, so callers must check the code before using GameData.
		if (gameData == null) {
			cbData.Result.Code = 1; // 저장된 게임 데이터가 없는 경우
			cbData.Result.Message = string.Empty;
			
			cbData.GameData = null;
		} else {
			cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
			cbData.Result.Message = string.Empty;// 처리 결과 메시지
			
			cbData.GameData = gameData;
		}

		// Invoked synchronously, before InGameData returns.
		callBack.Invoke(cbData);
	}

	public void SaveInGameData(long kakaoID, byte[] gameData, Action<SaveInGameDataCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::SaveInGameData");

		// The data goes to a per-kakaoID file through DM, which InGameData reads back with the
		// same ID.
		DM.Inst.SaveInGameDataToFile(kakaoID, gameData);

		SaveInGameDataCBData cbData = new SaveInGameDataCBData();
	
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		// Also synchronous. The DM file write has already been attempted when the success result
		// is reported.
		callBack.Invoke(cbData);
	}

	public void SendHeartScore(long kakaoID, int heartScore, long[] friendKakaoIDs, Action<SendHeartScoreCBData> callBack) {
		SendHeartScoreCBData cbData = new SendHeartScoreCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
		StartCoroutine(DoSendHeartScoreCallBack(callBack, cbData));
	}
	
	IEnumerator DoSendHeartScoreCallBack(Action<SendHeartScoreCBData> callBack, SendHeartScoreCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void InGameRanking(Dictionary<long, FriendData> rankDict, Action<InGameRankingCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::InGameRanking");
		
		// Only Score is randomized, from 1 to 999 with the upper bound excluded. The dictionary is
		// not re-sorted here.
		foreach (FriendData fData in rankDict.Values) {
			fData.Score = UnityEngine.Random.Range(1, 1000);
		}
		
		InGameRankingCBData cbData = new InGameRankingCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000~:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
		StartCoroutine(DoInGameRankingCallBack(callBack, cbData));
	}
	
	IEnumerator DoInGameRankingCallBack(Action<InGameRankingCBData> callBack, InGameRankingCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void GoodsItemDrop(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemDropCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::GoodsItemDrop");
		
		// MyItemCount keeps its current value. Only the maximum and remaining goods counts are
		// zeroed, and the drop is always reported as having happened.
		currGoodsEventData.MyItemCount = currGoodsEventData.MyItemCount;
		currGoodsEventData.ItemMaxCount = 0;
		currGoodsEventData.GoodsLeftCount = 0;
		
		GoodsItemDropCBData cbData = new GoodsItemDropCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지

		cbData.IsItemDrop = true;
		
		StartCoroutine(DoGoodsItemDropCallBack(callBack, cbData));
	}
	
	IEnumerator DoGoodsItemDropCallBack(Action<GoodsItemDropCBData> callBack, GoodsItemDropCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}
	
	public void GoodsItemGain(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemGainCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::GoodsItemGain");

		currGoodsEventData.MyItemCount = 0;
		currGoodsEventData.ItemMaxCount = 0;
		currGoodsEventData.GoodsLeftCount = 0;

		GoodsItemGainCBData cbData = new GoodsItemGainCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
		StartCoroutine(DoGoodsItemGainCallBack(callBack, cbData));
	}
	
	IEnumerator DoGoodsItemGainCallBack(Action<GoodsItemGainCBData> callBack, GoodsItemGainCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}
	
	public void GoodsItemExchange(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemExchangeCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::GoodsItemExchange");

		currGoodsEventData.MyItemCount = 0;
		currGoodsEventData.ItemMaxCount = 0;
		currGoodsEventData.GoodsLeftCount = 0;
		// Exchanging zeroes every count, marks the item as exchanged and drops its gift data and
		// description.
		currGoodsEventData.MyItemState = GoodsItemState.Exchanged;
		currGoodsEventData.GiftData = null;
		currGoodsEventData.GiftDescription = string.Empty;
		
		GoodsItemExchangeCBData cbData = new GoodsItemExchangeCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
		StartCoroutine(DoGoodsItemExchangeCallBack(callBack, cbData));
	}
	
	IEnumerator DoGoodsItemExchangeCallBack(Action<GoodsItemExchangeCBData> callBack, GoodsItemExchangeCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}
	
	public void GoodsItemInfo(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemInfoCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::GoodsItemInfo");
		
		currGoodsEventData.MyItemCount = 0;
		currGoodsEventData.ItemMaxCount = 0;
		currGoodsEventData.GoodsLeftCount = 0;
		// The item state stays as it was, while the counts and gift data are cleared.
		currGoodsEventData.MyItemState = currGoodsEventData.MyItemState;
		currGoodsEventData.GiftData = null;
		currGoodsEventData.GiftDescription = string.Empty;
		
		GoodsItemInfoCBData cbData = new GoodsItemInfoCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
		StartCoroutine(DoGoodsItemInfoCallBack(callBack, cbData));
	}
	
	IEnumerator DoGoodsItemInfoCallBack(Action<GoodsItemInfoCBData> callBack, GoodsItemInfoCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void GoodsSendGift(long kakaoID, long friendKakaoID, GoodsEventData currGoodsEventData, Action<GoodsSendGiftCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::GoodsSendGift");

		currGoodsEventData.MyItemCount = 0;
		currGoodsEventData.ItemMaxCount = 0;
		currGoodsEventData.GoodsLeftCount = 0;
		// Sending a gift returns the item to the collecting state with every count at 0.
		currGoodsEventData.MyItemState = GoodsItemState.Collecting;

		GoodsSendGiftCBData cbData = new GoodsSendGiftCBData();
		
		cbData.Result.Code = 0;// 처리 결과값 (0:성공, 1~99:관리자 정의 오류, 100~999:HTTP정의 오류, 1000:기타 오류)
		cbData.Result.Message = string.Empty;// 처리 결과 메시지
		
		StartCoroutine(DoGoodsSendGiftCallBack(callBack, cbData));
	}
	
	IEnumerator DoGoodsSendGiftCallBack(Action<GoodsSendGiftCBData> callBack, GoodsSendGiftCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	public void BuyGoogleInAppItem(MarketType mID, long kakaoID, Dictionary<string, System.Object> receiptDict, Action<BuyGoogleInAppItemCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::BuyGoogleInAppItem");

		BuyGoogleInAppItemCBData cbData = new BuyGoogleInAppItemCBData();
		
		cbData.Result.Code = 0;
		cbData.Result.Message = string.Empty;

		// The receipt's "signeddata" string is itself JSON. Only the first element of its "orders"
		// array is read, and that element's productId is echoed back as the purchased product. A
		// receipt with no order throws here, before any callback is scheduled.
		string sData = JsonUtil.GetStringValue(receiptDict, "signeddata");

		Dictionary<string, System.Object> jsonObj = JsonUtil.JsonDeserialize(sData);

		List<System.Object> orderl = JsonUtil.GetListValue(jsonObj, "orders");

		cbData.ProductID = (string)((Dictionary<string, System.Object>)orderl[0])["productId"]; // 구입한 아이템에 대한 제품 ID 값

		StartCoroutine(DoBuyGoogleInAppItemCallBack(callBack, cbData));
	}
	
	IEnumerator DoBuyGoogleInAppItemCallBack(Action<BuyGoogleInAppItemCBData> callBack, BuyGoogleInAppItemCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}
	
	public void BuyAppleInAppItem(MarketType mID, long kakaoID, AppleSandBoxType sandBoxType, StoreKitTransaction transactionData, Action<BuyAppleInAppItemCBData> callBack) {
		GL.Inst.DebugLog("GuestNetworkManager::BuyAppleInAppItem");

		BuyAppleInAppItemCBData cbData = new BuyAppleInAppItemCBData();
		
		cbData.Result.Code = 0;
		cbData.Result.Message = string.Empty;
		
		// The purchased product is taken straight from the transaction's productIdentifier.
		cbData.ProductID = transactionData.productIdentifier; // 구입한 아이템에 대한 제품 ID 값
		
		StartCoroutine(DoBuyAppleInAppItemCallBack(callBack, cbData));
	}
	
	IEnumerator DoBuyAppleInAppItemCallBack(Action<BuyAppleInAppItemCBData> callBack, BuyAppleInAppItemCBData cbData) {
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack.Invoke(cbData);
	}

	private void MakeGuestCommonInfoData() {
		DM.Inst.PlayerData.CoinRegenTime = DM.Inst.PlayerData.SetSkill(0); // 코인 나옴 확률 스킬 0 <- 상단 0
		DM.Inst.PlayerData.InGameCoinRegenTime = DM.Inst.PlayerData.SetSkill(999); // 인게임 초코 등장주기
		DM.Inst.PlayerData.HeartTime = DM.Inst.PlayerData.SetSkill(13); // 하트 타임 지속시간 증가 스킬 13 <- 상단 0

		DM.Inst.ConfigData.GMKakaoID = 9998L; // GM(관리자) KakaoID
		DM.Inst.ConfigData.RankRewardKakaoID = 999L; // 랭킹 보상 소스 ID

		// Each helper clears its DM table before adding to it, so repeated CommonInfo calls
		// replace the tables instead of extending them.
		MakeGuestChocoBoxData();
		MakeGuestCoinData();
		MakeGuestComboData();
		MakeGuestCollectionData();
	}

	private void MakeGuestChocoBoxData() {
		// Guests get an empty choco box table, because nothing is added after the clear.
		DM.Inst.ClearChocoBoxData();
	}
	
	private void MakeGuestCoinData() {
		DM.Inst.ClearCoinData();

		CoinData cData = new CoinData();
		cData.Type = CoinType.Basic;// 초코 종류
		cData.RegenCount = 1; // 초코 재생성 횟수
		cData.Score = 10;// 점수 증가량
		cData.Exp = 1; //경험치 증가량
		cData.HeartGauge = 0.01f; // 하트 게이지 증가량
		cData.Probability = 100; // 확률(1~100)
		DM.Inst.AddCoinData(cData);
		
		cData = new CoinData();
		cData.Type = CoinType.Basicx2;// 초코 종류
		cData.RegenCount = 2; // 초코 재생성 횟수
		cData.Score = 20;// 점수 증가량
		cData.Exp = 1; //경험치 증가량
		cData.HeartGauge = 0.01f; // 하트 게이지 증가량
		cData.Probability = 25; // 확률(1~100)
		DM.Inst.AddCoinData(cData);
		
		cData = new CoinData();
		cData.Type = CoinType.Basicx5;// 초코 종류
		cData.RegenCount = 5; // 초코 재생성 횟수
		cData.Score = 50;// 점수 증가량
		cData.Exp = 1; //경험치 증가량
		cData.HeartGauge = 0.01f; // 하트 게이지 증가량
		cData.Probability = 20; // 확률(1~100)
		DM.Inst.AddCoinData(cData);
		
		cData = new CoinData();
		cData.Type = CoinType.Basicx10;// 초코 종류
		cData.RegenCount = 10; // 초코 재생성 횟수
		cData.Score = 100;// 점수 증가량
		cData.Exp = 1; //경험치 증가량
		cData.HeartGauge = 0.01f; // 하트 게이지 증가량
		cData.Probability = 20; // 확률(1~100)
		DM.Inst.AddCoinData(cData);
		
		cData = new CoinData();
		cData.Type = CoinType.Box;// 초코 종류
		cData.RegenCount = 0; // 초코 재생성 횟수
		cData.Score = 500;// 점수 증가량
		cData.Exp = 0; //경험치 증가량
		cData.HeartGauge = 0.01f; // 하트 게이지 증가량
		cData.Probability = 10; // 확률(1~100)
		DM.Inst.AddCoinData(cData);
		
		cData = new CoinData();
		cData.Type = CoinType.LongPush;// 초코 종류
		cData.RegenCount = 0; // 초코 재생성 횟수
		cData.Score = 100;// 점수 증가량
		cData.Exp = 0; //경험치 증가량
		cData.HeartGauge = 0.01f; // 하트 게이지 증가량
		cData.Probability = 25; // 확률(1~100)
		cData.N1Value = 5; // 값 1
		cData.N2Value = -1; // 값 2
		DM.Inst.AddCoinData(cData);
		
		cData = new CoinData();
		cData.Type = CoinType.Shake;// 초코 종류
		cData.RegenCount = 0; // 초코 재생성 횟수
		cData.Score = 100;// 점수 증가량
		cData.Exp = 0; //경험치 증가량
		cData.HeartGauge = 0.01f; // 하트 게이지 증가량
		cData.Probability = 15; // 확률(1~100)
		cData.N1Value = 3; // 값 1
		cData.N2Value = -1; // 값 2
		DM.Inst.AddCoinData(cData);
		
		cData = new CoinData();
		cData.Type = CoinType.Wall;// 초코 종류
		cData.RegenCount = 0; // 초코 재생성 횟수
		cData.Score = 100;// 점수 증가량
		cData.Exp = 0; //경험치 증가량
		cData.HeartGauge = 0.01f; // 하트 게이지 증가량
		cData.Probability = 20; // 확률(1~100)
		cData.N1Value = 20; // 값 1
		cData.N2Value = -1; // 값 2
		DM.Inst.AddCoinData(cData);
	}
	
	private void MakeGuestComboData() {
		DM.Inst.ClearComboData();

		ComboData cData = new ComboData();
		cData.Type = ComboType.Double;
		cData.BonusCoinType = CoinType.Basicx2;
		cData.BonusScore = 20;
		DM.Inst.AddComboData(cData);
		
		cData = new ComboData();
		cData.Type = ComboType.Triple;
		cData.BonusCoinType = CoinType.Basicx5;
		cData.BonusScore = 50;
		DM.Inst.AddComboData(cData);

		cData = new ComboData();
		cData.Type = ComboType.Quadruple;
		cData.BonusCoinType = CoinType.Basicx10;
		cData.BonusScore = 100;
		DM.Inst.AddComboData(cData);
		
		cData = new ComboData();
		cData.Type = ComboType.Excellent;
		cData.BonusCoinType = CoinType.Box;
		cData.BonusScore = 500;
		DM.Inst.AddComboData(cData);
	}
	
	private void MakeGuestCollectionData() {
		DM.Inst.ClearCollectionData();

		CollectionData cClData = null;
		CollectionItemData cItemData = null;

		cClData = new CollectionData();
		cClData.Type = CollectionType.HeartChoco;
		cClData.Name = "러브러브 초콜릿";
		cClData.Description = "콜렉션을 소비하면 초코 10개가 떨어집니다.";
		cClData.LevelMin = 1; // 최소 레벨 1
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.BasicCoin; // 액션 타입
		cClData.N1Value = 10; // 값 1
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		// The three item entries below are filled in after the set has been passed to
		// AddCollectionData, through GetItemData on that same object.
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "밀크 하트 초콜릿";
		cItemData.Probability = 40;
		cItemData.Score = 100;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "딸기 하트 초콜릿";
		cItemData.Probability = 25;
		cItemData.Score = 200;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "오렌지 하트 초콜릿";
		cItemData.Probability = 15;
		cItemData.Score = 400;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.Chocochip;
		cClData.Name = "초코칩 쿠키";
		cClData.Description = "콜렉션을 소비하면 레벨업 경험치의 20%를 얻습니다.";
		cClData.LevelMin = 1; // 최소 레벨 1
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.Exp; // 액션 타입
		cClData.N1Value = 20; // 값 1 // 20 퍼센트
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "초코칩 쿠키";
		cItemData.Probability = 40;
		cItemData.Score = 100;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "화이트 초코칩 쿠키";
		cItemData.Probability = 25;
		cItemData.Score = 200;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "캔디 초코칩 쿠키";
		cItemData.Probability = 15;
		cItemData.Score = 400;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.Donut;
		cClData.Name = "도넛 파워";
		cClData.Description = "콜렉션을 소비하면 하트 게이지 20%를 채웁니다.";
		cClData.LevelMin = 6; // 최소 레벨 6
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.HeartGauge; // 액션 타입
		cClData.N1Value = 20; // 값 1 // 20 퍼센트
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "슈거 글레이즈 도넛";
		cItemData.Probability = 40;
		cItemData.Score = 120;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "초코 코팅 도넛";
		cItemData.Probability = 25;
		cItemData.Score = 240;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "스프링클드 도넛";
		cItemData.Probability = 15;
		cItemData.Score = 480;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.Milk;
		cClData.Name = "맛있는 우유";
		cClData.Description = "콜렉션을 소비하면 초코 박스가 1개 등장합니다.";
		cClData.LevelMin = 6; // 최소 레벨 6
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.ChocoBox; // 액션 타입
		cClData.N1Value = 1; // 값 1
		cClData.N2Value = 1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "생우유";
		cItemData.Probability = 40;
		cItemData.Score = 120;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "바나나 우유";
		cItemData.Probability = 25;
		cItemData.Score = 240;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "멜론 우유";
		cItemData.Probability = 15;
		cItemData.Score = 480;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.Waffle;
		cClData.Name = "바삭바삭 와플";
		cClData.Description = "콜렉션을 소비하면 초코 12개가 떨어집니다.";
		cClData.LevelMin = 11; // 최소 레벨 11
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.BasicCoin; // 액션 타입
		cClData.N1Value = 12; // 값 1
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "메이플 시럽 와플";
		cItemData.Probability = 40;
		cItemData.Score = 130;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "딸기 시럽 와플";
		cItemData.Probability = 25;
		cItemData.Score = 260;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "초코 시럽 와플";
		cItemData.Probability = 15;
		cItemData.Score = 520;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.TeddyCupcake;
		cClData.Name = "곰돌이 컵케이크";
		cClData.Description = "콜렉션을 소비하면 레벨업 경험치의 25%를 얻습니다.";
		cClData.LevelMin = 11; // 최소 레벨 11
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.Exp; // 액션 타입
		cClData.N1Value = 25; // 값 1
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "갈색곰 컵케이크";
		cItemData.Probability = 40;
		cItemData.Score = 130;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "백곰 컵케이크";
		cItemData.Probability = 25;
		cItemData.Score = 260;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "분홍곰 컵케이크";
		cItemData.Probability = 15;
		cItemData.Score = 520;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.Pudding;
		cClData.Name = "쫀득한 푸딩";
		cClData.Description = "콜렉션을 소비하면 하트 게이지 25%를 채웁니다.";
		cClData.LevelMin = 16; // 최소 레벨 16
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.HeartGauge; // 액션 타입
		cClData.N1Value = 25; // 값 1 // 25 퍼센트
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "갈색곰 컵케이크";
		cItemData.Probability = 40;
		cItemData.Score = 150;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "백곰 컵케이크";
		cItemData.Probability = 25;
		cItemData.Score = 300;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "분홍곰 컵케이크";
		cItemData.Probability = 15;
		cItemData.Score = 600;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.EasterEgg;
		cClData.Name = "달걀 초콜릿";
		cClData.Description = "콜렉션을 소비하면 초코 박스가 1~2개 등장합니다.";
		cClData.LevelMin = 16; // 최소 레벨 16
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.ChocoBox; // 액션 타입
		cClData.N1Value = 1; // 값 1
		cClData.N2Value = 2; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "병아리 달걀 초콜릿";
		cItemData.Probability = 40;
		cItemData.Score = 150;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "점박이 달걀 초콜릿";
		cItemData.Probability = 25;
		cItemData.Score = 300;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "물결무늬 달걀 초콜릿";
		cItemData.Probability = 15;
		cItemData.Score = 600;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.Cake;
		cClData.Name = "조각 케이크";
		cClData.Description = "콜렉션을 소비하면 초코 15개가 떨어집니다.";
		cClData.LevelMin = 21; // 최소 레벨 21
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.None; // 테마 성
		cClData.ActionType = CollectionActionType.BasicCoin; // 액션 타입
		cClData.N1Value = 15; // 값 1
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "티라미수 케이크";
		cItemData.Probability = 40;
		cItemData.Score = 160;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "체리 치즈케이크";
		cItemData.Probability = 25;
		cItemData.Score = 320;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "초콜릿 치즈케이크";
		cItemData.Probability = 15;
		cItemData.Score = 640;
		cItemData.HeartGauge = 0.01f;
		
		cClData = new CollectionData();
		cClData.Type = CollectionType.ThemeXmas;
		cClData.Name = "크리스마스 콜렉션";
		cClData.Description = "콜렉션을 소비하면 코액 초코 5개가 떨어집니다.";
		cClData.LevelMin = 1; // 최소 레벨 1
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.Christmas; // 테마 성
		cClData.ActionType = CollectionActionType.BasicCoinXRandom; // 액션 타입
		cClData.N1Value = 5; // 값 1
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "지팡이 막대사탕";
		cItemData.Probability = 30;
		cItemData.Score = 300;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "눈사람 사탕";
		cItemData.Probability = 30;
		cItemData.Score = 300;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "트리 쿠키";
		cItemData.Probability = 30;
		cItemData.Score = 300;
		cItemData.HeartGauge = 0.01f;

		cClData = new CollectionData();
		cClData.Type = CollectionType.ThemeCookie;
		cClData.Name = "생강인형 쿠키";
		cClData.Description = "콜렉션을 소비하면 초코 10개가 떨어집니다.";
		cClData.LevelMin = 1; // 최소 레벨 1
		cClData.LevelMax = int.MaxValue; // 최대 레벨 Max
		cClData.ThemeCastle = ThemeCastleType.Cookie; // 테마 성
		cClData.ActionType = CollectionActionType.BasicCoin; // 액션 타입
		cClData.N1Value = 10; // 값 1
		cClData.N2Value = -1; // 값 2
		cClData.N3Value = -1; // 값 3
		cClData.Probability = 30; // 확률(1~100)
		
		DM.Inst.AddCollectionData(cClData);
		
		cItemData = cClData.GetItemData(CollectionItemType.A);
		cItemData.Name = "초코 생강인형";
		cItemData.Probability = 30;
		cItemData.Score = 300;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.B);
		cItemData.Name = "화이트 생강인형";
		cItemData.Probability = 30;
		cItemData.Score = 300;
		cItemData.HeartGauge = 0.01f;
		
		cItemData = cClData.GetItemData(CollectionItemType.C);
		cItemData.Name = "핑크 생강인형";
		cItemData.Probability = 30;
		cItemData.Score = 300;
		cItemData.HeartGauge = 0.01f;
	}

	private void MakeGuestMyInfoData() {
		DM.Inst.PlayerData.LastLogoutTime = 0; // 전회 로그아웃 시간
		DM.Inst.PlayerData.Level = 1; // 레벨
		DM.Inst.PlayerData.Exp = 0; // 경험치
		DM.Inst.PlayerData.Score = 0; // 점수
		// A new guest starts with LastScore 10 while Score and TotalScore start at 0.
		DM.Inst.PlayerData.LastScore = 10; // 기본 점수 10
		DM.Inst.PlayerData.TotalScore = 0; // 총 점수
		DM.Inst.PlayerData.Coin = 50; // 게임 화폐
		DM.Inst.PlayerData.Cacao = 0; // 유료 화폐
        DM.Inst.PlayerData.Shake = 3; // 로컬 백업 테스트를 위해서 1 -> 3으로 처리
        DM.Inst.PlayerData.ChocoBox = 5; // 로컬 백업 테스트를 위해서 3 -> 5으로 처리
		DM.Inst.PlayerData.ShakeGiftCount = 10; // 우정선물 것수
		DM.Inst.PlayerData.ChocoBoxGiftCount = 10; // 보물선물 갯수
		DM.Inst.PlayerData.HeartGauge = 0.0f; // 하트 게이지
		DM.Inst.PlayerData.HeartScore = 0; // 하트 점수
		DM.Inst.PlayerData.HeartDeltaTime = 0.0f; // 하트 점수 증대시간
		DM.Inst.PlayerData.HeartPlayTime = 0.0f; // 하트 타임 남은 시간
		DM.Inst.PlayerData.MsgBlocked = false; // 메시지 박스 받지 말라고 설정했는지 여부()

		DM.Inst.PlayerData.ReviewRewarded = false; // 리뷰 보상 지급 여부
		DM.Inst.PlayerData.BannerRewarded = false; // 베너 보상 지급 여부
		DM.Inst.PlayerData.OpenRewarded = false; // 오픈 보상 여부

		// CollectionType
		for (int i = 0; i < (int) CollectionType.Max; i++) {
			for (int j = 0; j < (int) CollectionItemType.Max; j++) {
				DM.Inst.PlayerData.SetCollection((CollectionType)i, (CollectionItemType)j, 0);
			}
		}

		// ThemeType.Castle, ThemeType.Coin
		DM.Inst.PlayerData.ClearThemeList(ThemeType.Castle);
		DM.Inst.PlayerData.ClearThemeList(ThemeType.Coin);
		// Theme item 0 of each type is granted right after the lists are cleared and then marked
		// as in use. This matches the index-0 base entries that ThemeShopItemList adds for Castle
		// and Coin.
		DM.Inst.PlayerData.AddThemeItem(ThemeType.Castle, 0);
		DM.Inst.PlayerData.AddThemeItem(ThemeType.Coin, 0);
		DM.Inst.PlayerData.SetUsedThemeItem(ThemeType.Castle, 0);
		DM.Inst.PlayerData.SetUsedThemeItem(ThemeType.Coin, 0);
	}

	private void MakeGuestEventInfoData() {
		DM.Inst.ClearEventData();
	}
	
	private void MakeGuestGoodsEventListData() {
		DM.Inst.ClearGoodsEventData();
	}
	
	/// <summary>
	/// Bonus rates are relative to the first entry. Its items-per-payment ratio is the baseline and
	/// gets 0. Each later entry gets the percent by which its own ratio beats that baseline,
	/// rounded to the nearest integer. The list order therefore decides the baseline, and the first
	/// entry needs a non-zero payment count for the others to divide by. An empty list changes
	/// nothing.
	/// </summary>
	private void CalcBonusRate(List<ShopItemData> itemList) {
		int itemCount = itemList.Count;

		ShopItemData itemData = null;

		// baseRate is reset to 0 on every call, so nothing carries over from one list to the next.
		float baseRate = 0.0f;
		float itemRate = 0.0f;

		for (int i = 0; i < itemCount; ++i) {
			itemData = itemList[i];

			// An entry with a payment count of 0 gets no bonus and never computes its own ratio,
			// so it cannot divide by zero itself. If such an entry comes first, baseRate keeps its
			// starting value of 0.
			if (itemData.PaymentCount == 0) {
				itemData.BonusRate = 0;
			} else {
				if (i == 0) {
					baseRate = (float)itemData.ItemCount / (float)itemData.PaymentCount;
					itemData.BonusRate = 0;
				} else {
					itemRate = (float)itemData.ItemCount / (float)itemData.PaymentCount;
					// For example, a first entry of 10 items for 1000 gives a baseline of 0.01. A
					// later entry of 35 for 2610 gives 0.01341, and (1.341 - 1) * 100 rounds to
					// 34. Likewise, 1 for 4 followed by 3 for 10 gives (0.3 / 0.25 - 1) * 100 =
					// 20.
					itemData.BonusRate = Mathf.RoundToInt(((itemRate / baseRate) - 1.0f) * 100);
				}
			}
		}
	}
}
