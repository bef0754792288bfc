/*
 * Builds the scrollable friend list under this object. SetListItem clears any old list, makes a
 * fresh container with a ListControlScroller, adds one row per FriendData and hands the container
 * to the UIScrollList. AddInviteItem and SetFocusOnMyRank work on that container, so they need
 * SetListItem to have run first. AddItemComponent is the hook a subclass overrides to use another
 * row type.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/FriendScene/UI/FriendListUI")]
public class FriendListUI : MonoBehaviour
{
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

		m_ListItemObj = MovablePopupBase.NewListItemObj(m_ListCtrlObj);
		m_Scroller = m_ListItemObj.AddComponent<ListControlScroller>();

		for(int i = 0; i < list.Count; ++i)
		{
			// Row fields are set right after AddComponent, and the row's Start runs later, so it
			// already sees m_FriendScene and m_FriendData.
			FriendListItemUI itemUI = AddItemComponent(MovablePopupBase.AddListRow(m_ItemSrcObj, m_ListItemObj, i));
			itemUI.m_FriendScene = m_FriendScene;
			itemUI.m_FriendData = list[i];
		}

		m_ListCtrl.AddItem(m_ListItemObj);
	}

	// 리스트 마지막에 친구 초대 아이템을 붙인다
	public void AddInviteItem()
	{
		// Uses the current child count as the row index so the invite row lands after the friend
		// rows.
		GameObject inviteObj = MovablePopupBase.AddListRow(m_InviteSrcObj, m_ListItemObj, m_ListItemObj.transform.childCount);
		inviteObj.name = "Invite";
		inviteObj.AddComponent<FriendListInviteUI>().m_FriendScene = m_FriendScene;
	}

	// 내 순위 아이템에 포커스를 맞춘다
	public void SetFocusOnMyRank()
	{
		for(int i = 0; i < m_ListItemObj.transform.childCount; ++i)
		{
			// The invite row has no FriendListItemUI and is skipped; the first row whose friend ID
			// matches the player sets the scroller's starting index.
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
		// Does nothing before the first SetListItem; after that, clearing the scroll list also
		// drops the container, so both references are reset.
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

	#endregion
}
