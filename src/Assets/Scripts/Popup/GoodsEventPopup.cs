/*
 * Shows one goods event from m_EventData: collection progress, a button that passes items to a
 * gift-send popup, an exchange button once collection is complete, and a view of the gift.
 * LateLoadPopup loads textures from a folder named after the event Type and binds components and
 * buttons. SetUIData then picks one of three layouts from MyItemState. The exchange path goes
 * through a confirm popup to the network manager, and its reply shows an alert and re-runs
 * SetUIData. The See button switches to the gift panel, which can decode an image supplied as
 * bytes in GiftData.
 */
using System;
using UnityEngine;

public class GoodsEventPopup : MovablePopupBase
{
	/// <summary>
	/// Must be assigned before LateLoadPopup, because LoadTextures and every layout read it.
	/// </summary>
	public GoodsEventData		m_EventData = null;
	
	/// <summary>
	/// {0} is the event Type name. For example, a Type printing as X loads the title from
	/// Textures/Popup/GoodsEvent/X/title.
	/// </summary>
	private const string		TEX_RES_PATH = "Textures/Popup/GoodsEvent/{0}/";
	/// <summary>
	/// Here {0} is ItemMaxCount and {1} is MyItemCount. That is the reverse of
	/// COLLECT_COUNT_FORMAT, which puts the player's count first, e.g. 3 of 10 prints as 3/10.
	/// </summary>
	private const string		COLLECT_TEXT_FORMAT = "{0}개 중 {1}개를 모았습니다.\n" + "({0}개를 다 모으면 " +
		"더 이상 수량이 누적되지 않습니다.)";
	private const string		COLLECT_COUNT_FORMAT = "{0}/{1}";
	private const string		EXCHANGE_CONFIRM = "이벤트 아이템을 교환하시겠습니까?\n" +
		"교환이 완료되면 더 이상 아이템을 모으거나 선물을 할 수 없습니다.";
	private const string		EXCHANGE_SUCCESS = "이벤트 아이템을 교환하였습니다.";
	
	private GameObject			m_GoodsEventPopup	= null;	
	private GameObject			m_CloseBtnObj		= null;
	private GameObject			m_TitleSpriteObj	= null;
	
	private GameObject			m_EventInfoObj		= null;
	private GameObject			m_GiftInfoObj		= null;
	private GameObject			m_BtnGetObj 		= null;
	private GameObject			m_BtnSeeObj			= null;
	private GameObject			m_CollectTextObj	= null;
	private GameObject			m_DescTextObj		= null;
	private GameObject			m_ImageSpriteObj	= null;
	private GameObject			m_ItemCountTextObj	= null;
	private GameObject			m_ItemCompSpriteObj	= null;                        
	private GameObject			m_SendGiftBtnObj	= null;
    private GameObject			m_LeftCountTextObj	= null;
	private GameObject 			m_GiftImageSpriteObj = null;
	private GameObject 			m_GiftImageBGSpriteObj = null;
	private GameObject 			m_GiftDescTextObj	= null;
	
	private SimpleSprite		m_TitleSprite		= null;		
	private SpriteText			m_CollectText		= null;			
	private SpriteText			m_DescText			= null;			
	private SimpleSprite		m_ImageSprite		= null;		
	private SpriteText			m_ItemCountText		= null;				
    private SpriteText			m_LeftCountText		= null;
	private SimpleSprite		m_GiftImageSprite	= null;
	private SimpleSprite		m_GiftImageBGSprite	= null;
	private SpriteText			m_GiftDescText		= null;
	
	private Texture2D			m_TitleTexture      = null;			
	private Texture2D			m_ImageTexture		= null;
	private Texture2D			m_GiftImageBGTexture = null;
		
	public override void LoadPopup()
	{
		GL.Inst.LoadingUI.Show(true);
		base.LoadPopup();
	}
		
	public override void LateLoadPopup()
	{
		// Order matters: textures must be loaded before InitUIControls fits sprites to them, and
		// components must be found before SetUIData writes their text.
		LoadTextures();
		InitUIControls();
		SetUIData();
		GL.Inst.LoadingUI.Show(false);
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}
	
