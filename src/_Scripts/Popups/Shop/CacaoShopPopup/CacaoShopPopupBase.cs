/*
 * Cocoa shop base: the prefab is CacaoShopPopup, and AddListItem adds one CacaoShopListItem row
 * per item, holding this popup, the item and its icon.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CacaoShopPopupBase : ShopPopupBase
{
	private const string ICON_TEX_PATH = "Textures/Popup/CacaoShop/{0}";

	protected override string PrefabName { get { return "CacaoShopPopup"; } }

	public abstract void BuyItem(ShopItemData itemData);

	protected void AddListItem(List<ShopItemData> itemList)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			CacaoShopListItem listItem = AddListItemObj(i).AddComponent<CacaoShopListItem>();
			listItem.m_CacaoShopPopup = this;
			listItem.m_ItemData = itemList[i];
			// Icons load by in-app ID; with no texture at that path, the row gets null.
			listItem.m_ItemIconTex = Resources.Load(string.Format(ICON_TEX_PATH, itemList[i].InAppItemID)) as Texture2D;
		}
	}
}
