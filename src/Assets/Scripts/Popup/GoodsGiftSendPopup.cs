/*
 * Lets the player send an event item to an app friend. The caller must set m_CurrEventData before
 * loading, because LateLoadPopup reads its item count. LoadPopup shows the loading indicator, and
 * LateLoadPopup hides it once the friend rows are built. A send click with a count below one only
 * shows an alert. Otherwise the friend is kept in m_SendingFriend and a confirm popup routes its
 * answer to SendGift, which calls the server. The reply shows a success alert and closes this
 * popup, or shows the server's message.
 */
using System;
using UnityEngine;

public class GoodsGiftSendPopup : MovablePopupBase
{
	public GoodsEventData		m_CurrEventData		= null;

	private const string		SEND_CONFIRM		= "{0}님에게 이벤트 아이템을 선물하시겠습니까?";
	private const string		SEND_SUCCESS		= "{0}님에게 이벤트 아이템을 선물하였습니다.";
	private const string		ITEM_LACK_MESSAGE	= "선물할 이벤트 아이템이 없습니다.";

	private GameObject			m_GoodsGiftSendPopup = null;
	private GameObject			m_ItemCountTextObj	= null;
	private GameObject			m_ListCtrlObj		= null;
	private GameObject			m_ItemSrcObj		= null;
	private GameObject			m_ListItemObj		= null;

	private FriendData			m_SendingFriend		= null;

	public override void LoadPopup()
	{
		GL.Inst.LoadingUI.Show(true);
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		SetButtonDele(m_GoodsGiftSendPopup, "CloseBtn", ClosePopup);
		SetFriendList();
		base.LateLoadPopup();
		GL.Inst.LoadingUI.Show(false);
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_GoodsGiftSendPopup = LoadPopupPrefab("GoodsGiftSendPopup");

		m_ItemCountTextObj	= m_GoodsGiftSendPopup.transform.FindChild("GiftSend/ItemCount/CountText").gameObject;
		m_ListCtrlObj		= m_GoodsGiftSendPopup.transform.FindChild("GiftSend/ListControl").gameObject;
		m_ItemSrcObj		= m_GoodsGiftSendPopup.transform.FindChild("GiftSend/ItemSrc").gameObject;
	}

	// 선물을 받을 앱 친구 리스트
	private void SetFriendList()
	{
		m_ItemCountTextObj.GetComponent<SpriteText>().Text = m_CurrEventData.MyItemCount.ToString();

		m_ListItemObj = NewListItemObj(m_ListCtrlObj);

		// Row index for AddListRow, counted separately because the dictionary values carry no
		// index.
		int index = 0;
		foreach( FriendData friendData in DM.Inst.PlayerData.AppFriendDict.Values )
		{
			GameObject itemObj = AddListRow(m_ItemSrcObj, m_ListItemObj, index);

			itemObj.transform.FindChild("NickName").gameObject.GetComponent<SpriteText>().Text = friendData.NickName;

			// Copied to a loop-local variable so each row's delegate captures its own friend.
			FriendData sendFriend = friendData;
			itemObj.transform.FindChild("SendBtn").gameObject.AddComponent<SimpleButtonDele>().m_OnButtonClick = delegate { OnSendBtnClick(sendFriend); };
			++index;
		}

		m_ListCtrlObj.GetComponent<UIScrollList>().AddItem(m_ListItemObj);
	}

	private void OnSendBtnClick(FriendData friendData)
	{
		if( m_CurrEventData.MyItemCount < 1 )
		{
			AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alertPopup.SetMessageText( ITEM_LACK_MESSAGE );
			return;
		}

		m_SendingFriend = friendData;

		ConfirmPopup confirmPopup = (ConfirmPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
		confirmPopup.SetMessageText(string.Format(SEND_CONFIRM, friendData.NickName));
		confirmPopup.SetDelegate(SendGift);
	}

	private void SendGift( bool send )
	{
		if( send )
		{
			GL.Inst.LoadingUI.Show(true);
			// The loading indicator stays up until GoodsSendGiftCallBack hides it.
			GL.Inst.NetworkMgr.GoodsSendGift(DM.Inst.PlayerData.ID, m_SendingFriend.ID, m_CurrEventData, GoodsSendGiftCallBack);
		}
	}

	private void GoodsSendGiftCallBack( GoodsSendGiftCBData cbData )
	{
		GL.Inst.LoadingUI.Show(false);

		AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);

		// Code 0 means success; any other code leaves this popup open so the player can try again.
		if( cbData.Result.Code == 0 )
		{
			alertPopup.SetMessageText( string.Format(SEND_SUCCESS, m_SendingFriend.NickName) );
			GL.Inst.PopupMgr.DestroyPopup(this);
		}
		else
		{
			alertPopup.SetMessageText( cbData.Result.Message );
		}
	}
}
