/*
 * Shows the player and friends ranked by last score. LateLoadPopup caches the scroll list and
 * wires the close button. It then builds one row for each entry of
 * PlayerData.SortFriendLastScoreList, in the order returned, and adds the row container to the
 * list once.
 */
using UnityEngine;
using System.Collections.Generic;

public class LastRankingPopup : MovablePopupBase
{
#region CONST_VAR
	private const string	RANK_TEXT = "{0}위";
#endregion

#region UI_VAR
	private GameObject m_LastRankingPopup;
	private GameObject m_ListCtrlObj;
	private GameObject m_ItemSrcObj;
	private GameObject m_ListItemObj;

	private UIScrollList m_ListCtrl;
#endregion

#region INHERITED_FUNC
	public override void LateLoadPopup ()
	{
		// Must run before SetRankingList, which adds its rows through the m_ListCtrl cached here.
		InitUIControls();
		SetRankingList();
		base.LateLoadPopup ();
	}

#endregion

#region PRIVATE_FUNC
	protected override void FindGameObjects ()
	{
		base.FindGameObjects ();

		m_LastRankingPopup = LoadPopupPrefab("LastRankingPopup");

		m_ListCtrlObj	= m_LastRankingPopup.transform.FindChild("LastRanking/ListControl").gameObject;
		m_ItemSrcObj	= m_LastRankingPopup.transform.FindChild("LastRanking/ItemSrc").gameObject;
	}

	private void InitUIControls()
	{
		m_ListCtrl = m_ListCtrlObj.GetComponent<UIScrollList>();

		SetButtonDele(m_LastRankingPopup, "CloseBtn", ClosePopup);
	}

	// 지난주 점수 순위대로 나와 친구들을 보여준다
	private void SetRankingList()
	{
		List<FriendData> rankList = DM.Inst.PlayerData.SortFriendLastScoreList();

		m_ListItemObj = NewListItemObj(m_ListCtrlObj);

		for(int i = 0; i < rankList.Count; i++)
		{
			FriendData friendData = rankList[i];

			GameObject itemObj = AddListRow(m_ItemSrcObj, m_ListItemObj, i);

			// The rank comes from LastScoreRank, not the loop index, and takes the rank suffix;
			// for example, 3 becomes "3위".
			itemObj.transform.FindChild("Rank/RankText").gameObject.GetComponent<SpriteText>().Text = string.Format(RANK_TEXT, friendData.LastScoreRank);
			itemObj.transform.FindChild("Texts/NickName").gameObject.GetComponent<SpriteText>().Text = friendData.NickName;
			itemObj.transform.FindChild("Texts/Score").gameObject.GetComponent<SpriteText>().Text = friendData.LastScore.ToString();
		}

		m_ListCtrl.AddItem(m_ListItemObj);
	}
#endregion
}
