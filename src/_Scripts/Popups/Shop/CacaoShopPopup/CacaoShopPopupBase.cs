using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class CacaoShopPopupBase : MovablePopupBase
{
	private const string LIST_ITEM_NAME = "Item{0}";
	private const string ICON_TEX_PATH = "Textures/Popup/CacaoShop/{0}";
	private const float ITEM_HEIGHT = 12f;

	private GameObject m_CacaoShopPopup;
	private GameObject m_CloseBtnObj;
	private GameObject m_ListObj;
	private GameObject m_ListItemSrcObj;

	protected Action m_BuyCallBack = null;

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();

		SetItemListUIData();
	}

	public void SetDelegate(Action dele)
	{
		m_BuyCallBack = dele;
	}

	public abstract void BuyItem(ShopItemData itemData);

	protected abstract void SetItemListUIData();

	protected void AddListItem(List<ShopItemData> itemList)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			GameObject itemObj = Instantiate(m_ListItemSrcObj) as GameObject;
			itemObj.name = string.Format(LIST_ITEM_NAME, i);
			itemObj.transform.parent = m_ListObj.transform;
			itemObj.transform.localPosition = new Vector3(0f, -i * ITEM_HEIGHT, 0f);
			itemObj.SetActiveRecursively(true);

			CacaoShopListItem listItem = itemObj.AddComponent<CacaoShopListItem>();
			listItem.m_CacaoShopPopup = this;
			listItem.m_ItemData = itemList[i];
			listItem.m_ItemIconTex = Resources.Load(string.Format(ICON_TEX_PATH, itemList[i].InAppItemID)) as Texture2D;
		}
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_CacaoShopPopup = Instantiate(Resources.Load("Prefabs/Popup/CacaoShopPopup")) as GameObject;
		m_CacaoShopPopup.transform.parent = m_AnimBtnObj.transform;
		m_CacaoShopPopup.transform.localPosition = Vector3.zero;

		m_CloseBtnObj = m_CacaoShopPopup.transform.FindChild("CloseBtn").gameObject;
		m_ListObj = m_CacaoShopPopup.transform.FindChild("List").gameObject;
		m_ListItemSrcObj = m_CacaoShopPopup.transform.FindChild("ItemSrc").gameObject;
		m_ListItemSrcObj.SetActiveRecursively(false);

		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
