using System.Collections.Generic;
using UnityEngine;

public class HeartFriendPopup : MovablePopupBase
{
	private const float			ITEM_HEIGHT			= 14.0f;
	private const string		EMPTY_MESSAGE		= "아직 하트 점수를 보낸 친구가 없습니다.";

	private GameObject			m_HeartFriendPopup	= null;
	private GameObject			m_CloseBtnObj		= null;
	private GameObject			m_EmptyTextObj		= null;
	private GameObject			m_ListCtrlObj		= null;
	private GameObject			m_ItemSrcObj		= null;
	private GameObject			m_ListItemObj		= null;

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;
		SetHeartList();
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_HeartFriendPopup = Instantiate(Resources.Load("Prefabs/Popup/HeartFriendPopup")) as GameObject;
		m_HeartFriendPopup.transform.parent = m_AnimBtnObj.transform;
		m_HeartFriendPopup.transform.localPosition = Vector3.zero;

		m_CloseBtnObj	= m_HeartFriendPopup.transform.FindChild("CloseBtn").gameObject;
		m_EmptyTextObj	= m_HeartFriendPopup.transform.FindChild("HeartFriend/EmptyText").gameObject;
		m_ListCtrlObj	= m_HeartFriendPopup.transform.FindChild("HeartFriend/ListControl").gameObject;
		m_ItemSrcObj	= m_HeartFriendPopup.transform.FindChild("HeartFriend/ItemSrc").gameObject;
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}

	// 하트 점수 순위대로 친구들을 보여준다
	private void SetHeartList()
	{
		List<FriendData> heartList = DM.Inst.PlayerData.AppFriendHeartList;

		m_EmptyTextObj.GetComponent<SpriteText>().Text = EMPTY_MESSAGE;
		m_EmptyTextObj.SetActiveRecursively(heartList.Count == 0);

		m_ListItemObj = new GameObject("ListItem");
		m_ListItemObj.transform.parent = m_ListCtrlObj.transform;
		m_ListItemObj.transform.localPosition = Vector3.zero;

		for( int i = 0; i < heartList.Count; ++i )
		{
			GameObject itemObj = Instantiate(m_ItemSrcObj) as GameObject;
			itemObj.name = "Item" + i;
			itemObj.transform.parent = m_ListItemObj.transform;
			itemObj.transform.localPosition = new Vector3(0f, -i * ITEM_HEIGHT, 0f);

			itemObj.transform.FindChild("Rank/RankText").gameObject.GetComponent<SpriteText>().Text = heartList[i].HeartRank.ToString();
			itemObj.transform.FindChild("Texts/NickName").gameObject.GetComponent<SpriteText>().Text = heartList[i].NickName;
			itemObj.transform.FindChild("Texts/HeartScore").gameObject.GetComponent<SpriteText>().Text = heartList[i].HeartScore.ToString();
		}

		m_ListCtrlObj.GetComponent<UIScrollList>().AddItem(m_ListItemObj);
	}
}
