/*
 * Lets the player send one of three gifts to the friend in m_FriendData: a timed daily choco, or a
 * shake or choco box taken from the player's own items. Each send button opens a confirm popup
 * with SendGift as its delegate, or an alert when the item count is below 1. A confirmed send goes
 * to the network manager, and SendGiftCallBack then updates counts, friend data and the linked
 * list-item UIs before sending a KakaoUtil message. m_SendingGiftType carries the chosen gift from
 * the click to the server reply. The loading overlay shown on each click is hidden on decline,
 * after the lack alert, on a server error, or in KakaoMsgCallBack.
 */
using System;
using UnityEngine;

public class GiftSendPopup : MovablePopupBase
{
	/// <summary>
	/// Must be set by the caller before LateLoadPopup, since SetUIData and the countdown read its
	/// gift times. The two list-item UIs are optional and are refreshed only when non-null.
	/// </summary>
	public FriendData 			m_FriendData 		= null;
	public FriendListItemUI 	m_FriendItemUI		= null;
	public HeartListItemUI 		m_HeartItemUI		= null;
	
	private const string		CHOCOICON_RES_PATH	= "Textures/Popup/GiftSend/";
	private const string		SPECIAL_GIFT_NOTE	= "특별한 선물은 내가 가진 아이템에서 차감됩니다. (하루 10개 제한!)";
	private const string		CHOCOBOX_LACK_MESSAGE = "초코박스 아이템이 부족해서 선물을 보낼 수 없습니다.";
	private const string		SHAKE_LACK_MESSAGE	= "쉐이크 아이템이 부족해서 선물을 보낼 수 없습니다.";
	/// <summary>
	/// Confirm prompts for the three gift types; {0} is filled with m_FriendData.NickName.
	/// </summary>
	private const string		CHOCO_SEND_MESSAGE	= "{0}님에게 초코 선물메세지를 카카오톡으로 보내시겠습니까?";
	private const string		CHOCOBOX_SEND_MESSAGE = "{0}님에게 초코박스 아이템 선물메세지를 카카오톡으로 보내시겠습니까?";
	private const string		SHAKE_SEND_MESSAGE 	= "{0}님에게 쉐이크 아이템 선물메세지를 카카오톡으로 보내시겠습니까?";
	
	private GameObject			m_GiftSendPopup		= null;	
	private GameObject			m_CloseBtnObj		= null;
	private GameObject			m_ChocoBtnObj		= null;
	private GameObject			m_ChocoArrowObj		= null;
	
	private GameObject			m_ChocoIconObj		= null;
	private GameObject			m_ChocoTimeObj		= null;
	private GameObject			m_ShakeBtnObj		= null;
	private GameObject			m_ChocoBoxBtnObj	= null;
	private GameObject			m_NoteSpriteObj		= null;
	private GameObject			m_ShakeCountObj 	= null;
	private GameObject			m_ChocoBoxCountObj	= null;
	
	private UIButton			m_ChocoBtn			= null;

	private SpriteText			m_NoteSprite		= null;			
	private SpriteText			m_ChocoTime			= null;			
	private SpriteText			m_ShakeCount		= null;	
	private SpriteText			m_ChocoBoxCount		= null;		
	
	private Texture2D			m_ChocoIconOnTex	= null;
	private Texture2D			m_ChocoIconOffTex	= null;
	
	/// <summary>
	/// Set on each send click and read by SendGiftCallBack to choose which counters to update. It
	/// is reset to None on load.
	/// </summary>
	private GiftMessageType		m_SendingGiftType	= GiftMessageType.None;

	/********** Load Popup assets (1st Step) ***********/
	public override void LoadPopup()
	{
		// The overlay stays up across both load steps and is hidden at the end of LateLoadPopup.
		GL.Inst.LoadingUI.Show(true);
		base.LoadPopup();
		LoadTextures();		
		m_SendingGiftType = GiftMessageType.None;
	}
	
	
	public override void LateLoadPopup()
	{
		// InitUIControls must run before SetUIData, which writes to the SpriteText components it
		// looks up and reaches m_ChocoBtn through CheckChocoTime.
		InitUIControls();
		SetUIData();
		base.LateLoadPopup();
		GL.Inst.LoadingUI.Show(false);
	}
	
