using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/FriendScene/UI/FriendListUI")]
public class FriendListUI : MonoBehaviour
{
	#region CONST_PRIVATE

	protected const float ITEM_HEIGHT = 14.0f;

	#endregion
	#region INSTANCE_VAILABLE

	public FriendScene 				m_FriendScene;

	#endregion
	#region PRIVATE

	private GameObject				m_ListCtrlObj;			// 리스트 컨트롤 게임오브젝트
	private GameObject				m_ItemSrcObj;			// 친구 아이템 원본 게임오브젝트
	private GameObject				m_InviteSrcObj;			// 초대 아이템 원본 게임오브젝트
	private GameObject				m_ListItemObj;			// 아이템들을 담는 게임오브젝트

	private UIScrollList			m_ListCtrl;
	private ListControlScroller		m_Scroller;

	#endregion

	#region UNITY_FUNCTION

	protected void Start()
	{
		FindGameObjects();
	}

	#endregion
	#region PUBLIC

	public void SetListItem(List<FriendData> list)
	{
		ClearListItem();

		m_ListItemObj = new GameObject("ListItem");
		m_ListItemObj.transform.parent = m_ListCtrlObj.transform;
		m_ListItemObj.transform.localPosition = Vector3.zero;

		m_Scroller = m_ListItemObj.AddComponent<ListControlScroller>();
		m_Scroller.m_ListCtrl = m_ListCtrl;
		m_Scroller.m_ScrollUnit = ITEM_HEIGHT;
		m_Scroller.m_InitialChildIndex = 0;

		for(int i = 0; i < list.Count; ++i)
		{
			FriendListItemUI itemUI = AddItemComponent(AddItemObj(m_ItemSrcObj, "Item" + i));
			itemUI.m_FriendScene = m_FriendScene;
			itemUI.m_FriendData = list[i];
		}

		m_ListCtrl.AddItem(m_ListItemObj);
	}

	// 리스트 마지막에 친구 초대 아이템을 붙인다
	public void AddInviteItem()
	{
		AddItemObj(m_InviteSrcObj, "Invite").AddComponent<FriendListInviteUI>().m_FriendScene = m_FriendScene;
	}

	// 내 순위 아이템에 포커스를 맞춘다
	public void SetFocusOnMyRank()
	{
		for(int i = 0; i < m_ListItemObj.transform.childCount; ++i)
		{
			FriendListItemUI itemUI = m_ListItemObj.transform.GetChild(i).gameObject.GetComponent<FriendListItemUI>();
			if(itemUI != null && itemUI.m_FriendData.ID == DM.Inst.PlayerData.ID)
			{
				m_Scroller.m_InitialChildIndex = i;
				break;
			}
		}
	}

	public void ClearListItem()
	{
		if(m_ListItemObj != null)
		{
			m_ListCtrl.ClearList(true);
			m_ListItemObj = null;
			m_Scroller = null;
		}
	}

	#endregion
	#region PROTECTED

	protected virtual FriendListItemUI AddItemComponent(GameObject itemObj)
	{
		return itemObj.AddComponent<FriendListItemUI>();
	}

	#endregion
	#region PRIVATE

	private void FindGameObjects()
	{
		m_ListCtrlObj = gameObject.transform.FindChild("ListControl").gameObject;
		m_ItemSrcObj = gameObject.transform.FindChild("ItemSrc").gameObject;
		m_InviteSrcObj = gameObject.transform.FindChild("InviteSrc").gameObject;

		m_ListCtrl = m_ListCtrlObj.GetComponent<UIScrollList>();
	}

	private GameObject AddItemObj(GameObject srcObj, string name)
	{
		int index = m_ListItemObj.transform.childCount;

		GameObject itemObj = Instantiate(srcObj) as GameObject;
		itemObj.name = name;
		itemObj.transform.parent = m_ListItemObj.transform;
		itemObj.transform.localPosition = new Vector3(0f, -index * ITEM_HEIGHT, 0f);

		return itemObj;
	}

	#endregion
}
