/*
 * Gift inbox popup: it lists every entry of PlayerData.GiftMessageDict with the sender name and
 * gift text, and each row's receive button asks the server to accept that one message. When the
 * reply succeeds, the gift is added to the player's currencies, the message is removed and saved,
 * the list is rebuilt and the owner's callback runs. m_ReceivingMsgID links a click to its reply
 * and allows one request at a time. LoadPopup shows the loading indicator and LateLoadPopup hides
 * it once the UI is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessagePopup : MovablePopupBase
{
	/// <summary>
	/// Row format strings where {0} takes the sender nickname or the gift's count or score;
	/// UNKNOWN_SENDER is used for a sender found in neither friend dictionary.
	/// </summary>
	private const string		SENDER_TEXT			= "{0}님의 선물";
	private const string		UNKNOWN_SENDER		= "친구";
	private const string		EMPTY_MESSAGE		= "받은 선물이 없습니다.";
	private const string		GIFT_CHOCO_TEXT		= "초코 {0}개";
	private const string		GIFT_SHAKE_TEXT		= "쉐이크 {0}개";
	private const string		GIFT_CHOCOBOX_TEXT	= "초코박스 {0}개";
	private const string		GIFT_HEART_TEXT		= "하트 점수 {0}점";

	private GameObject			m_MessagePopup		= null;
	private GameObject			m_EmptyTextObj		= null;
	private GameObject			m_ListCtrlObj		= null;
	private GameObject			m_ItemSrcObj		= null;
	private GameObject			m_ListItemObj		= null;

	private UIScrollList		m_ListCtrl			= null;

	/// <summary>
	/// Runs after a gift has been applied and the list rebuilt; while it is null, nothing is
	/// notified.
	/// </summary>
	private Action				m_MsgRecvCallBack	= null;
	/// <summary>
	/// -1 means no receive request is pending; while it holds a message ID, other receive clicks
	/// are ignored, and the reply handler reads the ID from here.
	/// </summary>
	private long				m_ReceivingMsgID	= -1;

	public override void LoadPopup()
	{
		// The loading indicator stays up from here until LateLoadPopup has built the list.
		GL.Inst.LoadingUI.Show(true);
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// InitUIControls must come first because SetMessageList uses m_ListCtrl, which is fetched
		// there.
		InitUIControls();
		SetMessageList();
		base.LateLoadPopup();
		GL.Inst.LoadingUI.Show(false);
	}

	// 선물을 받았을때 호출된다 (재화, 메시지 카운트 갱신)
	public void SetMsgRecvDelegate(Action dele)
	{
		// Only one delegate is kept, so a second call replaces the first.
		m_MsgRecvCallBack = dele;
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_MessagePopup = LoadPopupPrefab("MessagePopup");

		m_EmptyTextObj	= m_MessagePopup.transform.FindChild("Message/EmptyText").gameObject;
		m_ListCtrlObj	= m_MessagePopup.transform.FindChild("Message/ListControl").gameObject;
		m_ItemSrcObj	= m_MessagePopup.transform.FindChild("Message/ItemSrc").gameObject;
	}

	private void InitUIControls()
	{
		m_ListCtrl = m_ListCtrlObj.GetComponent<UIScrollList>();
		m_EmptyTextObj.GetComponent<SpriteText>().Text = EMPTY_MESSAGE;

		SetButtonDele(m_MessagePopup, "CloseBtn", ClosePopup);
	}

	private void SetMessageList()
	{
		// Drops the previous row container so a rebuild after a receive doesn't stack old rows; a
		// fresh container is made and filled below.
		m_ListCtrl.ClearList(true);

		m_ListItemObj = NewListItemObj(m_ListCtrlObj);

		int index = 0;
		foreach( GiftMessageData msgData in DM.Inst.PlayerData.GiftMessageDict.Values )
		{
			GameObject itemObj = AddListRow(m_ItemSrcObj, m_ListItemObj, index);

			itemObj.transform.FindChild("Texts/Sender").gameObject.GetComponent<SpriteText>().Text = string.Format(SENDER_TEXT, GetSenderName(msgData.SenderID));
			itemObj.transform.FindChild("Texts/Gift").gameObject.GetComponent<SpriteText>().Text = GetGiftText(msgData);

			// Copied into a local declared inside the loop so each button's delegate keeps its own
			// message ID instead of sharing one variable across iterations.
			long msgID = msgData.MessageID;
			itemObj.transform.FindChild("ReceiveBtn").gameObject.AddComponent<SimpleButtonDele>().m_OnButtonClick = delegate { OnReceiveBtnClick(msgID); };
			++index;
		}

		m_ListCtrl.AddItem(m_ListItemObj);
		// index equals the number of rows added, so the empty notice shows only when the
		// dictionary had no messages.
		m_EmptyTextObj.SetActiveRecursively(index == 0);
	}

	private string GetSenderName(long senderID)
	{
		FriendData friendData = null;
		// AppFriendDict is checked before FriendDict, so a sender in both takes the nickname from
		// AppFriendDict.
		if( DM.Inst.PlayerData.AppFriendDict.TryGetValue(senderID, out friendData) ||
			DM.Inst.PlayerData.FriendDict.TryGetValue(senderID, out friendData) )
		{
			return friendData.NickName;
		}
		return UNKNOWN_SENDER;
	}

	private string GetGiftText(GiftMessageData msgData)
	{
		// Any type other than the three listed falls through to the heart text, which reads
		// HeartScore instead of GiftCount; for example, a ShakeItem with GiftCount 3 formats
		// GIFT_SHAKE_TEXT with 3.
		switch( msgData.GiftType )
		{
			case GiftMessageType.ChocoDaily :	return string.Format(GIFT_CHOCO_TEXT, msgData.GiftCount);
			case GiftMessageType.ShakeItem :	return string.Format(GIFT_SHAKE_TEXT, msgData.GiftCount);
			case GiftMessageType.ChocoBox :		return string.Format(GIFT_CHOCOBOX_TEXT, msgData.GiftCount);
		}
		return string.Format(GIFT_HEART_TEXT, msgData.HeartScore);
	}

	// 받은 선물을 내 재화에 더한다
	private void GiveGift(GiftMessageData msgData)
	{
		PlayerData pData = DM.Inst.PlayerData;

		// The branches mirror GetGiftText so the credited field matches the shown text: ChocoDaily
		// counts go to Coin, and the default case adds HeartScore to Score.
		switch( msgData.GiftType )
		{
			case GiftMessageType.ChocoDaily :
				pData.Coin += msgData.GiftCount;
			break;

			case GiftMessageType.ShakeItem :
				pData.Shake += msgData.GiftCount;
			break;

			case GiftMessageType.ChocoBox :
				pData.ChocoBox += msgData.GiftCount;
			break;

			default :
				pData.Score += msgData.HeartScore;
			break;
		}
	}

	private void OnReceiveBtnClick(long msgID)
	{
		// Rejects the click while another request is in flight, so quick taps send only one
		// request at a time.
		if( m_ReceivingMsgID >= 0 )
		{
			return;
		}

		m_ReceivingMsgID = msgID;
		GL.Inst.LoadingUI.Show(true);
		// Sends a one-element ID array; the reply handler finds the message again through
		// m_ReceivingMsgID.
		GL.Inst.NetworkMgr.ReceiveGiftMessage(DM.Inst.PlayerData.ID, new long[] { msgID }, ReceiveGiftCallBack);
	}

	private void ReceiveGiftCallBack(ReceiveGiftCBData cbData)
	{
		GL.Inst.LoadingUI.Show(false);

		GiftMessageData msgData = null;
		// The gift is applied only when the server reports 0 and the message is still in the local
		// dictionary; a success for an ID that is no longer there changes nothing locally.
		if( cbData.Result.Code == 0 && DM.Inst.PlayerData.GiftMessageDict.TryGetValue(m_ReceivingMsgID, out msgData) )
		{
			GiveGift(msgData);
			DM.Inst.PlayerData.GiftMessageDict.Remove(m_ReceivingMsgID);
			// The currency is updated and the message removed before saving, and the list is
			// rebuilt from the trimmed dictionary before the owner is notified.
			DM.Inst.SaveUpdatePlayerDataWithoutCB();

			SetMessageList();

			if( m_MsgRecvCallBack != null )
			{
				m_MsgRecvCallBack();
			}
		}
		else if( cbData.Result.Code != 0 )
		{
			// A failed request shows the server's message in an alert popup.
			AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alertPopup.SetMessageText( cbData.Result.Message );
		}

		// Cleared on every path so the next receive button works again.
		m_ReceivingMsgID = -1;
	}
}
