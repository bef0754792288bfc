/*
 * Builds and runs the settings popup: FindGameObjects instantiates the prefab and caches its
 * children, and InitUIControls and SetUIDatas then depend on those cached objects, so
 * FindGameObjects must run first. LateLoadPopup wires the handlers, fills the toggles and texts
 * from DM.Inst.ConfigData, and hides the loading overlay that LoadPopup showed. Toggle taps write
 * the sound and vibration flags back into ConfigData. Logout and unregister each go through a
 * confirm popup and then a KakaoUtil call, whose callback notifies listeners added with
 * SetDelegate or AddDelegate. The help button starts a chain of eight help popups, each opening
 * the next when it is destroyed.
 */
using UnityEngine;
using System;

public class SettingPopup : MovablePopupBase
{
	/// <summary>
	/// Format strings with a single {0} slot, filled by string.Format in SetUIDatas.
	/// </summary>
	private const string APPID_TEXT = "앱센터 ID : {0}";
	private const string VER_CURR_TEXT = "VERSION : {0}";
	private const string GAMEHELP_TEXT = "E-MAIL : {0}";
	private const string CSCENTER_TEXT = " {0}";
	private const string DEVICE_TEXT = " GAMEID : {0}";
		
	/// <summary>
	/// Message texts for the confirm popups that OnLogoutBtnClick and OnQuitBtnClick open.
	/// </summary>
	private const string CONFIRM_LOGOUT     = "로그아웃 하시겠습니까?"; 
	private const string CONFIRM_UNREGISTER = "모든 데이터가 삭제되고 하루동안 재 가입이 불가능합니다.\n정말로 게임에서 탈퇴하시겠습니까?";

	private GameObject m_SettingPopup;

	private GameObject m_CloseBtnObj;
	
	private GameObject m_BGMBtnObj;
	private GameObject m_EFMBtnObj;
	private GameObject m_VIBBtnObj;
	
	private GameObject m_QuitBtnObj;
	private GameObject m_LogoutBtnObj;
	private GameObject m_RankingBtnObj;
	
	private GameObject m_AppIDTextObj;
	private GameObject m_VerCurrTextObj;
	private GameObject m_GameHelpTextObj;
	private GameObject m_CSCenterTextObj;
	private GameObject m_GameIDTextObj;
	
	private UIButton m_PopupParentBtn;
	private UIStateToggleBtn m_BGMBtn;
	private UIStateToggleBtn m_EFMBtn;
	private UIStateToggleBtn m_VIBBtn;
	
	private SpriteText m_AppIDText;
	private SpriteText m_VerCurrText;
	private SpriteText m_GameHelpText;
	private SpriteText m_CSCenterText;
	private SpriteText m_GameIDText;

	private GameObject m_FacebookBtnObj;
	private GameObject m_FacebookCBtnObj;
	private GameObject m_TwitterBtnObj;
	private GameObject m_HelpBtnObj;
	private GameObject m_Provis1_BtnObj;
	private GameObject m_Provis2_BtnObj;
	private GameObject m_Provis3_BtnObj;

	private HelpUI m_HelpUI;

	public GameScene m_GameScene;
	
	/// <summary>
	/// Stays null until SetDelegate or AddDelegate is called. It is invoked with (true, false)
	/// after a successful logout and (false, true) after a successful unregister.
	/// </summary>
	private Action<bool, bool> m_PopupCallBack;
	
	public override void LoadPopup ()
	{
        // This overlay stays up through prefab loading and is hidden at the end of LateLoadPopup.
        GL.Inst.LoadingUI.Show(true);
        base.LoadPopup();
	}
	
	public override void LateLoadPopup ()
	{
		// InitUIControls must come first, because SetUIDatas uses the toggle and SpriteText
		// components that it assigns.
		InitUIControls();
        SetUIDatas();

        GL.Inst.LoadingUI.Show(false);
		base.LateLoadPopup();
	}

    public override void DestroyPopup()
	{
        base.DestroyPopup();
    }

