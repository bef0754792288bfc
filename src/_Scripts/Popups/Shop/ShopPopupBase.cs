using UnityEngine;
using System;

// A shop popup: the prefab Prefabs/Popup/<PrefabName> with a close button and rows copied from ItemSrc into List.
public abstract class ShopPopupBase : MovablePopupBase
{
	private const string LIST_ITEM_NAME = "Item{0}";
	private const float ITEM_HEIGHT = 12f;

	private GameObject m_ShopPopup;
	private GameObject m_CloseBtnObj;
	private GameObject m_ListObj;
	private GameObject m_ListItemSrcObj;

	protected Action m_BuyCallBack = null;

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
		GameObject itemObj = Instantiate(m_ListItemSrcObj) as GameObject;
		itemObj.name = string.Format(LIST_ITEM_NAME, index);
		itemObj.transform.parent = m_ListObj.transform;
		itemObj.transform.localPosition = new Vector3(0f, -index * ITEM_HEIGHT, 0f);
		itemObj.SetActiveRecursively(true);

		return itemObj;
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_ShopPopup = Instantiate(Resources.Load("Prefabs/Popup/" + PrefabName)) as GameObject;
		m_ShopPopup.transform.parent = m_AnimBtnObj.transform;
		m_ShopPopup.transform.localPosition = Vector3.zero;

		m_CloseBtnObj = m_ShopPopup.transform.FindChild("CloseBtn").gameObject;
		m_ListObj = m_ShopPopup.transform.FindChild("List").gameObject;
		m_ListItemSrcObj = m_ShopPopup.transform.FindChild("ItemSrc").gameObject;
		m_ListItemSrcObj.SetActiveRecursively(false);

		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