	protected override void FindGameObjects()
	{
		base.FindGameObjects();
		
		m_GoodsEventPopup = Instantiate(Resources.Load("Prefabs/Popup/GoodsEventPopup")) as GameObject;
		m_GoodsEventPopup.transform.parent = m_AnimBtnObj.transform;
		m_GoodsEventPopup.transform.localPosition = Vector3.zero;
		
		m_CloseBtnObj = m_GoodsEventPopup.transform.FindChild("CloseBtn").gameObject;
		m_TitleSpriteObj = m_GoodsEventPopup.transform.FindChild("TitleSprite").gameObject;
		m_EventInfoObj = m_GoodsEventPopup.transform.FindChild("EventArea/EventInfo").gameObject;
		m_GiftInfoObj = m_GoodsEventPopup.transform.FindChild("EventArea/GiftInfo").gameObject;
		m_BtnGetObj	= m_EventInfoObj.transform.FindChild("BtnGet").gameObject;
		m_BtnSeeObj = m_EventInfoObj.transform.FindChild("BtnSee").gameObject;
		m_CollectTextObj = m_EventInfoObj.transform.FindChild("CollectText").gameObject;
		m_DescTextObj = m_EventInfoObj.transform.FindChild("DescText").gameObject;
		m_ImageSpriteObj = m_EventInfoObj.transform.FindChild("ImageSprite").gameObject;
		m_ItemCountTextObj = m_EventInfoObj.transform.FindChild("ItemCount/CountText").gameObject;
		m_ItemCompSpriteObj = m_EventInfoObj.transform.FindChild("ItemCount/CompSprite").gameObject;
		m_SendGiftBtnObj = m_EventInfoObj.transform.FindChild("ItemCount/SendGiftBtn").gameObject;
        m_LeftCountTextObj = m_EventInfoObj.transform.FindChild("LeftCount/CountText").gameObject;
		m_GiftImageSpriteObj = m_GiftInfoObj.transform.FindChild("ImageSprite").gameObject;
		m_GiftImageBGSpriteObj = m_GiftInfoObj.transform.FindChild("ImageBGSprite").gameObject;
		m_GiftDescTextObj = m_GiftInfoObj.transform.FindChild("DescText").gameObject;
	}

	private void LoadTextures()
	{
		string texFolderPath = string.Format(TEX_RES_PATH, m_EventData.Type.ToString());
		m_TitleTexture = Resources.Load(texFolderPath + "title") as Texture2D;
		m_ImageTexture = Resources.Load(texFolderPath + "image") as Texture2D;
		m_GiftImageBGTexture = Resources.Load(texFolderPath + "giftimagebg") as Texture2D;
	}
	
	private void InitUIControls()
	{
		m_TitleSprite = m_TitleSpriteObj.GetComponent<SimpleSprite>();
		m_CollectText = m_CollectTextObj.GetComponent<SpriteText>();
		m_DescText = m_DescTextObj.GetComponent<SpriteText>();
		m_ImageSprite = m_ImageSpriteObj.GetComponent<SimpleSprite>();
		m_ItemCountText = m_ItemCountTextObj.GetComponent<SpriteText>();
		m_LeftCountText = m_LeftCountTextObj.GetComponent<SpriteText>();
		m_GiftImageSprite = m_GiftImageSpriteObj.GetComponent<SimpleSprite>();
		m_GiftImageBGSprite = m_GiftImageBGSpriteObj.GetComponent<SimpleSprite>();
		m_GiftDescText = m_GiftDescTextObj.GetComponent<SpriteText>();		

		// Each sprite is sized to the texture loaded for it from the event folder.
		GL.Inst.FitSpriteToImage(m_TitleSprite, m_TitleTexture);
		GL.Inst.FitSpriteToImage(m_ImageSprite, m_ImageTexture);
		GL.Inst.FitSpriteToImage(m_GiftImageBGSprite, m_GiftImageBGTexture);
				
		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;
		m_BtnGetObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnGetBtnClick;
		m_BtnSeeObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnSeeBtnClick;
		m_SendGiftBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnSendGiftBtnClick;
	}
	
