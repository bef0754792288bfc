/*
 * Sells cocoa packs through Apple in-app purchase. BuyItem stores the chosen item in
 * m_CurrItemData, which acts as a one-purchase-at-a-time lock, and requests product data for every
 * CacaoUSD item. When that data arrives, it buys one unit and then sends the StoreKit transaction
 * to the server through NetworkMgr. The server reply credits Cacao locally and saves player data.
 * Every outcome clears the lock and hides the loading overlay, except the branch that rejects a
 * second purchase while one is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AppleCacaoShopPopup : CacaoShopPopupBase
{
    private const string ALERT_BUY_OK = "Cocoas {0:0} Purchase Success";
    private const string ALERT_BUY_PROGRESS = "카카오 아이템을 구매중입니다.\n잠시만 기다려주세요.";

    private const string FAIL_BUY_ITEM      = "카카오 아이템 구매에 실패하였습니다.\n에러메시지:{0}";
    private const string FAIL_MAKE_PAYMENTS = "카카오 아이템 구매 목록을 가져오지 못했습니다.\n네트워크 연결 상태를 확인해 주세요!";

    /// <summary>
    /// Non-null only while a purchase is in flight. It is reset in LoadPopup, on product-data
    /// failure, on cancel or failure, and after the server reply.
    /// </summary>
    private ShopItemData m_CurrItemData = null;

    public override void LoadPopup()
    {
        GL.Inst.LoadingUI.Show(true);
        base.LoadPopup();

        m_CurrItemData = null;
    }
	
	public override void LateLoadPopup ()
	{
        base.LateLoadPopup();
		
        GL.Inst.LoadingUI.Show(false);
	}

    public override void BuyItem(ShopItemData itemData)
    {
        // A second tap while a purchase is pending shows the in-progress alert and returns without
        // starting a new request.
        if (m_CurrItemData != null)
        {
            AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            alert.SetMessageText(ALERT_BUY_PROGRESS);
            GL.Inst.LoadingUI.Show(true);

            return;
        }

        if (GL.Inst.AppleInAppMgr.CanMakePayments())
		{
			m_CurrItemData = itemData;

			GL.Inst.LoadingUI.Show(true);

            GL.Inst.AppleInAppMgr.RequestProductData(GetProductIdentifiers(), ProductDataReceiveCallBack, ProductDataFailCallBack);
        }
        else
        {
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            alert.SetMessageText(FAIL_MAKE_PAYMENTS);
        }
    }

	protected override void SetItemListUIData ()
	{
        List<ShopItemData> cacaoList = DM.Inst.GetShopItemList(ShopItemType.CacaoUSD);
		
		if (cacaoList == null)
		{
			return;
		}
		
		AddListItem(cacaoList);
	}
		
	private void ProductDataReceiveCallBack(List<StoreKitProduct> prodList)
	{			   
		// The received product list is not inspected; this buys one unit of the stored item's
		// InAppItemID.
		GL.Inst.AppleInAppMgr.Purchase(m_CurrItemData.InAppItemID, 1, InAppBuySuccessCallBack, InAppBuyCancelCallBack, InAppBuyFailCallBack);
	}
	
	private void ProductDataFailCallBack(string message)
	{
		m_CurrItemData = null;

		GL.Inst.LoadingUI.Show(false);
		
		AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        alert.SetMessageText(FAIL_MAKE_PAYMENTS);
	}
	
    private void InAppBuySuccessCallBack(StoreKitTransaction transaction)
	{
		// Forwards the completed transaction to the server as a real (non-sandbox) Apple purchase
		// for the current player.
		GL.Inst.NetworkMgr.BuyAppleInAppItem(MarketType.Apple,DM.Inst.PlayerData.ID, AppleSandBoxType.Real,transaction, BuyAppleInAppItemCallBack);
	}
	
	private void InAppBuyCancelCallBack(string message)
	{
		GL.Inst.LoadingUI.Show(false);
		
		m_CurrItemData = null;
	}
	
	private void InAppBuyFailCallBack(string message)
	{
		GL.Inst.LoadingUI.Show(false);
		
		m_CurrItemData = null;
		
		AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        alert.SetMessageText(string.Format(FAIL_BUY_ITEM, message));
	}
		
    private void BuyAppleInAppItemCallBack(BuyAppleInAppItemCBData cbData)
    {		
        if (cbData.Result.Code == 0)
        {
			// Finds the item by the product ID the server returns; GetShopItemData returns null if
			// no CacaoUSD item has that ID.
			ShopItemData itemData = GetShopItemData(cbData.ProductID);

			// While InAppFirst is set, the amount doubles: an ItemCount of 50 credits 100. The
			// flag is cleared after this success branch, so the doubling applies to one successful
			// purchase.
			if (DM.Inst.ConfigData.InAppFirst)
				DM.Inst.PlayerData.Cacao += (itemData.ItemCount * 2);
			else
				DM.Inst.PlayerData.Cacao += itemData.ItemCount;
			
			if (m_BuyCallBack != null)
			{
				m_BuyCallBack();
			}
			
            AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			if (DM.Inst.ConfigData.InAppFirst)
				alert.SetMessageText(string.Format(ALERT_BUY_OK, (itemData.ItemCount * 2), itemData.PaymentCount / 100f));
			else
                alert.SetMessageText(string.Format(ALERT_BUY_OK, itemData.ItemCount, itemData.PaymentCount / 100f));

			
			DM.Inst.SavePlayerDataToFile();
			DM.Inst.ConfigData.InAppFirst = false;
        }
        else
        {
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            // For code 3 and message "x", the error text contains "[3]x".
            alert.SetMessageText(string.Format(FAIL_BUY_ITEM, "[" + cbData.Result.Code + "]" + cbData.Result.Message));
        }
		
        // Runs after both success and failure, which frees BuyItem for the next purchase.
        m_CurrItemData = null;
		GL.Inst.LoadingUI.Show(false);
    }

	public void KakaoSemdPaymemtCallBack(string resultMsg)
	{
		Dictionary<string,object> resultDatas = JsonUtil.JsonDeserialize(resultMsg);
		
		string errorMessage;
		bool success = KakaoUtil.CheckStatusCode(resultDatas, out errorMessage);
	}
		          
    /// <summary>
    /// Linear search that returns the first CacaoUSD item whose InAppItemID equals inAppID; it
    /// returns null when the list is null or nothing matches.
    /// </summary>
    private ShopItemData GetShopItemData(string inAppID)
    {
        List<ShopItemData> cacaoList = DM.Inst.GetShopItemList(ShopItemType.CacaoUSD);
		
        if (cacaoList == null)
        {
            return null;
        }

        foreach (ShopItemData itemData in cacaoList)
        {
            if (itemData.InAppItemID.Equals(inAppID))
            {
                return itemData;
            }
        }
		
        return null;
    }

    /// <summary>
    /// Keeps the list order, and returns an empty array rather than null when no list exists.
    /// </summary>
    private string[] GetProductIdentifiers()
	{
        List<ShopItemData> cacaoList = DM.Inst.GetShopItemList(ShopItemType.CacaoUSD);
		
		if (cacaoList == null)
		{
			return new string[0];
		}
		
        string[] productIdentifiers = new string[cacaoList.Count];
		
		int i = 0;
        foreach (ShopItemData itemData in cacaoList)
        {
            productIdentifiers[i++] = itemData.InAppItemID;
        }
		
        return productIdentifiers;
	}
}