	/// <summary>
	/// One handler serves all three toggles; it tells them apart by comparing the tapped target's
	/// gameObject with each cached button object. For a tapped toggle, StateNum 1 writes false to
	/// its flag and any other value writes true.
	/// </summary>
	public void ToggleDele(ref POINTER_INFO ptr)
	{
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (ptr.targetObj != null && ptr.targetObj.gameObject == m_BGMBtnObj)
            {
                DM.Inst.ConfigData.BGMOn = (m_BGMBtn.StateNum == 1) ? false : true;
                // The sound manager re-reads the BGM and effect flags here; the vibration branch
                // has no sound state, so it makes no such call.
                GL.Inst.SoundMgr.UpdateSoundState();
            }

            if (ptr.targetObj != null && ptr.targetObj.gameObject == m_EFMBtnObj)
            {
                DM.Inst.ConfigData.EFMOn = (m_EFMBtn.StateNum == 1) ? false : true;
                GL.Inst.SoundMgr.UpdateSoundState();
            }

            if (ptr.targetObj != null && ptr.targetObj.gameObject == m_VIBBtnObj)
            {
                DM.Inst.ConfigData.VIBOn = (m_VIBBtn.StateNum == 1) ? false : true;
            }

            // The click sound plays on every tap, after any flag write.
            GL.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal);
        }
	}

	/// <summary>
	/// Receives the confirm popup's answer; a "no" does nothing. The overlay shown here is hidden
	/// in LogoutCallBack.
	/// </summary>
	public void LogoutConfirmDele(bool isYes)
	{
		if (isYes)
		{
            GL.Inst.LoadingUI.Show(true);
            KakaoUtil.KakaoLogout(LogoutCallBack);
		}
	}

	public void UnregisterConfirmDele(bool isYes)
	{
		if (isYes)
		{
            GL.Inst.LoadingUI.Show(true);
            KakaoUtil.KakaoUnregister(UnregisterCallBack);			
		}
	}
	
	/// <summary>
	/// The overlay is hidden whatever the result. On failure the popup stays open and no listener
	/// is called.
	/// </summary>
	public void LogoutCallBack (bool success)
	{
        GL.Inst.LoadingUI.Show(false);

		if (success)
		{
			if (m_PopupCallBack != null)
			{
				m_PopupCallBack(true, false);	
			}

			GL.Inst.PopupMgr.DestroyPopup(this);
		}
	}
	
	public void UnregisterCallBack (bool success)
	{
        GL.Inst.LoadingUI.Show(false);

		if (success)
		{
			if (m_PopupCallBack != null)
			{
				m_PopupCallBack(false, true);	
			}

			GL.Inst.PopupMgr.DestroyPopup(this);
		}
	}

	/// <summary>
	/// Replaces any listeners already registered, whereas AddDelegate appends to the multicast
	/// delegate.
	/// </summary>
	public void SetDelegate(Action<bool, bool> callBack)
	{
		m_PopupCallBack = callBack;
	}
	
	public void AddDelegate(Action<bool, bool> callBack)
	{
		m_PopupCallBack += callBack;
	}
	
	protected override void FindGameObjects ()
	{
		base.FindGameObjects();

		// Parents the prefab to m_AnimBtnObj, which base.FindGameObjects sets up, and zeroes its
		// local position so it sits at that parent's origin.
		m_SettingPopup = Instantiate(Resources.Load("Prefabs/Popup/SettingPopup")) as GameObject;
		m_SettingPopup.transform.parent = m_AnimBtnObj.transform;
		m_SettingPopup.transform.localPosition = Vector3.zero;

		// Each FindChild path must match the prefab hierarchy; a missing child makes the
		// .gameObject access throw.
		m_CloseBtnObj = m_SettingPopup.transform.FindChild("CloseBtn").gameObject;

		m_BGMBtnObj = m_SettingPopup.transform.FindChild("SettingUI/ChkBtnBGM").gameObject;
		m_EFMBtnObj = m_SettingPopup.transform.FindChild("SettingUI/ChkBtnEFM").gameObject;
		m_VIBBtnObj = m_SettingPopup.transform.FindChild("SettingUI/ChkBtnVIB").gameObject;

		m_QuitBtnObj = m_SettingPopup.transform.FindChild("SettingUI/BtnQuit").gameObject;
		m_LogoutBtnObj = m_SettingPopup.transform.FindChild("SettingUI/BtnLogout").gameObject;
		m_RankingBtnObj = m_SettingPopup.transform.FindChild("SettingUI/BtnRanking").gameObject;

		m_AppIDTextObj = m_SettingPopup.transform.FindChild("SettingUI/Texts/AppID").gameObject;
		m_VerCurrTextObj = m_SettingPopup.transform.FindChild("SettingUI/Texts/VerCurr").gameObject;
		m_GameHelpTextObj = m_SettingPopup.transform.FindChild("SettingUI/Texts/GameHelp").gameObject;
		m_CSCenterTextObj = m_SettingPopup.transform.FindChild("SettingUI/Texts/CSCenter").gameObject;
		m_GameIDTextObj = m_SettingPopup.transform.FindChild("SettingUI/Texts/DeviceID").gameObject;

		m_FacebookBtnObj = m_SettingPopup.transform.FindChild("FacebookBtn").gameObject;
		m_FacebookCBtnObj = m_SettingPopup.transform.FindChild("FacebookCBtn").gameObject;
		m_TwitterBtnObj = m_SettingPopup.transform.FindChild("TwitterBtn").gameObject;
		m_HelpBtnObj = m_SettingPopup.transform.FindChild("HelpBtn").gameObject;
		m_Provis1_BtnObj = m_SettingPopup.transform.FindChild("Provis1_Btn").gameObject;
		m_Provis2_BtnObj = m_SettingPopup.transform.FindChild("Provis2_Btn").gameObject;
		m_Provis3_BtnObj = m_SettingPopup.transform.FindChild("Provis3_Btn").gameObject;

        // Guests lose the quit, logout and ranking buttons, and InitUIControls skips attaching
        // their click handlers to match.
        if (GL.Inst.KakaoMgr.IsKakaoGuest())
        {
            m_QuitBtnObj.SetActiveRecursively(false);
            m_LogoutBtnObj.SetActiveRecursively(false);
            m_RankingBtnObj.SetActiveRecursively(false);
        }
	}

	private void InitUIControls()
	{
		m_BGMBtn = m_BGMBtnObj.GetComponent<UIStateToggleBtn>();
		m_BGMBtn.SetInputDelegate(ToggleDele);
				
		m_EFMBtn = m_EFMBtnObj.GetComponent<UIStateToggleBtn>();
        m_EFMBtn.SetInputDelegate(ToggleDele);

		m_VIBBtn = m_VIBBtnObj.GetComponent<UIStateToggleBtn>();
        m_VIBBtn.SetInputDelegate(ToggleDele);

		// AddComponent attaches a new SimpleButtonDele each time, so this wiring expects to run
		// once per instantiated prefab.
		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;

        if (!(GL.Inst.KakaoMgr.IsKakaoGuest()))
        {
            m_QuitBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnQuitBtnClick;
            m_LogoutBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnLogoutBtnClick;
            m_RankingBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnRankingBtnClick;
        }

		m_AppIDText = m_AppIDTextObj.GetComponent<SpriteText>();
		m_VerCurrText = m_VerCurrTextObj.GetComponent<SpriteText>();
		m_GameHelpText = m_GameHelpTextObj.GetComponent<SpriteText>();
		m_CSCenterText = m_CSCenterTextObj.GetComponent<SpriteText>();
		m_GameIDText = m_GameIDTextObj.GetComponent<SpriteText>();
		
		// Of the extra buttons found in FindGameObjects, only Help and Provis2 get click handlers
		// here.
		m_HelpBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick =	HelpShowpop;
		m_Provis2_BtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = Provisionpop;

	}

    /// <summary>
    /// Closes every open popup first, so the notice appears on its own.
    /// </summary>
    private void ShowNoticePop()
    {
        if (GL.Inst.PopupMgr.HasPopup())
        {
            GL.Inst.PopupMgr.DestroyAllPopup();
        }

        NoticePopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Notice) as NoticePopup;
        popup.m_NoticeMessage = "[v1.0.0] 업데이트 내용\n\n" +
                                "■ 서버 데이터 저장/불러오기 기능 추가 \n" +
                                "- 안전한 데이터 관리를 위하여 선택적으로 서버에 현재 레벨의 데이터를 저장할 수 있습니다.\n" +
                                "- 게임 종료시 서버에 데이터를 저장할 수 있습니다. (기능키 사용)\n" +
                                "- 게임 시작시 타이틀 화면에서 선택적으로 서버에 저장했던 레벨로 데이터를 복구할 수 있습니다.\n\n" +
                                "■ 초코 충전 완료시 푸시 알람 기능 추가";

    }

	private void Provisionpop()
	{
	}
	
	/// <summary>
	/// Sets the three help flags, closes this popup, then starts the help chain.
	/// </summary>
	private void HelpShowpop()
	{
		DM.Inst.ConfigData.ShowHelpCoinHowto = true;
		DM.Inst.ConfigData.ShowHelpCollection = true;
		DM.Inst.ConfigData.ShowHelpHeartTime = true;
		DestroyPopup();
		ShowHelpPopup();
	}
	
	private void ShowHelpPopup()
	{
		ShowHelp1();	
	}
	
	/// <summary>
	/// Starts the chain: each step opens a Help popup and registers the next step as its destroy
	/// delegate. Closing one popup therefore opens the next, in the order CoinHowto, HeartTime,
	/// SpecialCoin, Collection, Theme, ChocoBox, Mission, ChocoZero, and then PopEndSet. The first
	/// six steps pass 0.2f to ShowPopup; ShowHelp7 and ShowHelp8 use its default.
	/// </summary>
	private void ShowHelp1()
	{
		HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
		popup.HelpType = HelpPopup.Type.CoinHowto;
        popup.SetDestroyDelegate(ShowHelp2);
	}

    private void ShowHelp2()
    {
        HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
        popup.HelpType = HelpPopup.Type.HeartTime;
        popup.SetDestroyDelegate(ShowHelp3);
    }

    private void ShowHelp3()
    {
        HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
        popup.HelpType = HelpPopup.Type.SpecialCoin;
        popup.SetDestroyDelegate(ShowHelp4);
    }
	
	private void ShowHelp4()
	{
		HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
		popup.HelpType = HelpPopup.Type.Collection;
        popup.SetDestroyDelegate(ShowHelp5);
    }

    private void ShowHelp5()
    {
        HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
        popup.HelpType = HelpPopup.Type.Theme;
        popup.SetDestroyDelegate(ShowHelp6);
    }
	
	private void ShowHelp6()
	{
		HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
		popup.HelpType = HelpPopup.Type.ChocoBox;
        popup.SetDestroyDelegate(ShowHelp7);
	}

    private void ShowHelp7()
    {
        HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help) as HelpPopup;
        popup.HelpType = HelpPopup.Type.Mission;
        popup.SetDestroyDelegate(ShowHelp8);
    }
	
	private void ShowHelp8()
	{
        HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help) as HelpPopup;
        popup.HelpType = HelpPopup.Type.ChocoZero;
        popup.SetDestroyDelegate(PopEndSet);
	}
	
	/// <summary>
	/// Ends the help chain by clearing any popups that are still open.
	/// </summary>
	private void PopEndSet()
	{
		if(GL.Inst.PopupMgr.HasPopup())
        {
            GL.Inst.PopupMgr.DestroyAllPopup();
        }
	}
	
	private void OnCloseBtnClick()
	{
        GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnQuitBtnClick()
	{
		ConfirmPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
		popup.SetMessageText( CONFIRM_UNREGISTER );
		popup.SetDelegate(UnregisterConfirmDele);
	}
	
    private void OnLogoutBtnClick()
	{
		ConfirmPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
		popup.SetMessageText( CONFIRM_LOGOUT );
		popup.SetDelegate(LogoutConfirmDele);
	}	
	
	/// <summary>
	/// The overlay stays up until WholeRankingListCallBack receives the server reply for this
	/// player ID.
	/// </summary>
	private void OnRankingBtnClick()
	{
		GL.Inst.LoadingUI.Show(true);
		GL.Inst.NetworkMgr.WholeRankingList(DM.Inst.PlayerData.ID, WholeRankingListCallBack);
	}
	
	/// <summary>
	/// A result code of 0 counts as success: the ranking popup opens with the reply data and this
	/// popup closes. Any other code shows the server's message in an alert and leaves this popup
	/// open.
	/// </summary>
	private void WholeRankingListCallBack(WholeRankingListCBData cbData)
	{
		GL.Inst.LoadingUI.Show(false);
		
		if (cbData.Result.Code == 0)
		{
			WholeRankingPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.WholeRanking) as WholeRankingPopup;
			popup.m_RankingListData = cbData;

			GL.Inst.PopupMgr.DestroyPopup(this);
		}
		else
		{
			GL.Inst.LoadingUI.Show(false);
			
			AlertPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			popup.SetMessageText(cbData.Result.Message);
		}
	}
	
	private void SetUIDatas()
	{
		ConfigData cfgData = DM.Inst.ConfigData;

		// Maps each flag to a toggle state: true gives 1 and false gives 0.
		m_BGMBtn.SetToggleState((cfgData.BGMOn == true) ? 1 : 0);
		m_EFMBtn.SetToggleState((cfgData.EFMOn == true) ? 1 : 0);
		m_VIBBtn.SetToggleState((cfgData.VIBOn == true) ? 1 : 0);
		
		// For example, a CurrVersion of "1.2" produces "VERSION : 1.2" in the version text.
		m_AppIDText.Text = string.Format(APPID_TEXT, DM.Inst.PlayerData.ID);
		m_VerCurrText.Text = string.Format(VER_CURR_TEXT, cfgData.CurrVersion);
		m_GameHelpText.Text = string.Format(GAMEHELP_TEXT, cfgData.GameHelp);
		m_CSCenterText.Text = string.Format(CSCENTER_TEXT, cfgData.CSCenter);
		
		// The GAMEID text shows GL.Inst.GetUniqueID, not a field of PlayerData.
		string uniqueID = GL.Inst.GetUniqueID();
		m_GameIDText.Text = string.Format(DEVICE_TEXT, uniqueID);
	}
}
