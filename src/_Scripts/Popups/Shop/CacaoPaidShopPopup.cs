/*
 * Subclasses name the item type, its label and how bought items are added; the base lists DM's
 * shop packs of that type, each with a count, a price and a Buy button. A purchase is checked
 * against local Cocoa, sent to the server and, on success, applied locally and saved.
 * m_CurrItemData marks a purchase in flight, so only one runs at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// A shop of packs paid in Cocoa: a purchase through NetworkMgr.BuyShopItem, and short of Cocoa an offer of the Cocoa shop.
public abstract class CacaoPaidShopPopup : ShopPopupBase
{
	private const string COUNT_STRING = "X{0}";

	/// <summary>
	/// With ItemName "Shake" and a pack of 5 this reads "Shakes 5 Purchase Success".
	/// </summary>
	private const string ALERT_BUY_OK = "{0}s {1} Purchase Success";
	private const string ALERT_BUY_PROGRESS = "Buying the {0}s.\nPlease wait a moment.";
	private const string CONFIRM_BUY_CACAO = "Not enough Cocoa to buy the {0}s.\nWould you like to buy Cocoa?";

	/// <summary>
	/// Non-null only while a purchase waits for the server.
	/// </summary>
	private ShopItemData m_CurrItemData = null;
	/// <summary>
	/// Price captured at click time and deducted on success.
	/// </summary>
	private int m_CurrPrice = 0;

	private Action m_CacaoShopCallBack = null;

	protected abstract ShopItemType ItemType { get; }

	// The row's child with the count ("<ItemName>/Count") and the word in the messages.
	protected abstract string ItemName { get; }

	protected abstract void AddItems(int count);

	protected virtual int GetCacaoPrice(ShopItemData itemData)
	{
		return itemData.PaymentCount;
	}

	public void SetCacaoShopDelegate(Action dele)
	{
		m_CacaoShopCallBack = dele;
	}

	protected override void SetItemListUIData()
	{
		List<ShopItemData> itemList = DM.Inst.GetShopItemList(ItemType);

		// With no list for this type the popup shows no rows.
		if (itemList == null)
		{
			return;
		}

		for (int i = 0; i < itemList.Count; i++)
		{
			ShopItemData itemData = itemList[i];

			GameObject itemObj = AddListItemObj(i);

			itemObj.transform.FindChild(ItemName + "/Count").GetComponent<SpriteText>().Text = string.Format(COUNT_STRING, itemData.ItemCount);
			itemObj.transform.FindChild("Cacao/Count").GetComponent<SpriteText>().Text = GetCacaoPrice(itemData).ToString();
			// itemData is declared inside the loop, so each button's lambda captures its own pack.
			itemObj.transform.FindChild("Buttons/Buy").gameObject.AddComponent<SimpleButtonDeleWithLock>().m_OnButtonClick = () => BuyItem(itemData);
		}
	}

	private void BuyItem(ShopItemData itemData)
	{
		// A second click during a purchase only shows the wait alert.
		if (m_CurrItemData != null)
		{
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(string.Format(ALERT_BUY_PROGRESS, ItemName));

			return;
		}

		int price = GetCacaoPrice(itemData);

		// Local Cocoa is checked before any request; when it falls short, the popup offers the
		// Cocoa shop instead.
		if (DM.Inst.PlayerData.Cacao < price)
		{
			ConfirmPopup confirm = GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
			confirm.SetMessageText(string.Format(CONFIRM_BUY_CACAO, ItemName));
			confirm.SetDelegate(ConfirmBuyCacaoDele);

			return;
		}

		m_CurrItemData = itemData;
		m_CurrPrice = price;

		GL.Inst.LoadingUI.Show(true);
		GL.Inst.NetworkMgr.BuyShopItem(DM.Inst.PlayerData.ID, itemData.ItemType, itemData.PackageID, BuyShopItemCallBack);
	}

	private void BuyShopItemCallBack(BuyShopItemCBData cbData)
	{
		if (cbData.Result.Code == 0)
		{
			AddItems(m_CurrItemData.ItemCount);
			// The stored price is deducted locally after AddItems, then the data is saved to file.
			DM.Inst.PlayerData.Cacao -= m_CurrPrice;
			DM.Inst.SavePlayerDataToFile();

			if (m_BuyCallBack != null)
			{
				m_BuyCallBack();
			}

			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(string.Format(ALERT_BUY_OK, ItemName, m_CurrItemData.ItemCount));
		}
		else
		{
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(cbData.Result.Message);
		}

		// Cleared on both success and failure, which unlocks the next purchase.
		m_CurrItemData = null;
		GL.Inst.LoadingUI.Show(false);
	}

	private void ConfirmBuyCacaoDele(bool isYes)
	{
		if (!isYes)
		{
			return;
		}

		// The Cocoa shop is opened with this popup's delegate, then this popup closes.
		CacaoShopPopupBase shopPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.CacaoShop) as CacaoShopPopupBase;

		if (m_CacaoShopCallBack != null)
		{
			shopPopup.SetDelegate(m_CacaoShopCallBack);
		}

		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
