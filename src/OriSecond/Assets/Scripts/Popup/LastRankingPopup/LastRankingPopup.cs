using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LastRankingPopup : MovablePopupBase
{
#region CONST_VAR
	private const float		ITEM_HEIGHT = 14.0f;
	private const string	RANK_TEXT = "{0}위";
#endregion

#region UI_VAR
	private GameObject m_LastRankingPopup;
	private GameObject m_CloseBtnObj;
	private GameObject m_ListCtrlObj;
	private GameObject m_ItemSrcObj;
	private GameObject m_ListItemObj;

	private UIScrollList m_ListCtrl;
#endregion

#region INHERITED_FUNC
	public override void LoadPopup ()
	{
		base.LoadPopup ();
	}

	public override void LateLoadPopup ()
	{
		InitUIControls();
		SetRankingList();
		base.LateLoadPopup ();
	}

	public override void DestroyPopup ()
	{
		base.DestroyPopup ();
	}
#endregion

#region PRIVATE_FUNC
	protected override void FindGameObjects ()
	{
		base.FindGameObjects ();

		m_LastRankingPopup = Instantiate (Resources.Load ("Prefabs/Popup/LastRankingPopup")) as GameObject;
		m_LastRankingPopup.transform.parent = m_AnimBtnObj.transform;
		m_LastRankingPopup.transform.localPosition = Vector3.zero;

		m_CloseBtnObj	= m_LastRankingPopup.transform.FindChild("CloseBtn").gameObject;
		m_ListCtrlObj	= m_LastRankingPopup.transform.FindChild("LastRanking/ListControl").gameObject;
		m_ItemSrcObj	= m_LastRankingPopup.transform.FindChild("LastRanking/ItemSrc").gameObject;
	}

	private void InitUIControls()
	{
		m_ListCtrl = m_ListCtrlObj.GetComponent<UIScrollList>();

		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnCloseBtnClick;
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}

	// 지난주 점수 순위대로 나와 친구들을 보여준다
	private void SetRankingList()
	{
		DM.Inst.PlayerData.SortFriendLastScoreList();
		List<FriendData> rankList = DM.Inst.PlayerData.AppFriendScoreList.OrderBy(f => f.LastScoreRank).ToList();

		m_ListItemObj = new GameObject("ListItem");
		m_ListItemObj.transform.parent = m_ListCtrlObj.transform;
		m_ListItemObj.transform.localPosition = Vector3.zero;

		for(int i = 0; i < rankList.Count; i++)
		{
			FriendData friendData = rankList[i];

			GameObject itemObj = Instantiate (m_ItemSrcObj) as GameObject;
			itemObj.name = "Item" + i;
			itemObj.transform.parent = m_ListItemObj.transform;
			itemObj.transform.localPosition = new Vector3(0f, -i * ITEM_HEIGHT, 0f);

			itemObj.transform.FindChild("Rank/RankText").gameObject.GetComponent<SpriteText>().Text = string.Format(RANK_TEXT, friendData.LastScoreRank);
			itemObj.transform.FindChild("Texts/NickName").gameObject.GetComponent<SpriteText>().Text = friendData.NickName;
			itemObj.transform.FindChild("Texts/Score").gameObject.GetComponent<SpriteText>().Text = friendData.LastScore.ToString();
		}

		m_ListCtrl.AddItem(m_ListItemObj);
	}
#endregion
}
