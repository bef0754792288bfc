/*
 * Shows app friends ranked by heart score. LateLoadPopup wires the close button and fills the list
 * from PlayerData.AppFriendHeartList, keeping that list's order. Each row shows the friend's
 * HeartRank, nickname and heart score. All rows go into one container from NewListItemObj, which
 * is added to the scroll list once, after the loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeartFriendPopup : MovablePopupBase
{
	private const string		EMPTY_MESSAGE		= "아직 하트 점수를 보낸 친구가 없습니다.";

	private GameObject			m_HeartFriendPopup	= null;
	private GameObject			m_EmptyTextObj		= null;
	private GameObject			m_ListCtrlObj		= null;
	private GameObject			m_ItemSrcObj		= null;
	private GameObject			m_ListItemObj		= null;

	public override void LateLoadPopup()
	{
		SetButtonDele(m_HeartFriendPopup, "CloseBtn", ClosePopup);
		SetHeartList();
		base.LateLoadPopup();
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_HeartFriendPopup = LoadPopupPrefab("HeartFriendPopup");

		m_EmptyTextObj	= m_HeartFriendPopup.transform.FindChild("HeartFriend/EmptyText").gameObject;
		m_ListCtrlObj	= m_HeartFriendPopup.transform.FindChild("HeartFriend/ListControl").gameObject;
		m_ItemSrcObj	= m_HeartFriendPopup.transform.FindChild("HeartFriend/ItemSrc").gameObject;
	}

	// 하트 점수 순위대로 친구들을 보여준다
	private void SetHeartList()
	{
		List<FriendData> heartList = DM.Inst.PlayerData.AppFriendHeartList;

		m_EmptyTextObj.GetComponent<SpriteText>().Text = EMPTY_MESSAGE;
		// The empty notice is visible only when the list has no entries; an empty list still adds
		// an empty container.
		m_EmptyTextObj.SetActiveRecursively(heartList.Count == 0);

		m_ListItemObj = NewListItemObj(m_ListCtrlObj);

		for( int i = 0; i < heartList.Count; ++i )
		{
			GameObject itemObj = AddListRow(m_ItemSrcObj, m_ListItemObj, i);

			itemObj.transform.FindChild("Rank/RankText").gameObject.GetComponent<SpriteText>().Text = heartList[i].HeartRank.ToString();
			itemObj.transform.FindChild("Texts/NickName").gameObject.GetComponent<SpriteText>().Text = heartList[i].NickName;
			itemObj.transform.FindChild("Texts/HeartScore").gameObject.GetComponent<SpriteText>().Text = heartList[i].HeartScore.ToString();
		}

		m_ListCtrlObj.GetComponent<UIScrollList>().AddItem(m_ListItemObj);
	}
}