	/********** Destroy Popup **********/
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}
	
	protected override void FindGameObjects()
	{
		base.FindGameObjects();
		
		m_GiftSendPopup = Instantiate(Resources.Load("Prefabs/Popup/GiftSendPopup")) as GameObject;
		m_GiftSendPopup.transform.parent = m_AnimBtnObj.transform;
		m_GiftSendPopup.transform.localPosition = Vector3.zero;
		
		m_CloseBtnObj	= m_GiftSendPopup.transform.FindChild("CloseBtn").gameObject;
		m_ChocoBtnObj	= m_GiftSendPopup.transform.FindChild("GiftSend/Choco/SendBtn").gameObject;
		m_ShakeBtnObj	= m_GiftSendPopup.transform.FindChild("GiftSend/Special/ShakeBtn").gameObject;
		m_ChocoBoxBtnObj = m_GiftSendPopup.transform.FindChild("GiftSend/Special/ChocoBoxBtn").gameObject;
		m_NoteSpriteObj = m_GiftSendPopup.transform.FindChild("GiftSend/Special/Note").gameObject;
		m_ChocoArrowObj	= m_ChocoBtnObj.transform.FindChild("Arrow").gameObject;
		
		m_ChocoIconObj	= m_ChocoBtnObj.transform.FindChild("Icon").gameObject;
		m_ChocoTimeObj	= m_ChocoBtnObj.transform.FindChild("Time").gameObject;
		
		m_ShakeCountObj	= m_ShakeBtnObj.transform.FindChild("Count").gameObject;
		m_ChocoBoxCountObj = m_ChocoBoxBtnObj.transform.FindChild("Count").gameObject;

	}

	private void LoadTextures()
	{
		m_ChocoIconOnTex = Resources.Load(CHOCOICON_RES_PATH + "choco_on") as Texture2D;
		m_ChocoIconOffTex = Resources.Load(CHOCOICON_RES_PATH + "choco_off") as Texture2D;
	}	
	
	private void InitUIControls()
	{
		// The timer is set to call CheckChocoTime on a 1.0 interval, so the countdown text and
		// button state keep refreshing while the popup is open.
		SimpleTimer timer = m_ChocoBtnObj.AddComponent<SimpleTimer>();
		timer.m_Interval = 1.0f;
		timer.m_Delegate = CheckChocoTime;	
		
		m_ChocoBtn = m_ChocoBtnObj.GetComponent<UIButton>();
	
		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;
		m_ChocoBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnChocoBtnClick;
		m_ShakeBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnShakeBtnClick;
		m_ChocoBoxBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnChocoBoxBtnClick;
		
		m_ChocoTime = m_ChocoTimeObj.GetComponent<SpriteText>();
		m_NoteSprite = m_NoteSpriteObj.GetComponent<SpriteText>();
		m_ShakeCount = m_ShakeCountObj.GetComponent<SpriteText>();
		m_ChocoBoxCount = m_ChocoBoxCountObj.GetComponent<SpriteText>();
	}
	
	private void OnCloseBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnChocoBtnClick()
	{
		// Set before the confirm popup opens, so the request that SendGift sends later carries the
		// daily choco type.
		m_SendingGiftType = GiftMessageType.ChocoDaily;

		GL.Inst.LoadingUI.Show(true);
		ConfirmPopup confirmPopup = (ConfirmPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
		confirmPopup.SetMessageText(string.Format(CHOCO_SEND_MESSAGE, m_FriendData.NickName));
		confirmPopup.SetDelegate(SendGift);
	}
	
	private void OnShakeBtnClick()
	{
		GL.Inst.LoadingUI.Show(true);
		
		// With fewer than 1 shake, an alert takes the place of the confirm, and its LackGiftItem
		// delegate only hides the overlay. m_SendingGiftType is left unchanged in that case.
		if( DM.Inst.PlayerData.Shake < 1 )
		{
			AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alertPopup.SetMessageText( SHAKE_LACK_MESSAGE );
			alertPopup.SetDelegate(LackGiftItem);
		}
		else
		{
			m_SendingGiftType = GiftMessageType.ShakeItem;

			ConfirmPopup confirmPopup = (ConfirmPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
			confirmPopup.SetMessageText(string.Format(SHAKE_SEND_MESSAGE, m_FriendData.NickName));
			confirmPopup.SetDelegate(SendGift);
		}
	}
	
	private void OnChocoBoxBtnClick()
	{
        GL.Inst.LoadingUI.Show(true);
		
		if( DM.Inst.PlayerData.ChocoBox < 1 )
		{
			AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alertPopup.SetMessageText( CHOCOBOX_LACK_MESSAGE );
			alertPopup.SetDelegate(LackGiftItem);
		}
		else
		{
			m_SendingGiftType = GiftMessageType.ChocoBox;
			ConfirmPopup confirmPopup = (ConfirmPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm); 
			confirmPopup.SetMessageText(string.Format(CHOCOBOX_SEND_MESSAGE, m_FriendData.NickName ));
			confirmPopup.SetDelegate(SendGift);
		}
	}
	
	private void SetUIData()
	{
		m_NoteSprite.Text = SPECIAL_GIFT_NOTE;
		m_ShakeCount.Text = DM.Inst.PlayerData.Shake.ToString();
		m_ChocoBoxCount.Text = DM.Inst.PlayerData.ChocoBox.ToString();
		CheckChocoTime();	
	}
	
	/// <summary>
	/// A remaining time of zero or below enables the button, shows the arrow and the on icon, and
	/// hides the time label. Otherwise the button is disabled and the label shows the time left.
	/// The friend and heart list items are refreshed either way so their buttons follow the same
	/// state.
	/// </summary>
	private void CheckChocoTime()
	{
		float giftLeftSec = GetGiftLeftSec();
		if( giftLeftSec <= 0.0f )
		{
			m_ChocoArrowObj.SetActiveRecursively( true );
			m_ChocoBtn.SetControlState( UIButton.CONTROL_STATE.NORMAL );
			
			m_ChocoTime.Text = string.Empty;
			m_ChocoTimeObj.SetActiveRecursively( false );
			
			m_ChocoIconObj.renderer.material.mainTexture = m_ChocoIconOnTex;
		}
		else
		{
			m_ChocoArrowObj.SetActiveRecursively( false );
			m_ChocoBtn.SetControlState( UIButton.CONTROL_STATE.DISABLED );
			
			// Example: 3000 seconds left gives 0 h 50 min 0 s and the text 00:50:00. Only the
			// Hours, Minutes and Seconds parts are printed, so a day component is not shown.
			TimeSpan span = TimeSpan.FromSeconds( giftLeftSec );
				
			m_ChocoTimeObj.SetActiveRecursively( true );
			m_ChocoTime.Text = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
												
			m_ChocoIconObj.renderer.material.mainTexture = m_ChocoIconOffTex;
		}
		
		if( m_FriendItemUI != null )
		{
			m_FriendItemUI.UpdateButtonState();
		}
		
		if( m_HeartItemUI != null )
		{
			m_HeartItemUI.UpdateButtonState();
		}
	}


	private float GetGiftLeftSec()
	{
		// GiftUpdatedTime holds a DateTime.ToBinary value, and the seconds elapsed since then are
		// subtracted from GiftResetSec. Example: a reset of 3600 with 600 seconds elapsed leaves
		// 3000; a result of zero or below means the gift can be sent.
		TimeSpan span = DateTime.Now - DateTime.FromBinary( m_FriendData.GiftUpdatedTime );
		return m_FriendData.GiftResetSec - (float)span.TotalSeconds;
	}
	
	
	private void SendGift( bool send )
	{
		if( send == true )
		{
			// The overlay stays visible until the server reply arrives and, on success, until the
			// Kakao message callback.
			GL.Inst.NetworkMgr.SendGiftMessage( DM.Inst.PlayerData.ID, m_FriendData.ID, m_SendingGiftType, SendGiftCallBack );
		} 
		else 
		{
			GL.Inst.LoadingUI.Show(false);
		}
	}
	
	
	private void LackGiftItem()
	{
	    GL.Inst.LoadingUI.Show(false);
	}
	
	private void SendGiftCallBack(SendGiftCBData cbData)
	{
		if( cbData.Result.Code == 0 ) 
		{
			switch( m_SendingGiftType )
			{
				case GiftMessageType.ChocoDaily :

					// Storing the server's reset time together with the current local time
					// restarts the countdown, and CheckChocoTime immediately disables the button.
					m_FriendData.GiftResetSec = cbData.GiftResetTime;
					m_FriendData.GiftUpdatedTime = DateTime.Now.ToBinary();
					CheckChocoTime();
					KakaoUtil.SendKakaoMessage( KakaoUtil.MessageType.GiftChoco, m_FriendData.ID.ToString(), KakaoMsgCallBack );
				break;
					
				case GiftMessageType.ShakeItem :
					// The local item count drops by one and is saved, and the server's remaining
					// gift count is stored alongside it.
					DM.Inst.PlayerData.Shake--;
					DM.Inst.PlayerData.ShakeGiftCount = cbData.GiftLeftCount;
					m_ShakeCount.Text = DM.Inst.PlayerData.Shake.ToString();
					DM.Inst.SaveUpdatePlayerDataWithoutCB();
					KakaoUtil.SendKakaoMessage( KakaoUtil.MessageType.GiftSpecial, m_FriendData.ID.ToString(), KakaoMsgCallBack );
				break;
					
				case GiftMessageType.ChocoBox :
					DM.Inst.PlayerData.ChocoBox--;
					DM.Inst.PlayerData.ChocoBoxGiftCount = cbData.GiftLeftCount;
					m_ChocoBoxCount.Text = DM.Inst.PlayerData.ChocoBox.ToString();
					DM.Inst.SaveUpdatePlayerDataWithoutCB();
					KakaoUtil.SendKakaoMessage( KakaoUtil.MessageType.GiftSpecial, m_FriendData.ID.ToString(), KakaoMsgCallBack );
				break;
			}
			
		}
		else
		{
			// Any non-zero code shows the server's message. Code 4 also marks the friend as
			// message-blocked, refreshes the list items and closes this popup.
			AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alertPopup.SetMessageText( cbData.Result.Message );
			
			if( cbData.Result.Code == 2 || 
				cbData.Result.Code == 3 )
			{
								
			}
			else if( cbData.Result.Code == 4 )
			{
				m_FriendData.MsgBlocked = true;
				
				if( m_FriendItemUI != null )
				{
					m_FriendItemUI.UpdateButtonState();
				}
				
				if( m_HeartItemUI != null )
				{
					m_HeartItemUI.UpdateButtonState();
				}
				
				GL.Inst.PopupMgr.DestroyPopup( this );
			}
			
			GL.Inst.LoadingUI.Show(false);
		}  
	}
	
	private void KakaoMsgCallBack( bool success, KakaoUtil.StatusCode statusCode )
	{
		// On success the popup stays open. On any failure it is closed, and a MessageBlockUser
		// status first marks the friend as blocked on the Kakao side and refreshes the list items.
		GL.Inst.LoadingUI.Show(false);
		
		if( success == false )
		{
			if( statusCode == KakaoUtil.StatusCode.MessageBlockUser )
			{
		 		m_FriendData.MsgBlockedKakao = true;
		 		
		 		if( m_FriendItemUI != null )
				{
					m_FriendItemUI.UpdateButtonState();
				}
				
				if( m_HeartItemUI != null )
				{
					m_HeartItemUI.UpdateButtonState();
				}				
			}
						
			GL.Inst.PopupMgr.DestroyPopup( this );
		}
		

	}
}
