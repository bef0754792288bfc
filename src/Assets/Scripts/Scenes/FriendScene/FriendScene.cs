/*
 * Runs the friend ranking scene, from loading its UI and data to handing off to other scenes.
 * LoadScene builds the UI from a prefab, loads textures, attaches UI components that each get a
 * reference back to this scene, and moves both list panels out of view. LateLoadScene starts a
 * chain of three network requests, and each callback starts the next one only on success. After
 * the last one, EndNetworkLoading fills the UI, shows the score list and fades in. Popups receive
 * this class's delegates, which copy the current values from DM.Inst.PlayerData into the info and
 * message-count UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Scene controller that owns the instantiated UI root and exposes the public handlers that its UI
/// components and popups call back into.
/// </summary>
public class FriendScene : FadableScene
{
	#region NESTED_ENUM
	/// <summary>
	/// SetRankList acts only on Score and Heart; any other value is stored as the current type and
	/// changes nothing on screen.
	/// </summary>
	public enum RankType
	{
		None = -1, Score = 0, Heart, Count
	}
	/// <summary>
	/// Values 0 to 4 index m_GiftBtnTextures, and Count sets the array length.
	/// </summary>
	public enum GiftBtnType
	{
		/// <summary>
		/// Each member name is formatted into GIFTBTN_TEX_PATH, so renaming a member changes which
		/// texture resource is loaded.
		/// </summary>
		None = -1, MineOff = 0, MineOn, FriendOff, FriendOn, FriendChocoOn, Count
	}
	#endregion
	#region CONST_PRIVATE

	private const string MSG_CONFIRM_RELOAD = "다시 시도 하시겠습니까?";
	private const string FIRST_LOGIN_MESSAGE = "오늘 처음으로 접속하셨어요!";
	private const string RANK_RESET_MESSAGE = "점수 및 순위를 갱신중입니다.\n약 1분 후 다시 접속해 주세요.";

	private const string MSG_KAKAOSTORY_SUCCESS = "카카오스토리에 포스팅하였습니다.";
	private const string MSG_KAKAOSTORY_FAIL = "카카오스토리에 포스팅하지 못했습니다.";
	private const string MSG_NETWORK_FAIL = "네트워크 연결상태를 확인해 주세요.";

	private const string SCENE_RES_PATH = "Prefabs/FriendScene/";

	/// <summary>
	/// "{0:0}" writes the loop index as a whole number, so RANK_TEX_COUNT of 4 loads rank_0 through
	/// rank_3.
	/// </summary>
	private const string RANK_TEX_PATH = "Textures/FriendScene/rank_{0:0}";
	private const string LEVEL_TEX_PATH = "Textures/FriendScene/level_{0:0}";
	private const string CROWN_TEX_PATH = "Textures/FriendScene/crown_{0:0}";
	private const string GIFTBTN_TEX_PATH = "Textures/FriendScene/Gift_{0}";
	private const string MYRANKBG_TEX_PATH = "Textures/FriendScene/ListBGMine";

	/// <summary>
	/// These counts fix the array lengths, so indexes into RankTextures, LevelTextures and
	/// CrownTextures must stay below 4, 21 and 3.
	/// </summary>
	private const int RANK_TEX_COUNT = 4;
	private const int LEVEL_TEX_COUNT = 21;
	private const int CROWN_TEX_COUNT = 3;
	
	#endregion
	#region INSTANCE_VAILABLE
	
	private GameObject		m_UIManager;
	private GameObject 		m_FriendSceneUI;

	#endregion
	#region PRIVATE
	
	// UI 게임 오브젝트들
	private GameObject					m_MenuBtnUIObj;				// 메뉴버튼 UI 게임 오브젝트
	private GameObject					m_FriendListUIObj;			// 친구리스트 UI 게임 오브젝트
	private GameObject					m_HeartListUIObj;			// 하트리스트 UI 게임 오브젝트
	private GameObject					m_MyInfoUIObj;				// 내 정보 UI 게임 오브젝트
	private GameObject					m_TimeTextUIObj;			// 남은 시간 UI 게임 오브젝트
	private GameObject					m_MsgCountUIObj;			// 메시지 카운팅 UI 게임 오브젝트

	// UI 컴포넌트들
	private FriendSceneButtons			m_MenuBtnUI;				// 메뉴 버튼 UI
	private FriendListUI				m_FriendListUI;				// 친구 리스트 UI
	private HeartListUI					m_HeartListUI;				// 하트 리스트 UI
	private MyInfoUI					m_MyInfoUI;					// 내 정보 UI
	private TimeTextUI					m_TimeTextUI;				// 남은 시간 UI
	private MessageCountUI				m_MsgCountUI;				// 메시지 카운팅 UI

	// 텍스쳐들
	private Texture2D[]					m_RankTextures;				// 순위 텍스쳐 배열
	private Texture2D[]					m_LevelTextures;			// 레벨 텍스쳐 배열
	private Texture2D[]					m_CrownTextures;			// 왕관 텍스쳐 배열
	private Texture2D[]					m_GiftBtnTextures;			// 선물 보내기 버튼 텍스쳐
	private Texture2D					m_MyRankBGTexture;			// 내순위 배경 텍스쳐

	// 특수 변수들
	private Vector3						m_FriendListUIPos;			// 친구 리스트 UI 위치
	/// <summary>
	/// These are the on-screen positions captured before the panels are hidden; assigning one back
	/// is how a panel is shown again.
	/// </summary>
	private Vector3						m_HeartListUIPos;			// 하트 리스트 UI 위치

	/// <summary>
	/// MessagePopupDele reads this to rebuild whichever list was showing.
	/// </summary>
	private RankType					m_CurrRankListType;			// 현재 출력 되고 있는 리스트 타입
	/// <summary>
	/// Set when a capture starts and cleared in KakaoStoryCallBack, so a second press during a post
	/// starts no second capture.
	/// </summary>
	private bool						m_IsKakaoStoryPosting;		// 카카오스토리 포스팅 체크
	
	#endregion

	#region PUBLIC_PROPERTY

	// 순위 텍스쳐 배열을 돌려준다
	public Texture2D[] RankTextures
	{
		get { return m_RankTextures; }
	}

	// 레벨 텍스쳐 배열을 돌려준다
	public Texture2D[] LevelTextures
	{
		get { return m_LevelTextures; }
	}

	// 왕관 텍스쳐 배열을 돌려준다
	public Texture2D[] CrownTextures
	{
		get { return m_CrownTextures; }
	}

	// 내 순위 배경 텍스쳐를 돌려준다
	public Texture2D MyRankBGTexture
	{
		get { return m_MyRankBGTexture; }
	}
	#endregion

	#region UNITY_FUNCTION
	/// <summary>
	/// FindGameObjects must run before InitFriendSceneUI because the components are added to the
	/// objects it finds. The loading UI shown here stays up until EndNetworkLoading or an error
	/// popup hides it.
	/// </summary>
	public override void LoadScene()
	{
		GL.Inst.LoadingUI.Show(true);
		base.LoadScene();
		FindGameObjects();
		LoadTextures();
		InitFriendSceneUI();
		
		m_IsKakaoStoryPosting = false;
	}

	public override void LateLoadScene ()
	{
		// The network chain starts only after LoadScene has created every UI component that the
		// final callback writes to.
		base.LateLoadScene();
		StartNetworkLoading();
	}

	public override void DestroyScene()
	{
		// The coin delegate registered in EndNetworkLoading is removed first, so it cannot call
		// into UI that is about to be destroyed.
		GL.Inst.CoinGenMgr.ClearCoinGenDelegate();
		Destroy(m_FriendSceneUI);
		DM.Inst.PlayerData.DestroyFriendImages();
		
		base.DestroyScene();
	}
	#endregion
	#region PUBLIC

	// 네트워킹 로딩을 할 경우 호출해 주어야한다 
	public void StartNetworkLoading()
	{
		// The chain runs friend list, then heart friend list, then gift message list; any failure
		// stops it at ProcessErrorMessage.
		GL.Inst.NetworkMgr.FriendList(DM.Inst.PlayerData, FriendListCallBack);
	}

	public void FriendListCallBack(FriendListCBData cbData)
	{
		if(cbData.Result.Code == (int) ErrorCode.NoError)
		{
			// A reset time under 60 (for example 30) shows the rank-reset alert, which quits the
			// app when dismissed. The rest of the chain is never requested.
			if(cbData.ListResetTime < 60f)
			{
				ProcessRankResetMessage();
			}
			else
			{
				// The reset timing is stored before the next request, so ScoreRstMgr already has
				// it when the time text starts updating.
				GL.Inst.ScoreRstMgr.RemainTime = cbData.ListResetTime;
				GL.Inst.ScoreRstMgr.ServerTime = cbData.ServerTime;
				GL.Inst.NetworkMgr.HeartFriendList(DM.Inst.PlayerData, HeartFriendListCallBack);
			}
		}
		else
		{
			ProcessErrorMessage(cbData.Result.Message);
		}
	}
	
	public void HeartFriendListCallBack(HeartFriendListCBData cbData)
	{
		if(cbData.Result.Code == (int) ErrorCode.NoError)
		{
			GL.Inst.NetworkMgr.GiftMessageList(DM.Inst.PlayerData, GiftMessageListCallBack);
		}
		else
		{
			ProcessErrorMessage(cbData.Result.Message);
		}
	}
	
	public void GiftMessageListCallBack(GiftMessageListCBData cbData)
	{
		if(cbData.Result.Code == (int) ErrorCode.NoError)
		{
			// Reached only after all three requests have succeeded.
			EndNetworkLoading();
		}
		else
		{
			ProcessErrorMessage(cbData.Result.Message);
		}
	}
	
	/// <summary>
	/// The steps fill the UI, show the score list, register the coin delegate, start music, hide
	/// the loading UI and fade in, in that order. The fade-in comes last so the screen appears
	/// fully built.
	/// </summary>
	public void EndNetworkLoading()
	{
		m_MyInfoUI.SetMyInfoUI();
		m_TimeTextUI.IsUpdateTime = true;
		// The badge count is the number of entries in GiftMessageDict.
		m_MsgCountUI.Count = DM.Inst.PlayerData.GiftMessageDict.Count;
		
		SetRankList(RankType.Score);
		
		// 코인 증가에 따른 게임콜백
		GL.Inst.CoinGenMgr.SetCoinGenDelegate(CoinGenDele);
		
		if (DM.Inst.CurrentSeason == SeasonType.Christmas)
		{
			GL.Inst.SoundMgr.PlaySound(PlayType.Loop, FriendSceneSound.BGMFriendSceneChristmas);
		}
		else
		{
			GL.Inst.SoundMgr.PlaySound(PlayType.Loop, FriendSceneSound.BGMFriendScene);
		}
		GL.Inst.LoadingUI.Show(false);
		// 모든 작업을 끝내고 화면이 모양새를 갖추면 페이드인으로 보이도록 하자
		DoFadeIn();
	}

	// 선물 보내기 버튼 타입별 텍스쳐를 돌려준다
	public Texture2D GetGiftBtnTexture(GiftBtnType type)
	{
		// The enum value is used directly as the index, so None (-1) or Count (5) falls outside
		// the array.
		return m_GiftBtnTextures[(int) type];
	}

	// 리스트 타입을 결정한다
	public void SetRankList(RankType type)
	{
		// The type is stored first so that MessagePopupDele can rebuild the same list later.
		m_CurrRankListType = type;
		
		if(type == RankType.Score)
		{
			// The score list is filled, an invite item is appended, and the view is focused on the
			// player's own rank. The heart list is then emptied and pushed out of view, and the
			// friend panel is returned to its saved position.
			m_FriendListUI.SetListItem(DM.Inst.PlayerData.AppFriendScoreList);
			m_FriendListUI.AddInviteItem();
			
			m_FriendListUI.SetFocusOnMyRank();
			
			m_HeartListUI.ClearListItem();
			
			HideListUIObj(m_HeartListUIObj, m_HeartListUIPos);
			m_FriendListUIObj.transform.localPosition = m_FriendListUIPos;
			
			// The empty flag is always false for the score list.
			m_MenuBtnUI.SetFriendListEmpty(false);
		}
		else if(type == RankType.Heart)
		{
			m_HeartListUI.SetListItem(DM.Inst.PlayerData.AppFriendHeartList);
			
			m_FriendListUI.ClearListItem();
			
			HideListUIObj(m_FriendListUIObj, m_FriendListUIPos);
			m_HeartListUIObj.transform.localPosition = m_HeartListUIPos;
			
			// The empty flag is true only when the heart list has no entries.
			m_MenuBtnUI.SetFriendListEmpty(DM.Inst.PlayerData.AppFriendHeartList.Count == 0);
			
			ShowHelpPopup();
		}
	}
	
	public void CacaoShopDele()
	{
		m_MyInfoUI.Cacao = DM.Inst.PlayerData.Cacao;
	}
	
	/// <summary>
	/// Choco shop purchases can change coin as well as Cacao, so both are refreshed.
	/// </summary>
	public void ChocoShopDele()
	{
		m_MyInfoUI.Cacao = DM.Inst.PlayerData.Cacao;
		m_MyInfoUI.Coin = DM.Inst.PlayerData.Coin;
	}
	
	public void ThemeShopDele()
	{
		m_MyInfoUI.Cacao = DM.Inst.PlayerData.Cacao;
	}
	
	public void CoinGenDele()
	{
		m_MyInfoUI.Coin = DM.Inst.PlayerData.Coin;
	}
	
	/// <summary>
	/// An invite reward can add Cacao or coin, so both displays are refreshed.
	/// </summary>
	public void InviteRewardDele()
	{
		m_MyInfoUI.Cacao = DM.Inst.PlayerData.Cacao;
		m_MyInfoUI.Coin = DM.Inst.PlayerData.Coin;
	}
	
	public void MessageReceiveDele()
	{
		m_MyInfoUI.Coin = DM.Inst.PlayerData.Coin;
		m_MyInfoUI.Cacao = DM.Inst.PlayerData.Cacao;
		m_MyInfoUI.Score = DM.Inst.PlayerData.Score;				// 스코어도 갱신해줘야한다
		// The badge is recounted from GiftMessageDict after messages are received.
		m_MsgCountUI.Count = DM.Inst.PlayerData.GiftMessageDict.Count;
	}
	
	//보관함에서 선물을 보낸 경우 리스트를 새로고침해준다
	public void MessagePopupDele()
	{
		// Both lists are re-sorted so that rebuilding either type from m_CurrRankListType shows
		// the changed data.
		DM.Inst.PlayerData.SortFriendScoreList();
		DM.Inst.PlayerData.SortFriendHeartList();
		SetRankList(m_CurrRankListType);
	}
	
	//데이타 리셋
	public void SettingPopupDele(bool isKakaoLogout, bool isKakaoUnregist)
	{
		// Logout sets the provision flag, fades out and saves player data; SaveMyInfoCallBack then
		// returns to StartScene. Unregister goes through the server first.
		if(isKakaoLogout)
		{
			// DM에게 provision이 필요하다고 알려준다
			DM.Inst.ConfigData.ShowProvision = true;
			DoFadeOut();
			GL.Inst.LoadingUI.Show(true);
			DM.Inst.SavePlayerData(SaveMyInfoCallBack);
		}
		if(isKakaoUnregist)
		{
			GL.Inst.LoadingUI.Show(true);
			GL.Inst.NetworkMgr.Unregister(DM.Inst.PlayerData.ID, UnregisterCallBack);
		}
	}
	
	public void SaveMyInfoCallBack(SaveMyInfoCBData cbData)
	{
		// The save result is not checked; StartScene is launched with FadeOutDuration either way.
		GL.Inst.SceneMgr.LaunchScene(SceneType.StartScene, FadeOutDuration, false);
	}
	
	public void UnregisterCallBack(UnregisterCBData cbData)
	{
		// On success the config data is unregistered and the scene returns to StartScene; on
		// failure the loading UI is hidden and the server's message is shown.
		if(cbData.Result.Code == (int) ErrorCode.NoError)
		{
			DM.Inst.ConfigData.Unregister();
			DoFadeOut();
			GL.Inst.LoadingUI.Show(true);
			GL.Inst.SceneMgr.LaunchScene(SceneType.StartScene, FadeOutDuration, false);
		}
		else
		{
			GL.Inst.LoadingUI.Show(false);
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(cbData.Result.Message);
		}
	}
	
	// 스크린샷을 받아와서 카카오스토리에 포스팅한다
	public void ScreenShotCallBack(byte[] imgBuf)
	{
		// The screenshot bytes are posted with empty text, and the result arrives in
		// KakaoStoryCallBack.
		GL.Inst.KakaoMgr.KakaoPostingStory(string.Empty, imgBuf, KakaoStoryCallBack);
	}
	
	// 카카오스토리 포스팅 콜백
	public void KakaoStoryCallBack(string resultMsg)
	{
		// The flag is cleared before the result is parsed, so a new post can start whatever the
		// outcome.
		m_IsKakaoStoryPosting = false;
		GL.Inst.LoadingUI.Show(false);
		
		Dictionary<string, object> dict = JsonUtil.JsonDeserialize(resultMsg);
		string msg = string.Empty;
		
		// CheckStatusCode decides only which fixed message is shown; its out text is overwritten
		// in both branches.
		if(KakaoUtil.CheckStatusCode(dict, out msg))
		{
			msg = MSG_KAKAOSTORY_SUCCESS;
		}
		else
		{
			msg = MSG_KAKAOSTORY_FAIL;
		}
		
		AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText(msg);
	}

	// 게임 시작 버튼 이벤트 핸들러
	public void StartGame()
	{
		DoFadeOut();
		GL.Inst.LoadingUI.Show(true);
		GL.Inst.SceneMgr.LaunchScene(SceneType.GameScene, FadeOutDuration, false);
	}

	// 메시지 팝업을 표시한다
	public void ShowMessagePopup()
	{
		MessagePopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Message) as MessagePopup;
		popup.SetMsgRecvDelegate(MessageReceiveDele);
		popup.SetDestroyDelegate(MessagePopupDele);	
	}

	// 초대하기 팝업을 표시한다
	public void ShowInvitePopup()
	{
		InvitePopup invitePopup = GL.Inst.PopupMgr.ShowPopup(PopupType.Invite) as InvitePopup;
		invitePopup.SetRewardDelegate(InviteRewardDele);
	}

	// 테마샵 팝업을 표시한다
	public void ShowThemePopup()
	{
		ThemeShopPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.ThemeShop) as ThemeShopPopup;
		popup.SetDelegate(ThemeShopDele);
		popup.SetCacaoShopDelegate(CacaoShopDele);
	}

	// 설정 팝업을 표시한다
	public void ShowSettingPopup()
	{
		SettingPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Setting) as SettingPopup;
		popup.SetDelegate(SettingPopupDele);
	}
	
	public void ShowLastRankingPopup()
	{
		GL.Inst.PopupMgr.ShowPopup(PopupType.LastRanking);
	}
	
	// 화면을 캡쳐해서 카카오스토리에 공유한다
	public void ShowKakaoStory()
	{
		// The network is checked before capturing. Without a connection, only the network alert is
		// shown and the posting flag stays unchanged.
		if(GL.Inst.NetworkMgr.IsNetworkAvailable())
		{
			if(m_IsKakaoStoryPosting == false)
			{
				m_IsKakaoStoryPosting = true;
				// The capturer is added to the UI manager object, and it delivers the captured
				// image bytes to ScreenShotCallBack.
				ScreenShotCapturer capturer = m_UIManager.AddComponent<ScreenShotCapturer>();
				capturer.m_Delegate = ScreenShotCallBack;					// 캡쳐된 이미지(이진데이타 스트림)가 떨어지는 델리게이트를 전달한다
				capturer.m_ShowLoadingUI = true;						// 이 값이 true이면 캡쳐가 끝날때까지 로딩 UI를 보여준다
			}
		}
		else
		{
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(MSG_NETWORK_FAIL);
		}
	}

	// 초코샵 팝업을 표시한다
	public void ShowChocoShopPopup()
	{
		ChocoShopPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.ChocoShop) as ChocoShopPopup;
		popup.SetDelegate(ChocoShopDele);
		popup.SetCacaoShopDelegate(CacaoShopDele);
	}

	// 전체 화면 코코아샵 팝업을 표시한다
	public void ShowCacaoShopPopup()
	{
		CacaoShopPopupBase popup = GL.Inst.PopupMgr.ShowPopup(PopupType.CacaoShop) as CacaoShopPopupBase;
		popup.SetDelegate(CacaoShopDele);
	}
	
	// 선물 보내기 팝업을 표시한다 (친구 리스트)
	public void SendGift(FriendData friendData, FriendListItemUI friendItemUI)
	{
		// The two overloads differ only in which item UI field of the popup they set.
		GiftSendPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.GiftSend) as GiftSendPopup;
		popup.m_FriendData = friendData;
		popup.m_FriendItemUI = friendItemUI;
	}
	
	// 선물 보내기 팝업을 표시한다 (하트 리스트)
	public void SendGift(FriendData friendData, HeartListItemUI heartItemUI)
	{
		GiftSendPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.GiftSend) as GiftSendPopup;
		popup.m_FriendData = friendData;
		popup.m_HeartItemUI = heartItemUI;
	}

	public void ResetFriendList()
	{
	}

	#endregion

	#region PROTECTED

	protected override void OnFadeInEnd()
	{
		// Notices are shown only after fade-in ends, and the reward popup follows after the last
		// notice.
		ShowNoticePopup();
	}

	#endregion

	#region PRIVATE

	private void FindGameObjects()
	{
		m_UIManager = GL.Inst.UIMgrObj;

		// The prefab loads from "Prefabs/FriendScene/FriendSceneUI" and is parented under the UI
		// manager. Each FindChild name must match a direct child of the prefab.
		m_FriendSceneUI = Instantiate(Resources.Load(SCENE_RES_PATH + "FriendSceneUI")) as GameObject;
		m_FriendSceneUI.transform.parent = m_UIManager.transform;
		m_MenuBtnUIObj = m_FriendSceneUI.transform.FindChild("Buttons").gameObject;
		m_FriendListUIObj = m_FriendSceneUI.transform.FindChild("FriendListUI").gameObject;
		m_HeartListUIObj = m_FriendSceneUI.transform.FindChild("HeartListUI").gameObject;
		m_MyInfoUIObj = m_FriendSceneUI.transform.FindChild("MyInfoUI").gameObject;
		m_TimeTextUIObj = m_FriendSceneUI.transform.FindChild("TimeTextUI").gameObject;
		m_MsgCountUIObj = m_FriendSceneUI.transform.FindChild("MessageCountUI").gameObject;
	}

	private void LoadTextures()
	{
		m_RankTextures = new Texture2D[RANK_TEX_COUNT];
		for(int i = 0; i < RANK_TEX_COUNT; ++i)
		{
			// An index with no matching resource leaves that slot null because of the "as
			// Texture2D" cast.
			m_RankTextures[i] = Resources.Load(string.Format(RANK_TEX_PATH, i)) as Texture2D;
		}

		m_LevelTextures = new Texture2D[LEVEL_TEX_COUNT];
		for(int i = 0; i < LEVEL_TEX_COUNT; ++i)
		{
			m_LevelTextures[i] = Resources.Load(string.Format(LEVEL_TEX_PATH, i)) as Texture2D;
		}

		m_CrownTextures = new Texture2D[CROWN_TEX_COUNT];
		for(int i = 0; i < CROWN_TEX_COUNT; ++i)
		{
			m_CrownTextures[i] = Resources.Load(string.Format(CROWN_TEX_PATH, i)) as Texture2D;
		}

		m_GiftBtnTextures = new Texture2D[(int) GiftBtnType.Count];
		for(int i = 0; i < (int) GiftBtnType.Count; ++i)
		{
			// Formatting the enum inserts its name, so index 4 loads
			// "Textures/FriendScene/Gift_FriendChocoOn".
			m_GiftBtnTextures[i] =  Resources.Load(string.Format(GIFTBTN_TEX_PATH, (GiftBtnType) i)) as Texture2D;
		}
		
		m_MyRankBGTexture = Resources.Load(MYRANKBG_TEX_PATH) as Texture2D;
	}
	
	private void InitFriendSceneUI()
	{
		// Each scene reference is set right after AddComponent, which is before the component's
		// Start runs.
		m_MenuBtnUI = m_MenuBtnUIObj.AddComponent<FriendSceneButtons>();
		m_MenuBtnUI.m_FriendScene = this;						// 씬의 참조를 전달한다

		m_MyInfoUI = m_MyInfoUIObj.AddComponent<MyInfoUI>();
		m_MyInfoUI.m_FriendScene = this;						// 씬의 참조를 전달한다
		
		m_TimeTextUI = m_TimeTextUIObj.AddComponent<TimeTextUI>();
		m_TimeTextUI.m_FriendScene = this;						// 씬의 참조를 전달한다
		
		m_MsgCountUI = m_MsgCountUIObj.AddComponent<MessageCountUI>();
		m_MsgCountUI.m_FriendScene = this;						// 씬의 참조를 전달한다
		
		m_FriendListUI = m_FriendListUIObj.AddComponent<FriendListUI>();
		m_FriendListUI.m_FriendScene = this;					// 씬의 참조를 전달한다
		
		m_HeartListUI = m_HeartListUIObj.AddComponent<HeartListUI>();
		m_HeartListUI.m_FriendScene = this;						// 씬의 참조를 전달한다
		
		// 리스트 UI 위치를 저장해 놓는다
		m_FriendListUIPos = m_FriendListUIObj.transform.localPosition;
		m_HeartListUIPos = m_HeartListUIObj.transform.localPosition;
		
		// 기본적으로 화면 바깥으로 이동 시켜 놓는다
		HideListUIObj(m_FriendListUIObj, m_FriendListUIPos);
		HideListUIObj(m_HeartListUIObj, m_HeartListUIPos);
	}
	
	// 리스트 UI 오브젝트를 화면 밖으로 이동시킨다
	private void HideListUIObj(GameObject listUIObj, Vector3 localPos)
	{
		// Vector3 is a struct, so the saved position field is not changed. A z of 0 with a far
		// clip plane of 1000 becomes 1000, which puts the panel at or beyond the UI camera's far
		// plane.
		localPos.z += GL.Inst.UICamObj.camera.farClipPlane;
		listUIObj.transform.localPosition = localPos;
	}

	// 공지사항 팝업
	private void ShowNoticePopup()
	{
		// A null or empty notice list goes straight to the reward popup.
		if(DM.Inst.NoticeList == null || DM.Inst.NoticeList.Count <= 0)
		{
			ShowRewardPopup();
			return;
		}
		
		NoticeCBData.Notice notice = DM.Inst.NoticeList[0];
		// Each notice is removed as it is shown. Because the popup's destroy delegate calls this
		// method again, notices appear one at a time until the list is empty, and then the reward
		// popup follows.
		DM.Inst.NoticeList.RemoveAt(0);
		
		NoticePopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Notice) as NoticePopup;
		// Both fields are cleared first and then at most one is filled. A notice of any other type
		// leaves both null.
		popup.m_NoticeMessage = null;
		popup.m_NoticeImgUrl = null;
		
		popup.SetDestroyDelegate(ShowNoticePopup);
		popup.SetRewardDelegate(RewardDele);
		
		if(notice.Type == (int) NoticeType.Type_String)
		{
			popup.m_NoticeMessage = notice.Message;
		}
		else if(notice.Type == (int) NoticeType.Type_Image)
		{
			popup.m_NoticeImgUrl = notice.Message;
		}
	}
	
	// 리워드 팝업
	private void ShowRewardPopup()
	{
		if(DM.Inst.LoginDataList.Count <= 0)
		{
			return;
		}
		
		// Only the first login entry is used, and it is removed even when no popup is shown. A
		// popup appears only when TodayFirst is true and GiftType is not None.
		LoginCBData loginData = DM.Inst.LoginDataList[0];
		DM.Inst.LoginDataList.RemoveAt(0);

		if(loginData.TodayFirst == true && loginData.GiftType != RewardGiftType.None)
		{
			RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
			popup.MessageText = FIRST_LOGIN_MESSAGE;
			popup.GiftType = loginData.GiftType;
			popup.GiftCount = loginData.GiftCount;
			
			popup.SetDelegate(RewardDele);
		}
	}
	
	// 보상받기 버튼(리워드 팝업) 이벤트핸들러
	private void RewardDele()
	{
		// 받은경우 재화 이미지들을 리프레쉬 해 두어야 한다
		m_MyInfoUI.Cacao = DM.Inst.PlayerData.Cacao;
		m_MyInfoUI.Coin = DM.Inst.PlayerData.Coin;
	}
	
	private void ShowHelpPopup()
	{
		
	}
	
	// 에러 메시지 팝업을 표시한다
	private void ProcessErrorMessage(string errorMsg)
	{
		// The loading UI is hidden so the alert can be seen. Closing the alert opens the reload
		// confirmation.
		GL.Inst.LoadingUI.Show(false);
		
		AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText(errorMsg);
		alert.SetDelegate(ProcessErrorMessageDele);
	}
	
	// 에러 메시지 팝업 Yes/No 처리
	private void ProcessErrorMessageDele()
	{
		ConfirmPopup confirm = GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
		confirm.SetMessageText(MSG_CONFIRM_RELOAD);
		confirm.SetDelegate(ReloadConfirmDele);
	}
	
	// 리셋 확인처리
	private void ReloadConfirmDele(bool reload)
	{
		// Accepting relaunches the current scene with zero duration; declining quits the
		// application.
		if(reload)
		{
			GL.Inst.LoadingUI.Show(true);
			GL.Inst.SceneMgr.LaunchScene(GL.Inst.SceneMgr.CurrSceneType, 0f, true);
		}
		else
		{
			// 종료
			Application.Quit();
		}
	}
	
	// 점수 리셋 메시지 팝업
	private void ProcessRankResetMessage()
	{
		// The loading UI is hidden and the reset alert is shown; dismissing it quits the
		// application.
		GL.Inst.LoadingUI.Show(false);
		
		AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText(RANK_RESET_MESSAGE);
		alert.SetDelegate(ProcessRankResetMessageDele);
	}
	
	// 점수 리셋 콜백
	private void ProcessRankResetMessageDele()
	{
		// 앱 종료
		Application.Quit();
	}
	#endregion
}
