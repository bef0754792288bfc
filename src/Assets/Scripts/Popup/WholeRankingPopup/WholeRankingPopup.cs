/*
 * Popup listing the overall ranking held in m_RankingListData, which the caller must assign before
 * LateLoadPopup runs. LoadPopup loads the rank, level and my-row background textures once.
 * LateLoadPopup then fills in my rank and total score and adds one row per entry. Each row gets a
 * WholeRankingListItem that holds this popup, whose read-only properties expose the shared
 * textures.
 */
using UnityEngine;

public class WholeRankingPopup : MovablePopupBase
{
#region CONST_VAR
	/// <summary>
	/// {0:0} prints the integer index, so i = 3 gives rank_3; with the counts below, the paths run
	/// from rank_0 to rank_3 and from level_0 to level_20.
	/// </summary>
	private const string	RANK_TEX_PATH = "Textures/FriendScene/rank_{0:0}";
	private const string	LEVEL_TEX_PATH = "Textures/FriendScene/level_{0:0}";
	private const string	MYRANKBG_TEX_PATH = "Textures/FriendScene/ListBGMine";
	private const int		RANK_TEX_COUNT = 4;
	private const int		LEVEL_TEX_COUNT = 21;
	private const string	MY_RANK_TEXT = "내 순위 : {0}위";
	private const string	MY_SCORE_TEXT = "누적 점수 : {0}";
#endregion

#region PUBLIC_VAR
	public WholeRankingListCBData m_RankingListData;
#endregion

#region UI_VAR
	private GameObject m_WholeRankingPopup;
	private GameObject m_MyRankTextObj;
	private GameObject m_MyScoreTextObj;
	private GameObject m_ListCtrlObj;
	private GameObject m_ItemSrcObj;
	private GameObject m_ListItemObj;

	private UIScrollList m_ListCtrl;
#endregion

#region PRIVATE_VAR
	private Texture2D[]	m_RankTextures;
	private Texture2D[]	m_LevelTextures;
	private Texture2D	m_MyRankBGTexture;
#endregion

#region PUBLIC_PROPERTY
	public Texture2D[] RankTextures
	{
		get { return m_RankTextures; }
	}

	public Texture2D[] LevelTextures
	{
		get { return m_LevelTextures; }
	}

	public Texture2D MyRankBGTexture
	{
		get { return m_MyRankBGTexture; }
	}
#endregion

#region INHERITED_FUNC
	public override void LoadPopup ()
	{
		GL.Inst.LoadingUI.Show(true);
		base.LoadPopup ();
		LoadTextures();
	}

	public override void LateLoadPopup ()
	{
		InitUIControls();
		SetRankingList();
		GL.Inst.LoadingUI.Show(false);
		base.LateLoadPopup ();
	}

#endregion

#region PRIVATE_FUNC
	protected override void FindGameObjects ()
	{
		base.FindGameObjects ();

		m_WholeRankingPopup = LoadPopupPrefab("WholeRankingPopup");

		m_MyRankTextObj		= m_WholeRankingPopup.transform.FindChild("WholeRanking/MyRank/RankText").gameObject;
		m_MyScoreTextObj	= m_WholeRankingPopup.transform.FindChild("WholeRanking/MyRank/ScoreText").gameObject;
		m_ListCtrlObj		= m_WholeRankingPopup.transform.FindChild("WholeRanking/ListControl").gameObject;
		m_ItemSrcObj		= m_WholeRankingPopup.transform.FindChild("WholeRanking/ItemSrc").gameObject;
	}

	private void LoadTextures()
	{
		m_RankTextures = new Texture2D[RANK_TEX_COUNT];
		for(int i = 0; i < RANK_TEX_COUNT; ++i)
		{
			// A missing resource leaves null in its slot, because Resources.Load returns null for
			// it and the as-cast keeps that null.
			m_RankTextures[i] = Resources.Load(string.Format(RANK_TEX_PATH, i)) as Texture2D;
		}

		m_LevelTextures = new Texture2D[LEVEL_TEX_COUNT];
		for(int i = 0; i < LEVEL_TEX_COUNT; ++i)
		{
			m_LevelTextures[i] = Resources.Load(string.Format(LEVEL_TEX_PATH, i)) as Texture2D;
		}

		m_MyRankBGTexture = Resources.Load(MYRANKBG_TEX_PATH) as Texture2D;
	}

	private void InitUIControls()
	{
		// Must run before SetRankingList, which adds the filled container to m_ListCtrl.
		m_ListCtrl = m_ListCtrlObj.GetComponent<UIScrollList>();

		SetButtonDele(m_WholeRankingPopup, "CloseBtn", ClosePopup);
	}

	// 전체 순위 리스트
	private void SetRankingList()
	{
		m_MyRankTextObj.GetComponent<SpriteText>().Text = string.Format(MY_RANK_TEXT, m_RankingListData.MyRanking);
		m_MyScoreTextObj.GetComponent<SpriteText>().Text = string.Format(MY_SCORE_TEXT, m_RankingListData.MyTotalScore);

		// All rows go into one container, and the container is added to the scroll list as a
		// single item after the loop.
		m_ListItemObj = NewListItemObj(m_ListCtrlObj);

		for(int i = 0; i < m_RankingListData.RankingList.Count; i++)
		{
			GameObject itemObj = AddListRow(m_ItemSrcObj, m_ListItemObj, i);

			// Each row is given this popup, whose public texture properties expose what
			// LoadTextures loaded.
			WholeRankingListItem listItem	= itemObj.AddComponent<WholeRankingListItem>();
			listItem.m_WholeRankingPopup	= this;
			listItem.m_RankingData			= m_RankingListData.RankingList[i];
			// A row counts as mine when its KakaoID equals the logged-in player's ID.
			listItem.m_IsMyRank				= (m_RankingListData.RankingList[i].KakaoID == DM.Inst.PlayerData.ID);
		}

		m_ListCtrl.AddItem(m_ListItemObj);
	}
#endregion
}
