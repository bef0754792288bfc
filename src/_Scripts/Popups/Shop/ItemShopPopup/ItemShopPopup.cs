using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemShopPopup : MovablePopupBase
{
	private const string LIST_ITEM_NAME = "Item{0}";
	private const string SHAKE_COUNT_STRING = "X{0}";
	private const float ITEM_HEIGHT = 12f;

	private const string ALERT_BUY_OK = "Shakes {0} Purchase Success";
	private const string ALERT_BUY_PROGRESS = "Buying the Shakes.\nPlease wait a moment.";
	private const string CONFIRM_BUY_CACAO = "Not enough Cocoa to buy the Shakes.\nWould you like to buy Cocoa?";

	private GameObject m_ItemShopPopup;
	private GameObject m_CloseBtnObj;
	private GameObject m_ListObj;
	private GameObject m_ListItemSrcObj;

	private ShopItemData m_CurrItemData = null;

	private Action m_BuyCallBack = null;
	private Action m_CacaoShopCallBack = null;

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();

		SetItemList();
	}

	public void SetDelegate(Action dele)
	{
		m_BuyCallBack = dele;
	}

	public void SetCacaoShopDelegate(Action dele)
	{
		m_CacaoShopCallBack = dele;
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_ItemShopPopup = Instantiate(Resources.Load("Prefabs/Popup/ItemShopPopup")) as GameObject;
		m_ItemShopPopup.transform.parent = m_AnimBtnObj.transform;
		m_ItemShopPopup.transform.localPosition = Vector3.zero;

		m_CloseBtnObj = m_ItemShopPopup.transform.FindChild("CloseBtn").gameObject;
		m_ListObj = m_ItemShopPopup.transform.FindChild("List").gameObject;
		m_ListItemSrcObj = m_ItemShopPopup.transform.FindChild("ItemSrc").gameObject;
		m_ListItemSrcObj.SetActiveRecursively(false);

		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;
	}

	private void SetItemList()
	{
		List<ShopItemData> itemList = DM.Inst.GetShopItemList(ShopItemType.Shake);

		if (itemList == null)
		{
			return;
		}

		for (int i = 0; i < itemList.Count; i++)
		{
			ShopItemData itemData = itemList[i];

			GameObject itemObj = Instantiate(m_ListItemSrcObj) as GameObject;
			itemObj.name = string.Format(LIST_ITEM_NAME, i);
			itemObj.transform.parent = m_ListObj.transform;
			itemObj.transform.localPosition = new Vector3(0f, -i * ITEM_HEIGHT, 0f);
			itemObj.SetActiveRecursively(true);

			itemObj.transform.FindChild("Shake/Count").GetComponent<SpriteText>().Text = string.Format(SHAKE_COUNT_STRING, itemData.ItemCount);
			itemObj.transform.FindChild("Cacao/Count").GetComponent<SpriteText>().Text = itemData.PaymentCount.ToString();
			itemObj.transform.FindChild("Buttons/Buy").gameObject.AddComponent<SimpleButtonDeleWithLock>().m_OnButtonClick = () => BuyItem(itemData);
		}
	}

	private void BuyItem(ShopItemData itemData)
	{
		if (m_CurrItemData != null)
		{
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(ALERT_BUY_PROGRESS);

			return;
		}

		if (DM.Inst.PlayerData.Cacao < itemData.PaymentCount)
		{
			ConfirmPopup confirm = GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
			confirm.SetMessageText(CONFIRM_BUY_CACAO);
			confirm.SetDelegate(ConfirmBuyCacaoDele);

			return;
		}

		m_CurrItemData = itemData;

		GL.Inst.LoadingUI.Show(true);
		GL.Inst.NetworkMgr.BuyShopItem(DM.Inst.PlayerData.ID, itemData.ItemType, itemData.PackageID, BuyShopItemCallBack);
	}

	private void BuyShopItemCallBack(BuyShopItemCBData cbData)
	{
		if (cbData.Result.Code == 0)
		{
			DM.Inst.PlayerData.Shake += m_CurrItemData.ItemCount;
			DM.Inst.PlayerData.Cacao -= m_CurrItemData.PaymentCount;
			DM.Inst.SavePlayerDataToFile();

			if (m_BuyCallBack != null)
			{
				m_BuyCallBack();
			}

			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(string.Format(ALERT_BUY_OK, m_CurrItemData.ItemCount));
		}
		else
		{
			AlertPopup alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(cbData.Result.Message);
		}

		m_CurrItemData = null;
		GL.Inst.LoadingUI.Show(false);
	}

	private void ConfirmBuyCacaoDele(bool isYes)
	{
		if (!isYes)
		{
			return;
		}

		CacaoShopPopupBase shopPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.CacaoShop) as CacaoShopPopupBase;

		if (m_CacaoShopCallBack != null)
		{
			shopPopup.SetDelegate(m_CacaoShopCallBack);
		}

		GL.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
