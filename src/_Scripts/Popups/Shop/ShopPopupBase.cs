/*
 * LateLoadPopup fills the rows through the subclass's SetItemListUIData, which calls
 * AddListItemObj once per row; that method uses the list and template objects that are set only in
 * FindGameObjects.
 */
using UnityEngine;
using System;

// A shop popup: the prefab Prefabs/Popup/<PrefabName> with a close button and rows copied from ItemSrc into List.
public abstract class ShopPopupBase : MovablePopupBase
{
	private const float ITEM_HEIGHT = 12f;

	private GameObject m_ShopPopup;
	private GameObject m_ListObj;
	private GameObject m_ListItemSrcObj;

	protected Action m_BuyCallBack = null;

	/// <summary>
	/// Defaults to the concrete class name, e.g. ItemShopPopup.
	/// </summary>
	protected virtual string PrefabName { get { return GetType().Name; } }

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();

		SetItemListUIData();
	}

	public void SetDelegate(Action dele)
	{
		m_BuyCallBack = dele;
	}

	protected abstract void SetItemListUIData();

	protected GameObject AddListItemObj(int index)
	{
		GameObject itemObj = AddListRow(m_ListItemSrcObj, m_ListObj, index, ITEM_HEIGHT);
		itemObj.SetActiveRecursively(true);

		return itemObj;
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_ShopPopup = LoadPopupPrefab(PrefabName);

		SetButtonDele(m_ShopPopup, "CloseBtn", ClosePopup);
		m_ListObj = m_ShopPopup.transform.FindChild("List").gameObject;
		m_ListItemSrcObj = m_ShopPopup.transform.FindChild("ItemSrc").gameObject;
		// The template is hidden so only its copies show; AddListItemObj reactivates each copy.
		m_ListItemSrcObj.SetActiveRecursively(false);
	}
}
