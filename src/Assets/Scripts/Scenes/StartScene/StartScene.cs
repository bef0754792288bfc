/*
 * Drives the start screen and the login sequence that leads to the friend scene. The start,
 * restore and guest buttons all go through StartLogin, which shows the provision popup if it is
 * required. Otherwise it begins a chain in which each network or KakaoMgr callback checks its
 * result and issues the next call: server config, version check, Kakao login, my info and friends,
 * game login, notice, common info, player data and in-game data, then the event, goods-event, shop
 * and theme-shop lists before fading out to FriendScene. Any error goes through
 * ProcessErrorMessage, which clears m_IsStarting so a button can retry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StartScene : FadableScene
{
	private const string SCENE_RES_PATH = "Prefabs/StartScene/";
	/// <summary>
	/// Read once from the CHOCO_CONFIG_SERVER_URL environment variable when the type initializes;
	/// the fallback applies only when the variable is unset.
	/// </summary>
	public static readonly string CONFIG_SERVER_URL = Environment.GetEnvironmentVariable("CHOCO_CONFIG_SERVER_URL") ?? "";

	private GameObject		m_StartSceneUI;

	private GameObject		m_StartBtnObj;
	private GameObject		m_RestoreBtnObj;
	private GameObject		m_GuestBtnObj;
	private GameObject		m_VersionTextObj;

	/// <summary>
	/// True while a login chain runs; only errors and the restore path set it back to false, so
	/// after a successful start every button is ignored during the scene change.
	/// </summary>
	private bool			m_IsStarting;
	private bool			m_IsRestore;
	/// <summary>
	/// Set once in-game data has arrived, so later presses skip the data-loading steps.
	/// </summary>
	private bool			m_DataLoaded;
	/// <summary>
	/// The ShopItemType value currently being requested; ShopItemList is called once per type.
	/// </summary>
	private int				m_ShopItemTypeIndex;
	private string			m_KakaoToken;
	private string			m_MarketURL;

	public override void LoadScene()
	{
		base.LoadScene();
		FindGameObjects();
		InitUIControls();
	}

	public override void LateLoadScene()
	{
		base.LateLoadScene();
		GL.Inst.LoadingUI.Show(false);
		// The fade-in starts here, and OnFadeInEnd follows FADE_DURATION later.
		DoFadeIn();
	}

	public override void DestroyScene()
	{
		Destroy(m_StartSceneUI);
		base.DestroyScene();
	}

	protected override void OnFadeInEnd()
	{
		if (DM.Inst.ConfigData.ShowProvision)
		{
			// Shown as soon as the fade-in ends when the config requires it, with no accept action
			// attached.
			ShowProvisionPopup(null);
		}
	}

	private void FindGameObjects()
	{
		// The UI prefab is instantiated under UIMgrObj and destroyed in DestroyScene.
		m_StartSceneUI = Instantiate(Resources.Load(SCENE_RES_PATH + "StartSceneUI")) as GameObject;
		m_StartSceneUI.transform.parent = GL.Inst.UIMgrObj.transform;

		m_StartBtnObj = m_StartSceneUI.transform.FindChild("StartBtn").gameObject;
		m_RestoreBtnObj = m_StartSceneUI.transform.FindChild("RestoreBtn").gameObject;
		m_VersionTextObj = m_StartSceneUI.transform.FindChild("VersionText").gameObject;

		// GuestBtn is looked up only when guest login is supported; otherwise m_GuestBtnObj stays
		// null and InitUIControls skips its handler.
		if (GL.Inst.IsGuestLoginSupport())
		{
			m_GuestBtnObj = m_StartSceneUI.transform.FindChild("GuestBtn").gameObject;
		}
	}

	private void InitUIControls()
	{
		m_StartBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnStartBtnClick;
		m_RestoreBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnRestoreBtnClick;

		if (m_GuestBtnObj != null)
		{
			m_GuestBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnGuestBtnClick;
		}

		m_VersionTextObj.GetComponent<SpriteText>().Text = DM.Inst.ConfigData.CurrVersion;
	}

	private void OnStartBtnClick()
	{
		StartLogin(false);
	}

	private void OnRestoreBtnClick()
	{
		StartLogin(true);
	}

	private void OnGuestBtnClick()
	{
		// Ignored while a start is running and once player data has loaded, so a guest login can't
		// replace data already fetched by another login.
		if (m_IsStarting || m_DataLoaded) return;

		if (!GL.Inst.KakaoMgr.IsKakaoGuest())
		{
			// DoGuestLogin runs only when KakaoMgr is not already in guest mode; the normal start
			// then follows.
			GL.Inst.DoGuestLogin();
		}
		StartLogin(false);
	}

	private void StartLogin(bool restore)
	{
		if (m_IsStarting) return;

		if (DM.Inst.ConfigData.ShowProvision)
		{
			// The popup receives the pressed button's handler as its accept delegate, and this
			// call returns without starting anything.
			ShowProvisionPopup(restore ? (Action) OnRestoreBtnClick : OnStartBtnClick);
			return;
		}

		m_IsStarting = true;
		m_IsRestore = restore;
		GL.Inst.LoadingUI.Show(true);

		// A retry after a finished data load goes straight to the last stage.
		if (m_DataLoaded)
		{
			EndPlayerDataLoading();
		}
		else
		{
			LogStep("LoadServerConfig");
			GL.Inst.NetworkMgr.LoadServerConfig(CONFIG_SERVER_URL, LoadServerConfigCallBack);
		}
	}

	private void ShowProvisionPopup(Action acceptDele)
	{
		GL.Inst.PopupMgr.DestroyAllPopup();

		ProvisionPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Provision) as ProvisionPopup;
		popup.SetAcceptDelegate(acceptDele);
	}

	private void LoadServerConfigCallBack(LoadServerConfigCBData cbData)
	{
		// A failed request and a non-zero ServerState both stop the chain; the latter shows the
		// server's NoticeText.
		if (cbData.Result.Code != 0)
		{
			ProcessErrorMessage(cbData.Result.Message);
		}
		else if (cbData.ServerState != 0)
		{
			ProcessErrorMessage(cbData.NoticeText);
		}
		else
		{
			LogStep("VersionCheck");
			GL.Inst.NetworkMgr.VersionCheck(GL.Inst.GetMarKetType(), DM.Inst.ConfigData.CurrVersion, VersionCheckCallBack);
		}
	}

	private void VersionCheckCallBack(VersionCheckCBData cbData)
	{
		if (cbData.Result.Code == 1 || cbData.Result.Code == 2)
		{
			// Codes 1 and 2 both lead to the OLD_VERSION alert; the market URL is stored first
			// because GoMarket reads it when the alert's delegate fires.
			m_MarketURL = cbData.MarketURL;
			ProcessErrorMessage(NTMSG.OLD_VERSION).SetDelegate(GoMarket);
			return;
		}

		// Any other non-zero code stops the chain.
		if (IsError(cbData.Result, 0)) return;

		DM.Inst.CurrentSeason = cbData.SeasonType;

		LogStep("KakaoLogin");
		GL.Inst.KakaoMgr.Init();
		GL.Inst.KakaoMgr.KakaoLogin(KakaoLoginCallBack);
	}

	private void GoMarket()
	{
		GL.Inst.GoURL(m_MarketURL);
	}

	private void KakaoLoginCallBack(string result)
	{
		// Only the status of the login reply is checked; nothing else is read from it.
		if (ReadKakaoResult(result) == null) return;

		GL.Inst.KakaoMgr.KakaoMyInfo(KakaoMyInfoCallBack);
	}

	private void KakaoMyInfoCallBack(string result)
	{
		Dictionary<string, object> dict = ReadKakaoResult(result);
		if (dict == null) return;

		PlayerData pData = DM.Inst.PlayerData;
		pData.ID = JsonUtil.GetLongValue(dict, "user_id");
		pData.NickName = JsonUtil.GetStringValue(dict, "nickname");
		pData.PictureUrl = JsonUtil.GetStringValue(dict, "profile_image_url");
		pData.MsgBlockedKakao = JsonUtil.GetBoolValue(dict, "message_blocked");
		// The "hased_talk_user_id" value is kept and passed to the game login call.
		m_KakaoToken = JsonUtil.GetStringValue(dict, "hased_talk_user_id");

		GL.Inst.KakaoMgr.KakaoFriends(KakaoFriendsCallBack);
	}

	private void KakaoFriendsCallBack(string result)
	{
		Dictionary<string, object> dict = ReadKakaoResult(result);
		if (dict == null) return;

		// Both dictionaries are rebuilt from scratch, and a missing list leaves its dictionary
		// empty.
		ReadFriends(JsonUtil.GetListValue(dict, "app_friends_info"), DM.Inst.PlayerData.AppFriendDict);
		ReadFriends(JsonUtil.GetListValue(dict, "friends_info"), DM.Inst.PlayerData.FriendDict);

		LogStep("Login");
		GL.Inst.NetworkMgr.Login(GL.Inst.GetMarKetType(), DM.Inst.PlayerData.ID, m_KakaoToken, GL.Inst.KakaoMgr.GetPhoneNumber(), LoginCallBack);
	}

	private void ReadFriends(List<object> friendList, Dictionary<long, FriendData> friendDict)
	{
		// Cleared first so a retried login doesn't keep old friends; entries that aren't JSON
		// objects are skipped, and a repeated user_id keeps the last entry.
		friendDict.Clear();
		if (friendList == null) return;

		foreach (object friendObj in friendList)
		{
			Dictionary<string, object> info = friendObj as Dictionary<string, object>;
			if (info == null) continue;

			FriendData fData = new FriendData();
			fData.ID = JsonUtil.GetLongValue(info, "user_id");
			fData.NickName = JsonUtil.GetStringValue(info, "nickname");
			fData.PictureUrl = JsonUtil.GetStringValue(info, "profile_image_url");
			fData.MsgBlockedKakao = JsonUtil.GetBoolValue(info, "message_blocked");
			friendDict[fData.ID] = fData;
		}
	}

	private void LoginCallBack(LoginCBData cbData)
	{
		// Codes 1 and 2 get their own messages before the general check.
		if (cbData.Result.Code == 1)
		{
			ProcessErrorMessage(NTMSG.BLOCKED_USER);
			return;
		}
		if (cbData.Result.Code == 2)
		{
			ProcessErrorMessage(NTMSG.UNREGISTERED_USER);
			return;
		}
		if (IsError(cbData.Result, 0)) return;

		// Reset so the list holds exactly this login reply.
		DM.Inst.LoginDataList.Clear();
		DM.Inst.LoginDataList.Add(cbData);
		GL.Inst.ScoreRstMgr.RemainTime = cbData.ListResetTime;
		GL.Inst.ScoreRstMgr.ServerTime = cbData.LoginTime;

		LogStep("Notice");
		GL.Inst.NetworkMgr.Notice(GL.Inst.GetMarKetType(), NoticeCallBack);
	}

	private void NoticeCallBack(NoticeCBData cbData)
	{
		// okCode is 1 here, so a notice reply with code 1 is accepted like 0.
		if (IsError(cbData.Result, 1)) return;

		DM.Inst.NoticeList = cbData.NoticeList;

		LogStep("CommonInfo");
		GL.Inst.NetworkMgr.CommonInfo(CommonInfoCallBack);
	}

	private void CommonInfoCallBack(CommonInfoCBData cbData)
	{
		if (IsError(cbData.Result, 0)) return;

		LogStep("MyInfo");
		DM.Inst.ReadPlayerData(MyInfoCallBack);
	}

	private void MyInfoCallBack(MyInfoCBData cbData)
	{
		if (IsError(cbData.Result, 0)) return;

		LogStep("InGameData");
		DM.Inst.ReadPlayerInGameData(InGameDataCallBack);
	}

	private void InGameDataCallBack(InGameDataCBData cbData)
	{
		if (IsError(cbData.Result, 1)) return;

		// Code 1 passes as well: code 0 stores cbData.GameData, while code 1 stores null.
		DM.Inst.PlayerData.InGameData = (cbData.Result.Code == 0) ? cbData.GameData : null;
		m_DataLoaded = true;

		EndPlayerDataLoading();
	}

	private void EndPlayerDataLoading()
	{
		// The restore path ends the chain here, releasing m_IsStarting and the loading UI before
		// restoring.
		if (m_IsRestore)
		{
			m_IsStarting = false;
			GL.Inst.LoadingUI.Show(false);
			RestoreUserData();
		}
		else
		{
			LogStep("EventInfo");
			GL.Inst.NetworkMgr.EventInfo(GL.Inst.GetMarKetType(), EventInfoCallBack);
		}
	}

	private void RestoreUserData()
	{
		LogStep("Restore");
		DM.Inst.UserDataState = 2;
		DM.Inst.GetUserLevel();
	}

	private void EventInfoCallBack(EventInfoCBData cbData)
	{
		if (IsError(cbData.Result, 0)) return;

		LogStep("GoodsEventList");
		GL.Inst.NetworkMgr.GoodsEventList(GL.Inst.GetMarKetType(), DM.Inst.PlayerData.ID, GoodsEventListCallBack);
	}

	private void GoodsEventListCallBack(GoodsEventListCBData cbData)
	{
		if (IsError(cbData.Result, 0)) return;

		LogStep("ShopItemList");
		// Starts with ShopItemType value 0.
		m_ShopItemTypeIndex = 0;
		GL.Inst.NetworkMgr.ShopItemList((ShopItemType) m_ShopItemTypeIndex, ShopItemListCallBack);
	}

	private void ShopItemListCallBack(ShopItemListCBData cbData)
	{
		if (IsError(cbData.Result, 0)) return;

		m_ShopItemTypeIndex++;
		// Requests continue while the next integer is a defined ShopItemType, so contiguous values
		// 0, 1, 2 give three requests; the first undefined value moves on to the theme shop list.
		if (Enum.IsDefined(typeof(ShopItemType), m_ShopItemTypeIndex))
		{
			GL.Inst.NetworkMgr.ShopItemList((ShopItemType) m_ShopItemTypeIndex, ShopItemListCallBack);
		}
		else
		{
			LogStep("ThemeShopItemList");
			GL.Inst.NetworkMgr.ThemeShopItemList(ThemeShopItemListCallBack);
		}
	}

	private void ThemeShopItemListCallBack(ThemeShopItemListCBData cbData)
	{
		if (IsError(cbData.Result, 0)) return;

		LogStep("FriendScene");
		// m_IsStarting stays true here, so no button can start another chain during the fade; the
		// scene launch is given FadeOutDuration.
		DoFadeOut();
		GL.Inst.SceneMgr.LaunchScene(SceneType.FriendScene, FadeOutDuration, false);
	}

	private void LogStep(string step)
	{
		Debug.Log("StartScene::" + step);
	}

	// a result other than 0 and okCode shows its message and stops the start.
	private bool IsError(CommonCBData result, int okCode)
	{
		// With okCode 1, codes 0 and 1 pass and code 2 raises an alert; with okCode 0, only 0
		// passes.
		if (result.Code == 0 || result.Code == okCode) return false;

		ProcessErrorMessage(result.Message);
		return true;
	}

	// the answer of a Kakao call, or null after showing its error.
	private Dictionary<string, object> ReadKakaoResult(string result)
	{
		string msg;
		Dictionary<string, object> dict = JsonUtil.JsonDeserialize(result);
		if (KakaoUtil.CheckStatusCode(dict, out msg)) return dict;

		ProcessErrorMessage(msg);
		return null;
	}

	private AlertPopup ProcessErrorMessage(string errorMsg)
	{
		// Resets m_IsStarting and hides the loading UI so any start button can retry; the alert is
		// returned so VersionCheckCallBack can attach GoMarket.
		m_IsStarting = false;
		GL.Inst.LoadingUI.Show(false);

		AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText(errorMsg);
		return alert;
	}
}