	private void OnCloseBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnGetBtnClick()
	{
		ConfirmPopup confirmPopup = (ConfirmPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
		confirmPopup.SetMessageText( EXCHANGE_CONFIRM );
		confirmPopup.SetDelegate( ItemExchangeConfirmCallBack);
	}

	private void OnSeeBtnClick()
	{
		SetGiftInfoUI();
	}

	private void OnSendGiftBtnClick()
	{
		GoodsGiftSendPopup goodsSendPopup = (GoodsGiftSendPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.GoodsGiftSend);
		// The event data and this popup's destroy callback are handed to the new popup before this
		// one is destroyed, so the caller's callback stays with the popup that remains open.
		goodsSendPopup.m_CurrEventData = m_EventData;	
		
		if( m_DestroyCallBack != null )
		{
			goodsSendPopup.SetDestroyDelegate( m_DestroyCallBack );
		}
		
        GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void ItemExchangeConfirmCallBack( bool isYes )
	{
		if( isYes )
		{
		    // A declined confirm does nothing. The overlay is shown only once the request is
		    // actually sent.
		    GL.Inst.LoadingUI.Show(true);
			GL.Inst.NetworkMgr.GoodsItemExchange(DM.Inst.PlayerData.ID, m_EventData, GoodsItemExchangeCallBack);
		}
	}
	
	private void GoodsItemExchangeCallBack( GoodsItemExchangeCBData cbData )
	{ 
		// The alert opens for both outcomes, and a failure shows the server's message instead of
		// the success text.
		AlertPopup alertPopup = (AlertPopup)GL.Inst.PopupMgr.ShowPopup(PopupType.Alert);
		
		if( cbData.Result.Code == 0 )
		{
			alertPopup.SetMessageText( EXCHANGE_SUCCESS );
		}
		else
		{
			alertPopup.SetMessageText( cbData.Result.Message );
		}
			
		GL.Inst.LoadingUI.Show(false);
		// The layout is rebuilt from whatever MyItemState m_EventData holds after the reply.
		SetUIData();
	}
	
	
	private void SetUIData()
	{
		GoodsItemState myItemState = m_EventData.MyItemState;
		
		// A state outside these three leaves the panels as they are.
		switch( myItemState )
		{
            case GoodsItemState.Collecting:
                SetCollectingUI();
                break;
				
            case GoodsItemState.Collected:
                SetCollectedUI();
                break;            
				
            case GoodsItemState.Exchanged:
                SetExchangedUI();
                break;
		}
	}
	
	private void SetCollectingUI()
	{
		m_GiftInfoObj.SetActiveRecursively( false );
        // Activating the event panel recursively turns on all its children, so the calls after it
        // must switch off the parts this layout hides; reversing the order would undo them.
        m_EventInfoObj.SetActiveRecursively(true);
        m_BtnGetObj.SetActiveRecursively(false);
        m_BtnSeeObj.SetActiveRecursively(false);
        m_CollectTextObj.SetActiveRecursively(true);
        m_ItemCompSpriteObj.SetActiveRecursively(false);
		// The send-gift button appears only when at least one item has been collected.
		m_SendGiftBtnObj.SetActiveRecursively( m_EventData.MyItemCount > 0);
		
		m_DescText.Text = m_EventData.Description;
		m_LeftCountText.Text = m_EventData.GoodsLeftCount.ToString();
        // Example: a maximum of 10 with 3 collected fills the sentence with 10 then 3, and sets
        // the counter text to 3/10.
        m_CollectText.Text = string.Format(COLLECT_TEXT_FORMAT, m_EventData.ItemMaxCount, m_EventData.MyItemCount);
        m_ItemCountText.Text = string.Format(COLLECT_COUNT_FORMAT, m_EventData.MyItemCount, m_EventData.ItemMaxCount);
	}
	
	private void SetCollectedUI()
	{
		m_GiftInfoObj.SetActiveRecursively( false );
        m_EventInfoObj.SetActiveRecursively(true);
        // A completed collection shows the exchange button and the completion sprite in place of
        // the counter, and gifting stays available.
        m_BtnGetObj.SetActiveRecursively(true);
        m_BtnSeeObj.SetActiveRecursively(false);
        m_CollectTextObj.SetActiveRecursively(false);
        m_ItemCompSpriteObj.SetActiveRecursively(true);
        m_ItemCountTextObj.SetActiveRecursively(false);
		m_SendGiftBtnObj.SetActiveRecursively( true );
		
		m_DescText.Text = m_EventData.Description;
		m_LeftCountText.Text = m_EventData.GoodsLeftCount.ToString();
	}
	
	private void SetExchangedUI()
	{
		m_GiftInfoObj.SetActiveRecursively( false );
        m_EventInfoObj.SetActiveRecursively(true);
        m_BtnGetObj.SetActiveRecursively(false);
        // After an exchange only the See button remains, and the send-gift button is hidden.
        m_BtnSeeObj.SetActiveRecursively(true);
        m_CollectTextObj.SetActiveRecursively(false);
        m_ItemCompSpriteObj.SetActiveRecursively(true);
        m_ItemCountTextObj.SetActiveRecursively(false);
		m_SendGiftBtnObj.SetActiveRecursively( false );
		
		m_DescText.Text = m_EventData.Description;
		m_LeftCountText.Text = m_EventData.GoodsLeftCount.ToString();
	}
	
	private void SetGiftInfoUI()
	{
		// The gift panel replaces the event panel, and the gift description is taken from
		// GiftDescription.
		m_GiftInfoObj.SetActiveRecursively( true );
        m_EventInfoObj.SetActiveRecursively(false);
        m_BtnGetObj.SetActiveRecursively(false);
        m_BtnSeeObj.SetActiveRecursively(false);
        m_CollectTextObj.SetActiveRecursively(false);
		m_GiftDescText.Text = m_EventData.GiftDescription;
		
		if( m_EventData.GiftData != null && 
			m_EventData.GiftData.Length > 0 )
		{
			// LoadImage resizes the 0x0 placeholder to the decoded image. When GiftData is null or
			// empty, the sprite keeps whatever it showed before.
			Texture2D giftTexture = new Texture2D( 0, 0, TextureFormat.RGB24, false );
			giftTexture.LoadImage( m_EventData.GiftData );
			GL.Inst.FitSpriteToImage(m_GiftImageSprite, giftTexture);
		}
	}

}
