/*
 * Lets the player invite friends, with a cooldown for each friend before the same friend can be
 * invited again. Loading shows the loading indicator and requests the invite list. Its callback
 * hides the indicator and builds one row per friend in PlayerData.FriendDict, keeping m_FriendList
 * and m_InviteBtnObjList index-aligned. UpdatePopup refreshes every countdown once per second. An
 * invite runs through click, confirm, server call, optional reward popup, Kakao message, result
 * alert and event check. m_InvitingFriend holds the friend throughout, so only one invite runs at
 * a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvitePopup : MovablePopupBase
{
	private const float			UPDATE_INTERVAL		= 1.0f;
	private const string		INVITE_TIME_FORMAT	= "{0}일 {1:00}:{2:00}:{3:00}";
	private const string		INVITE_CONFIRM		= "{0}님에게 초코도저 초대메세지를 카카오톡으로 보내시겠습니까?";
	private const string		INVITE_KAKAO_MSG	= "초코도저에서 함께 초코를 모아요!";
	private const string		INVITE_SUCCESS		= "{0}님에게 초대메세지를 보냈습니다.";

	private GameObject			m_InvitePopup		= null;
	private GameObject			m_ListCtrlObj		= null;
	private GameObject			m_ItemSrcObj		= null;
	private GameObject			m_ListItemObj		= null;

	private UIScrollList		m_ListCtrl			= null;

	private List<FriendData>	m_FriendList		= new List<FriendData>();
	private List<GameObject>	m_InviteBtnObjList	= new List<GameObject>();
	private FriendData			m_InvitingFriend	= null;
	private Action				m_RewardCallBack	= null;
	private float				m_DeltaTime			= 0.0f;

	public override void LoadPopup()
	{
		GL.Inst.LoadingUI.Show(true);
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		InitUIControls();
		base.LateLoadPopup();
		GL.Inst.NetworkMgr.InviteList(DM.Inst.PlayerData, InviteListCallBack);
	}

	public override void UpdatePopup()
	{
		base.UpdatePopup();

		// Subtracting the interval keeps the remainder: a total of 1.3 s triggers one refresh and
		// leaves 0.3 s toward the next.
		m_DeltaTime += Time.deltaTime;
		if( m_DeltaTime < UPDATE_INTERVAL )
		{
			return;
		}
		m_DeltaTime -= UPDATE_INTERVAL;

		for( int i = 0; i < m_InviteBtnObjList.Count; ++i )
		{
			// Both lists grow together in InviteListCallBack, so index i names the same friend in
			// each; before the list arrives, both are empty and nothing is refreshed.
			UpdateInviteButton(m_InviteBtnObjList[i], m_FriendList[i]);
		}
	}

	// 초대 이벤트 보상을 받았을때 호출된다
	public void SetRewardDelegate(Action dele)
	{
		m_RewardCallBack = dele;
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_InvitePopup = LoadPopupPrefab("InvitePopup");

		m_ListCtrlObj	= m_InvitePopup.transform.FindChild("Invite/ListControl").gameObject;
		m_ItemSrcObj	= m_InvitePopup.transform.FindChild("Invite/ItemSrc").gameObject;
	}

	private void InitUIControls()
	{
		m_ListCtrl = m_ListCtrlObj.GetComponent<UIScrollList>();

		SetButtonDele(m_InvitePopup, "CloseBtn", ClosePopup);
	}

	private void InviteListCallBack(InviteListCBData cbData)
	{
		GL.Inst.LoadingUI.Show(false);

		// On failure no rows are built, and only the server message is shown.
		if( cbData.Result.Code != 0 )
		{
			AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alertPopup.SetMessageText( cbData.Result.Message );
			return;
		}

		m_ListItemObj = NewListItemObj(m_ListCtrlObj);

		foreach( FriendData friendData in DM.Inst.PlayerData.FriendDict.Values )
		{
			// Taken before adding, so it equals this row's position in both lists.
			int index = m_FriendList.Count;

			GameObject itemObj = AddListRow(m_ItemSrcObj, m_ListItemObj, index);

			itemObj.transform.FindChild("NickName").gameObject.GetComponent<SpriteText>().Text = friendData.NickName;

			FriendData inviteFriend = friendData;
			GameObject btnObj = itemObj.transform.FindChild("InviteBtn").gameObject;
			btnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = delegate { OnInviteBtnClick(inviteFriend); };

			m_FriendList.Add(friendData);
			m_InviteBtnObjList.Add(btnObj);
			UpdateInviteButton(btnObj, friendData);
		}

		m_ListCtrl.AddItem(m_ListItemObj);
	}

	private float GetInviteLeftSec(FriendData friendData)
	{
		// InviteUpdatedTime holds a DateTime.ToBinary value, so it is decoded with FromBinary; the
		// result goes to zero or below once the cooldown is over.
		TimeSpan span = DateTime.Now - DateTime.FromBinary(friendData.InviteUpdatedTime);
		return friendData.InviteResetSec - (float)span.TotalSeconds;
	}

	// 초대 후 다시 초대할 수 있을 때까지 남은 시간을 표시한다
	private void UpdateInviteButton(GameObject btnObj, FriendData friendData)
	{
		float leftSec = GetInviteLeftSec(friendData);
		SpriteText timeText = btnObj.transform.FindChild("Time").gameObject.GetComponent<SpriteText>();

		// Example: 90061 s left gives "1일 01:01:01" and a disabled button. At zero or below, the
		// text clears and the button becomes normal again.
		if( leftSec > 0.0f )
		{
			TimeSpan span = TimeSpan.FromSeconds(leftSec);
			timeText.Text = string.Format(INVITE_TIME_FORMAT, span.Days, span.Hours, span.Minutes, span.Seconds);
			btnObj.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		else
		{
			timeText.Text = string.Empty;
			btnObj.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
	}

	private void OnInviteBtnClick(FriendData friendData)
	{
		// Clicks do nothing while another invite is pending or while this friend's cooldown is
		// still running.
		if( m_InvitingFriend != null || GetInviteLeftSec(friendData) > 0.0f )
		{
			return;
		}

		m_InvitingFriend = friendData;

		ConfirmPopup confirmPopup = (ConfirmPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
		confirmPopup.SetMessageText(string.Format(INVITE_CONFIRM, friendData.NickName));
		confirmPopup.SetDelegate(SendInvite);
	}

	private void SendInvite(bool send)
	{
		if( send == false )
		{
			// Declining frees the pending slot so another friend can be invited.
			m_InvitingFriend = null;
			return;
		}

		GL.Inst.LoadingUI.Show(true);
		GL.Inst.NetworkMgr.SendInviteMessage(DM.Inst.PlayerData.ID, m_InvitingFriend.ID, SendInviteCallBack);
	}

	private void SendInviteCallBack(SendInviteCBData cbData)
	{
		if( cbData.Result.Code != 0 )
		{
			GL.Inst.LoadingUI.Show(false);
			m_InvitingFriend = null;

			AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alertPopup.SetMessageText( cbData.Result.Message );
			return;
		}

		// Starts this friend's cooldown locally from the server's reset time and stores the day's
		// invite count.
		m_InvitingFriend.InviteResetSec = cbData.InviteResetTime;
		m_InvitingFriend.InviteUpdatedTime = DateTime.Now.ToBinary();
		DM.Inst.PlayerData.DayInviteCount = cbData.InviteCount;

		if( cbData.GiftType != RewardGiftType.None )
		{
			// m_RewardCallBack becomes the reward popup's destroy callback; the reward is shown
			// before the Kakao message is sent.
			RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
			popup.GiftType = cbData.GiftType;
			popup.GiftCount = cbData.GiftCount;
			popup.SetDelegate(m_RewardCallBack);
		}

		// The loading indicator stays up through this call until KakaoMsgCallBack hides it.
		GL.Inst.KakaoMgr.KakaoSendMsg(m_InvitingFriend.ID.ToString(), INVITE_KAKAO_MSG, string.Empty, KakaoMsgCallBack);
	}

	private void KakaoMsgCallBack(string result)
	{
		GL.Inst.LoadingUI.Show(false);

		string message;
		// On a good status, the message from CheckStatusCode is replaced by the success text;
		// otherwise that message is shown as it is.
		if( KakaoUtil.CheckStatusCode(JsonUtil.JsonDeserialize(result), out message) )
		{
			message = string.Format(INVITE_SUCCESS, m_InvitingFriend.NickName);
		}
		// Cleared before the alert, so the next invite can start.
		m_InvitingFriend = null;

		AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
		alertPopup.SetMessageText( message );

		// 초대 횟수에 따른 초대 이벤트 보상
		GL.Inst.EventMgr.SetRewardDelegate(m_RewardCallBack);
		GL.Inst.EventMgr.CheckEvent(ChocoEventActionType.Invite, null);
	}
}
