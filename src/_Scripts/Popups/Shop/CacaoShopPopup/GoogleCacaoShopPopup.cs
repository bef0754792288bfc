/*
 * Buys Cocoa through Google in-app billing: BuyItem starts the store purchase, InAppBuyCallBack
 * forwards a paid store answer to the game server, and BuyGoogleInAppItemCallBack credits the
 * Cocoa and saves. m_CurrItemData serves as a one-at-a-time lock: while it is set, BuyItem only
 * shows a wait alert, and each failure or finish path clears it and hides the loading UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GoogleCacaoShopPopup : CacaoShopPopupBase
{
	private const string ALERT_BUY_OK = "Cocoas {0:0} Purchase Success";
	private const string ALERT_BUY_PROGRESS = "카카오 아이템을 구매중입니다.\n잠시만 기다려주세요.";

	private const string FAIL_BUY_ITEM = "카카오 아이템 구매에 실패하였습니다.\n에러메시지:{0}";
	private const string FAIL_PURCHASE = "The purchase was cancelled or failed.\nNo Cocoa has been added.";

	private ShopItemData m_CurrItemData = null;

	public override void LoadPopup()
	{
		GL.Inst.LoadingUI.Show(true);
		base.LoadPopup();

		// Resets the purchase lock on every load, so a value left from an earlier opening can't
		// make BuyItem refuse.
		m_CurrItemData = null;
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();

		GL.Inst.LoadingUI.Show(false);
	}

	public override void BuyItem(ShopItemData itemData)
	{
		if (m_CurrItemData != null)
		{
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(ALERT_BUY_PROGRESS);

			return;
		}

		m_CurrItemData = itemData;

		GL.Inst.LoadingUI.Show(true);

		GL.Inst.GoogleInAppMgr.Purchase(itemData.InAppItemID, DM.Inst.PlayerData.ID.ToString(), InAppBuyCallBack);
	}

	protected override void SetItemListUIData()
	{
		List<ShopItemData> cacaoList = DM.Inst.GetShopItemList(ShopItemType.Cacao);

		if (cacaoList == null)
		{
			return;
		}

		AddListItem(cacaoList);
	}

	private void InAppBuyCallBack(string resultMsg)
	{
		Dictionary<string, object> resultDict = JsonUtil.JsonDeserialize(resultMsg);

		if (resultDict == null || JsonUtil.GetIntValue(resultDict, "purchase") != 1)
		{
			m_CurrItemData = null;
			GL.Inst.LoadingUI.Show(false);

			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(FAIL_PURCHASE);

			return;
		}

		GL.Inst.NetworkMgr.BuyGoogleInAppItem(MarketType.Google, DM.Inst.PlayerData.ID, resultDict, BuyGoogleInAppItemCallBack);
	}

	private void BuyGoogleInAppItemCallBack(BuyGoogleInAppItemCBData cbData)
	{
		// The pack to credit is found by the product ID the server returns, not by m_CurrItemData;
		// a non-zero result code or an ID missing from the Cacao list both end in the failure
		// alert.
		ShopItemData itemData = (cbData.Result.Code == 0) ? GetShopItemData(cbData.ProductID) : null;

		if (itemData != null)
		{
			int cacaoCount = itemData.ItemCount;

			// Doubles the first in-app purchase: a 10-Cocoa pack credits 20. InAppFirst is cleared
			// only after a success, so a failed purchase keeps the double for the next one.
			if (DM.Inst.ConfigData.InAppFirst)
			{
				cacaoCount *= 2;
			}

			DM.Inst.PlayerData.Cacao += cacaoCount;

			if (m_BuyCallBack != null)
			{
				m_BuyCallBack();
			}

			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(string.Format(ALERT_BUY_OK, cacaoCount));

			DM.Inst.SavePlayerDataToFile();
			DM.Inst.ConfigData.InAppFirst = false;
		}
		else
		{
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(string.Format(FAIL_BUY_ITEM, "[" + cbData.Result.Code + "]" + cbData.Result.Message));
		}

		m_CurrItemData = null;
		GL.Inst.LoadingUI.Show(false);
	}

	private ShopItemData GetShopItemData(string inAppID)
	{
		List<ShopItemData> cacaoList = DM.Inst.GetShopItemList(ShopItemType.Cacao);

		if (cacaoList == null || inAppID == null)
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
}
