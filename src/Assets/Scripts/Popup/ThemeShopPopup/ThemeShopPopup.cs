/*
 * Runs a shop popup that lists castle or coin themes and lets the player buy them with cacao or
 * choco, or apply one they own. Loading builds the prefab and its controls, then fills a
 * horizontal scroll list for the current theme type. Focusing a list item stores its data and
 * redraws the buy/use panel. Buy opens the two currency buttons, a balance check either opens a
 * shop popup or sends a network purchase, and the purchase callback updates and saves player
 * balances and inventory before redrawing. m_CurrType, m_CurrItemData, m_CurrListItem and
 * m_CurrCashType carry the selection between these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ThemeShopPopup : MovablePopupBase
{
#region CONST_VAR
	private const string	THEME_OK = "Use Theme";

	private const string 	CONFIRM_BUY_ITEM = "테마 아이템을 구매하시겠어요?";
	private const string 	ALERT_BUY_OK		= "Theme Purchase Success";
	private const string	CONFIRM_BUY_CACAO = "아이템 구매를 위한 카카오가 부족합니다.\n카카오를 구매하시겠어요?";
	private const string	CONFIRM_BUY_CHOCO = "아이템 구매를 위한 초코가 부족합니다.\n초코를 구매하시겠어요?";
	/// <summary>
	/// Serves both as the scroller's step and as the x spacing between list items, so the two stay
	/// aligned.
	/// </summary>
	private const float     ITEM_WIDTH = 24.4f;

#endregion

#region UI_VAR
	private GameObject m_ThemeShopPopup;
	private GameObject m_TitleCastleObj;
	private GameObject m_TitleCoinObj;
	private GameObject m_CloseBtnObj;
	private GameObject m_GoCoinBtnObj;
	private GameObject m_GoCastleBtnObj;
	private GameObject m_BuyObj;
	private GameObject m_NormalPayTextObj;
	private GameObject m_SaleParentObj;
	private GameObject m_SaleNormalPayTextObj;
	private GameObject m_SalePayTextObj;
	private GameObject m_BuyBtnObj;
	private GameObject m_UseBtnObj;
	private GameObject m_DescTextObj;

	public GameScene			m_GameScene ;
	private GameObject m_DescriptionObj;
	private GameObject m_CacaoBuyBtnObj;
	private GameObject m_ChocoBuyBtnObj;
	private GameObject m_CacaoPayTextObj;
	private SpriteText	m_CacaoPayText;
	private GameObject	m_ChocoPayTextObj;
	private SpriteText	m_ChocoPayText;
	private GameObject	m_ChocoLvLTextObj;
	private SpriteText	m_ChocoLvLText;

	private UIButton	 m_CacaoBuyBtn;
	private UIButton	 m_ChocoBuyBtn;
	private GameObject	 m_ListCtrlObj;
	private GameObject	 m_ListItemObj;
	private GameObject	 m_ListItemSrcObj;

	private UIButton	 m_PopupParentBtn;
	private UIButton	 m_UseBtn	;
	private SpriteText	 m_NormalPayText;
	private SpriteText	 m_SaleNormalPayText;
	private SpriteText	 m_SalePayText	;
	private UITextField	 m_DescText		;
	private UIScrollList	m_ListCtrl		;
	private ListControlScroller	m_CurrScroller	;
	/// <summary>
	/// Set on every focus change. The purchase callback clears its sale mark after a buy.
	/// </summary>
	private ThemeShopListItem m_CurrListItem;

	#endregion
	
#region PRIVATE_VAR

	private ThemeType	m_CurrType;
	private ThemeShopItemData	m_CurrItemData;
	private ThemeShopItemData	m_CurrCoinItemData;
	/// <summary>
	/// Set by the currency button handlers and read by the purchase callback to pick which balance
	/// to deduct.
	/// </summary>
	private ThemeCashType m_CurrCashType;

	//결제 구매시 
	private Action m_BuyCallBack = null;
	/// <summary>
	/// Set through SetCacaoShopDelegate/AddCacaoShopDelegate and forwarded to the cacao shop popup
	/// when the player lacks cacao.
	/// </summary>
	private Action m_CacaoBuyCallBack = null;
	private Action m_ChocoBuyCallBack = null;

#endregion
	
#region INHERITED_FUNC
	public override void LoadPopup ()
	{
		// The loading indicator stays up across both load phases and is hidden at the end of
		// LateLoadPopup.
		GL.Inst.LoadingUI.Show(true);
		base.LoadPopup ();
	}
	
	public override void LateLoadPopup ()
	{
		// Component lookups must come before SetUI, because SetItemList uses m_ListCtrl.
		InitUIControls();
		SetUI(ThemeType.Castle);
		GL.Inst.LoadingUI.Show(false);
		base.LateLoadPopup ();
	}
	
	public override void DestroyPopup ()
	{
		base.DestroyPopup ();
	}

	/// <summary>
	/// Choco purchase path: the choco balance is held in PlayerData.Coin and compared with the full
	/// ChocoPaymentCount, with no discount. isYes false does nothing.
	/// </summary>
	public void ConfirmBuyDeles(bool isYes)
	{

		if(isYes)
		{
			int cachNeedCount = 0;
			cachNeedCount = m_CurrItemData.ChocoPaymentCount;

			if(DM.Inst.PlayerData.Coin < cachNeedCount)
			{
				AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				alertPopup.SetMessageText("need more Choco!!");
				// When the alert is dismissed, ConfirmBuyChocoDele opens the choco shop.
				alertPopup.SetDelegate(ConfirmBuyChocoDele);
				
			}else{
				GL.Inst.LoadingUI.Show(true);
				GL.Inst.NetworkMgr.BuyThemeShopItem(DM.Inst.PlayerData.ID,m_CurrType,m_CurrItemData.ItemType,BuyThemeShopItemCallBack);
			}
		}
	}

	public void ConfirmBuyChocoDele()
	{
		ChocoShopPopup shopPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.ChocoShop) as ChocoShopPopup;
		
		if(m_ChocoBuyCallBack != null)
		{
			shopPopup.SetDelegate(m_ChocoBuyCallBack);
		}
		
		// This popup is destroyed after the shop opens, so the player does not come back to it
		// from the shop.
		GL.Inst.PopupMgr.DestroyPopup(this);
	}

	/// <summary>
	/// Cacao purchase path. The balance check uses the undiscounted PaymentCount, while the
	/// callback deducts the discounted price.
	/// </summary>
	public void ConfirmBuyDele(bool isYes)
	{
		
		if(isYes)
		{
			int cachNeedCount = 0;
			cachNeedCount = m_CurrItemData.PaymentCount;
			
			if(DM.Inst.PlayerData.Cacao < cachNeedCount)
			{
				AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				alertPopup.SetMessageText("need more Cocoa!!");
				alertPopup.SetDelegate(ConfirmBuyCacaoDele);
				
			}else{
				GL.Inst.LoadingUI.Show(true);
				GL.Inst.NetworkMgr.BuyThemeShopItem(DM.Inst.PlayerData.ID,m_CurrType,m_CurrItemData.ItemType,BuyThemeShopItemCallBack);
			}
		}
	}
	
	public void ConfirmBuyCacaoDele()
	{

		CacaoShopPopupBase shopPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.CacaoShop) as CacaoShopPopupBase;

		if(m_CacaoBuyCallBack != null)
		{
			shopPopup.SetDelegate(m_CacaoBuyCallBack);
		}

		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	/// <summary>
	/// A result code of 0 counts as success. Any other code shows the server message and changes
	/// nothing locally.
	/// </summary>
	public void BuyThemeShopItemCallBack(BuyThemeShopItemCBData cbData)
	{

		if(cbData.Result.Code == 0)
		{
			AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alertPopup.SetMessageText(ALERT_BUY_OK);
			alertPopup.SetDelegate(AlertPopupDele);

			int disPay = 0;
			// Recomputed here rather than cached, so the deducted cacao matches the current event
			// discount.
			GetDiscountedPayment(ref disPay);
			DM.Inst.PlayerData.AddThemeItem(m_CurrType,m_CurrItemData.ItemType);

			// Cacao deducts the discounted price, and choco deducts the full ChocoPaymentCount.
			// Both branches refresh both UI counters and save to file.
			if(m_CurrCashType == ThemeCashType.Cacao)
			{
				DM.Inst.PlayerData.Cacao -= disPay;
				if(m_GameScene != null) m_GameScene.GameUIMgr.UpdateCoinUI();
				if(m_GameScene != null) m_GameScene.GameUIMgr.UpdateCacaoUI();
				DM.Inst.SavePlayerDataToFile();
			}else{
				DM.Inst.PlayerData.Coin -= m_CurrItemData.ChocoPaymentCount;
				if(m_GameScene != null) m_GameScene.GameUIMgr.UpdateCoinUI();
				if(m_GameScene != null) m_GameScene.GameUIMgr.UpdateCacaoUI();
				DM.Inst.SavePlayerDataToFile();
			}

			// Redraws the panel for the now-owned item, which switches it to the use button.
			UpdateUIState();
			m_CurrListItem.SetSaleState(false);
		}else{

			AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alertPopup.SetMessageText(cbData.Result.Message);
			
		}

		// Runs for both outcomes, closing the loading indicator shown before the network request.
		GL.Inst.LoadingUI.Show(false);
	}

	
	/// <summary>
	/// Reloads the game scene so the newly selected theme takes effect. Outside GameScene, the
	/// alert closes and this popup stays open.
	/// </summary>
	public void ThemeDele()
	{
		if(GL.Inst.SceneMgr.CurrSceneType == SceneType.GameScene)
		{
			GameScene gameScene = GL.Inst.SceneMgr.CurrScene as GameScene;
			gameScene.ReLoadScene();
			GL.Inst.PopupMgr.DestroyPopup(this);
		}
	}

	public void AlertPopupDele()
	{
		if(m_BuyCallBack != null)
		{
			m_BuyCallBack();
		}
	}
	
	/// <summary>
	/// Replaces any earlier success callbacks. AddDelegate below chains onto them instead.
	/// </summary>
	public void SetDelegate(Action dele)
	{
		m_BuyCallBack = dele;
	}
	
	public void AddDelegate(Action dele)
	{
		m_BuyCallBack += dele;
	}

	public void SetCacaoShopDelegate(Action dele)
	{
		m_CacaoBuyCallBack = dele;
	}

	public void AddCacaoShopDelegate(Action dele)
	{
		m_CacaoBuyCallBack += dele;
	}

	/// <summary>
	/// While the list is dragged, every price and description text is blanked and the buy/use
	/// panels are hidden. FocusChangeDele restores them when a new item settles.
	/// </summary>
	public void DragStartDele(GameObject dragInObj,GameObject dragOutObj)
	{
		m_DescText.Text = string.Empty;
		m_NormalPayText.Text = string.Empty;
		m_SaleNormalPayText.Text = string.Empty;
		m_SalePayText.Text = string.Empty;
		m_CacaoPayText.Text = string.Empty;
		m_ChocoPayText.Text = string.Empty;

		m_SaleNormalPayTextObj.SetActiveRecursively(false);
		m_SaleParentObj.SetActiveRecursively(false);
		m_BuyObj.SetActiveRecursively(false);
		m_UseBtnObj.SetActiveRecursively(false);
	}
	
	public void FocusChangeDele(GameObject focusedObj)
	{
		ThemeShopItemData data = null;

		m_CurrListItem  = focusedObj.GetComponent<ThemeShopListItem>();
		m_CurrItemData = m_CurrListItem.m_ItemData;
		Dictionary<int,ThemeShopItemData> coinItemList  =  DM.Inst.GetThemeShopItemList(ThemeType.Coin);
		// TryGetValue leaves data null when no coin theme matches SetTheme, so m_CurrCoinItemData
		// may be null.
		coinItemList.TryGetValue(m_CurrItemData.SetTheme,out data);
		m_CurrCoinItemData = data;
		UpdateUIState();
	}
	
#endregion
	
#region PRIVATE_FUNC
	/// <summary>
	/// Instantiates the prefab under m_AnimBtnObj and resolves children by path. Each path must
	/// match the prefab hierarchy, because a missing child makes the .gameObject access throw.
	/// </summary>
	protected override void FindGameObjects ()
	{
		base.FindGameObjects ();
	
		m_ThemeShopPopup 			= Instantiate (Resources.Load ("Prefabs/Popup/ThemeShopPopup"))  as GameObject;
		m_ThemeShopPopup.transform.parent = m_AnimBtnObj.transform;
		m_ThemeShopPopup.transform.localPosition = Vector3.zero;

		m_TitleCastleObj		= m_ThemeShopPopup.transform.FindChild("TitleCastle").gameObject;
		m_TitleCoinObj			= m_ThemeShopPopup.transform.FindChild("TitleCoin").gameObject;
		m_CloseBtnObj			= m_ThemeShopPopup.transform.FindChild("CloseBtn").gameObject;
		m_GoCoinBtnObj			= m_ThemeShopPopup.transform.FindChild("TitleCastle/GoCoinBtn").gameObject;
		m_GoCastleBtnObj		= m_ThemeShopPopup.transform.FindChild("TitleCoin/GoCastleBtn").gameObject;
		m_BuyObj				= m_ThemeShopPopup.transform.FindChild("ThemeShop/Buttons/Buy").gameObject;
		m_NormalPayTextObj		= m_BuyObj.transform.FindChild("Cacao/CountNormal").gameObject;
		m_SaleParentObj			= m_BuyObj.transform.FindChild("Cacao/CountSale").gameObject;
		m_SaleNormalPayTextObj	= m_BuyObj.transform.FindChild("Cacao/CountSale/CountNormal").gameObject;
		m_SalePayTextObj		= m_BuyObj.transform.FindChild("Cacao/CountSale/CountSale").gameObject;
		m_BuyBtnObj				= m_BuyObj.transform.FindChild("BuyBtn").gameObject;
		m_UseBtnObj				= m_ThemeShopPopup.transform.FindChild("ThemeShop/Buttons/UseBtn").gameObject;
		m_DescTextObj			= m_ThemeShopPopup.transform.FindChild("ThemeShop/Description/Text").gameObject;
		m_ListCtrlObj 			= m_ThemeShopPopup.transform.FindChild("ThemeShop/ThemeShopListUI/ListControl").gameObject;
		m_ListItemObj 			= m_ThemeShopPopup.transform.FindChild("ThemeShop/ThemeShopListUI/ListItem").gameObject;
		m_ListItemSrcObj 		= m_ThemeShopPopup.transform.FindChild("ThemeShop/ThemeShopListUI/ItemSrc").gameObject;
		m_DescriptionObj		= m_ThemeShopPopup.transform.FindChild("ThemeShop/Description").gameObject;
		m_CacaoBuyBtnObj		= m_ThemeShopPopup.transform.FindChild("ThemeShop/Buttons/CacaoBtn").gameObject;
		m_ChocoBuyBtnObj		= m_ThemeShopPopup.transform.FindChild("ThemeShop/Buttons/ChocoBtn").gameObject;
		m_CacaoPayTextObj		= m_CacaoBuyBtnObj.transform.FindChild("CountNormal").gameObject;
		m_ChocoPayTextObj		= m_ChocoBuyBtnObj.transform.FindChild("CountNormal").gameObject;
		m_ChocoLvLTextObj		= m_ChocoBuyBtnObj.transform.FindChild("LvlCount").gameObject;
	}

	private void InitUIControls()
	{
		m_UseBtn			= m_UseBtnObj.GetComponent<UIButton>();
		m_DescText			= m_DescTextObj.GetComponent<UITextField>();		
		m_NormalPayText		= m_NormalPayTextObj.GetComponent<SpriteText>();	
		m_SaleNormalPayText	= m_SaleNormalPayTextObj.GetComponent<SpriteText>();
		m_SalePayText		= m_SalePayTextObj.GetComponent<SpriteText>();	
		m_ListCtrl			= m_ListCtrlObj.GetComponent<UIScrollList>();	
		m_CacaoPayText		= m_CacaoPayTextObj.GetComponent<SpriteText>();
		m_ChocoPayText		= m_ChocoPayTextObj.GetComponent<SpriteText>();
		m_ChocoLvLText		= m_ChocoLvLTextObj.GetComponent<SpriteText>();
		
		m_CacaoBuyBtn		= m_CacaoBuyBtnObj.GetComponent<UIButton>();
		m_ChocoBuyBtn		= m_ChocoBuyBtnObj.GetComponent<UIButton>();

		// Each button gets a SimpleButtonDele that routes its click to the matching handler.
		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;
		m_GoCoinBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnGoCoinBtnClick;
		m_GoCastleBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCastleBtnClick;
		m_BuyBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnBuyBtnClick;
		m_UseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnUseBtnClick;
		m_CacaoBuyBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCacaoBuyBtnClick;
		m_ChocoBuyBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnChocoBuyBtnClick;

		// All action panels start hidden until an item gains focus.
		m_BuyObj.SetActiveRecursively(false);
		m_UseBtnObj.SetActiveRecursively(false);
		m_CacaoBuyBtnObj.SetActiveRecursively(false);
		m_ChocoBuyBtnObj.SetActiveRecursively(false);
	}

	/// <summary>
	/// The confirm call runs before m_CurrCashType is assigned.
	/// </summary>
	private void OnCacaoBuyBtnClick()
	{
		ConfirmBuyDele(true);
		m_CurrCashType = ThemeCashType.Cacao;
	}

	private void OnChocoBuyBtnClick()
	{
		ConfirmBuyDeles(true);
		m_CurrCashType = ThemeCashType.Choco;
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnGoCoinBtnClick()
	{
		SetUI(ThemeType.Coin);
	}

	private void OnCastleBtnClick()
	{
		SetUI(ThemeType.Castle);
	}

	/// <summary>
	/// Swaps the generic buy panel and description for the two currency buttons, so the player
	/// picks how to pay.
	/// </summary>
	private void OnBuyBtnClick()
	{
		m_BuyObj.SetActiveRecursively(false);
		m_DescriptionObj.SetActiveRecursively(false);
		m_CacaoBuyBtnObj.SetActiveRecursively(true);
		m_ChocoBuyBtnObj.SetActiveRecursively(true);
	}

	/// <summary>
	/// The theme is marked as used in PlayerData before the alert appears. Dismissing the alert
	/// reloads the scene through ThemeDele.
	/// </summary>
	private void OnUseBtnClick()
	{

		DM.Inst.PlayerData.SetUsedThemeItem(m_CurrType,m_CurrItemData.ItemType);
		AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alertPopup.SetMessageText(THEME_OK);
		alertPopup.SetDelegate(ThemeDele);
	}

	/// <summary>
	/// Only Castle and Coin change the titles. Any type rebuilds the list.
	/// </summary>
	private void SetUI(ThemeType type)
	{
		m_CurrType = type;

		switch(m_CurrType)
		{
		case ThemeType.Castle:
			m_TitleCoinObj.SetActiveRecursively(false);
			m_TitleCastleObj.SetActiveRecursively(true);
			break;
		case ThemeType.Coin:
			m_TitleCastleObj.SetActiveRecursively(false);
			m_TitleCoinObj.SetActiveRecursively(true);
			break;
		}
		
		SetItemList();
	}

	private void SetItemList()
	{
		Dictionary<int,ThemeShopItemData> dicItemData = DM.Inst.GetThemeShopItemList(m_CurrType);
		int usedItemType = DM.Inst.PlayerData.GetUsedThemeItem(m_CurrType);
		// Clears the old list before building a new container, so switching theme types does not
		// stack lists.
		m_ListCtrl.ClearList(true);

		// All items sit under one cloned container that is added to the scroll list as a single
		// entry. The ListControlScroller on it handles snapping and reports drag and focus events.
		GameObject listControl = Instantiate(m_ListItemObj) as GameObject;
		m_CurrScroller = listControl.AddComponent<ListControlScroller>();
		m_CurrScroller.m_ListCtrl = m_ListCtrl;
		m_CurrScroller.m_ScrollUnit = ITEM_WIDTH;
		m_CurrScroller.m_InitialChildIndex = 0;
		m_CurrScroller.SetDragStartDelegate(DragStartDele);
		m_CurrScroller.SetFocusChangedDelegate(FocusChangeDele);

		int max = 0;
		// With no item data, max stays 0, the loop is skipped, and an empty container is added.
		if(dicItemData != null)
		{
			switch(m_CurrType)
			{
			case ThemeType.Castle:
				max = (int)ThemeCastleType.Max;
				break;
			case ThemeType.Coin:
				max = (int)ThemeCoinType.Max;
				break;
			}
		}
		
		GameObject itemObj = null;
		ThemeShopListItem listItem = null;
		ThemeShopItemData itemData = null;
		for(int i = 0;i < max;i++)
		{
			// Keys run from 0 to the enum's Max. Missing keys are skipped but still leave their
			// slot of x space.
			dicItemData.TryGetValue(i,out itemData);

			if(itemData == null)
				continue;

			itemObj = Instantiate (m_ListItemSrcObj)as GameObject;
			itemObj.name = "Item" + i;
			itemObj.transform.parent = listControl.transform;
			// For example, key 3 is placed at x = 3 × 24.4 = 73.2.
			itemObj.transform.localPosition = new Vector3(i *ITEM_WIDTH ,0f,0f);
			listItem 					= itemObj.AddComponent<ThemeShopListItem>();
			listItem.m_ThemeType 		= m_CurrType;
			listItem.m_ItemData 		= itemData;

			// When a key holds the theme currently in use, the scroller starts at that key, so the
			// list opens on the active theme.
			if(usedItemType == itemData.ItemType)
				m_CurrScroller.m_InitialChildIndex = i;
		}

		m_ListCtrl.AddItem(listControl);
	}

	/// <summary>
	/// Owned items show the use button, disabled when the item is already the active theme. Unowned
	/// items show the buy panel with prices.
	/// </summary>
	private void UpdateUIState()
	{

		m_DescText.Text = m_CurrItemData.Description;
		bool hasTheme = DM.Inst.PlayerData.HasThemeItem(m_CurrType,m_CurrItemData.ItemType);
		bool isUse = (DM.Inst.PlayerData.GetUsedThemeItem(m_CurrType) == m_CurrItemData.ItemType);

		if(hasTheme)
		{
			m_BuyObj.SetActiveRecursively(false);
			m_UseBtnObj.SetActiveRecursively(true);
			m_DescriptionObj.SetActiveRecursively(true);
			m_CacaoBuyBtnObj.SetActiveRecursively(false);
			m_ChocoBuyBtnObj.SetActiveRecursively(false);
			
			if(isUse)
			{
				m_UseBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}else{
				m_UseBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}

		}else{

			// Choco buying needs a level strictly above SetLvl. For example, with SetLvl 10, level
			// 10 disables the button and shows "10", while level 11 enables it.
			if(DM.Inst.PlayerData.Level <= Convert.ToInt32(m_CurrItemData.SetLvl))
			{
				m_ChocoBuyBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				m_ChocoPayText.Text = string.Empty;
				m_ChocoLvLText.Text = m_CurrItemData.SetLvl.ToString();
			}else{
				m_ChocoBuyBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}

			m_UseBtnObj.SetActiveRecursively(false);
			m_BuyObj.SetActiveRecursively(true);
			m_DescriptionObj.SetActiveRecursively(true);
			m_CacaoBuyBtnObj.SetActiveRecursively(false);
			m_ChocoBuyBtnObj.SetActiveRecursively(false);
			UpdateBuyUIState();
		}
		
	}

	/// <summary>
	/// Fills the currency button texts: choco shows either the level requirement or the price, and
	/// cacao shows the discounted price.
	/// </summary>
	private void UpdateBuyUIState()
	{
		int discount = 0;
		bool isSale = GetDiscountedPayment(ref discount);

		if(DM.Inst.PlayerData.Level <= Convert.ToInt32(m_CurrItemData.SetLvl))
		{
			m_ChocoPayText.Text = string.Empty;
		}else{
			m_ChocoLvLText.Text = string.Empty;
			m_ChocoPayText.Text = m_CurrItemData.ChocoPaymentCount.ToString();
			
		}

		m_CacaoPayText.Text = discount.ToString();
	}

	/// <summary>
	/// Asks the event manager for a discount rate in percent, applies it to PaymentCount, and
	/// returns whether a sale is active.
	/// </summary>
	bool GetDiscountedPayment(ref int discountedPay)
	{
		int discountRate = 0;
		bool isSale = GL.Inst.EventMgr.CheckThemeDiscount(m_CurrType,m_CurrItemData.ItemType,ref discountRate);
		// Integer division truncates the discount. For example, price 150 at 15% gives 2250 / 100
		// = 22 off, for a price of 128.
		discountedPay = m_CurrItemData.PaymentCount - ((m_CurrItemData.PaymentCount * discountRate) / 100);

		return isSale;
	}
#endregion
}
