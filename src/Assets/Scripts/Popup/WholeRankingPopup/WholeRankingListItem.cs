/*
 * Fills one row of the whole-ranking list from the ranking data and the owning popup, both set on
 * public fields before Start. Start first caches the child objects and their text and sprite
 * components. It then writes the level, rank, nickname and score, and picks the level and rank
 * icon textures from the popup's arrays. The player's own row also swaps its background for the
 * popup's own-rank texture.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/WholeRankingPopup/WholeRankingListItem")]
public class WholeRankingListItem : MonoBehaviour {

#region CONST_VAR
	
	private const string	 NO_SCORE_TEXT 		= "NO SCORE";
	
#endregion

#region PUBLIC_VAR
	public WholeRankingPopup m_WholeRankingPopup;
	public WholeRankingListCBData.RankingData m_RankingData;
	/// <summary>
	/// When true, the row's background texture is replaced with the popup's own-rank texture.
	/// </summary>
	public bool			 m_IsMyRank;
#endregion
	
#region UI_VAR
	private GameObject m_BarBGSpriteObj;
	private GameObject m_LevelObj;
	private GameObject m_LevelIconObj;
	private GameObject m_RankObj;
	private GameObject m_RankIconObj;
	private GameObject m_NickNameObj;
	private GameObject m_ScoreObj;
	private SpriteText m_LevelText;
	private SimpleSprite m_LevelSprite;
	private SpriteText m_RankText;
	private SimpleSprite m_RankSprite;
	private SpriteText m_NickNameText;
	private SpriteText m_ScoreText;
#endregion
	
#region PRIVATE_VAR
	
#endregion
	
#region INHERITED_FUNC
	void Start () {
		FindGameObjects();
		SetListItemUI();
	}
	
	void Update () {
		
	}
#endregion
	
#region PRIVATE_FUNC
	void FindGameObjects()
	{
		// Paths are relative to this row. Names like Level/LevelText walk down two levels of the
		// hierarchy.
		m_BarBGSpriteObj		= gameObject.transform.FindChild("BGSprite").gameObject;	
		m_LevelObj				= gameObject.transform.FindChild("Level/LevelText").gameObject;	
		m_LevelIconObj			= gameObject.transform.FindChild("Level/LevelSprite").gameObject; 
		m_RankObj				= gameObject.transform.FindChild("Rank/RankText").gameObject;	
		m_RankIconObj			= gameObject.transform.FindChild("Rank/RankSprite").gameObject; 
		m_NickNameObj			= gameObject.transform.FindChild("Texts/NickName").gameObject;	
		m_ScoreObj				= gameObject.transform.FindChild("Texts/Score").gameObject;	
		
		m_LevelText				= m_LevelObj.GetComponent<SpriteText>();	
		m_LevelSprite			= m_LevelIconObj.GetComponent<SimpleSprite>(); 
		m_RankText				= m_RankObj.GetComponent<SpriteText>();	
		m_RankSprite			= m_RankIconObj.GetComponent<SimpleSprite>();
		m_NickNameText			= m_NickNameObj.GetComponent<SpriteText>();
		m_ScoreText				= m_ScoreObj.GetComponent<SpriteText>();
	}
	
	void SetListItemUI()
	{
		if(m_IsMyRank)
		{
			m_BarBGSpriteObj.renderer.material.mainTexture = m_WholeRankingPopup.MyRankBGTexture;
		}
		
		m_LevelText.Text =   m_RankingData.Level.ToString () ;
		m_RankText.Text = m_RankingData.Ranking.ToString ();
		m_NickNameText.Text = m_RankingData.NickName;
		m_ScoreText.Text = m_RankingData.TotalScore.ToString();
		// The icon setters read the sprites cached in FindGameObjects, so they must run after it.
		SetLevelIcon();
		SetRankIcon();
	}
	
	void SetLevelIcon()
	{
		// Integer division groups levels in tens: level 37 gives index 3, and levels 0 to 9 give
		// index 0.
		int levelClass = m_RankingData.Level / 10;
			
		try{	
			m_LevelSprite.renderer.material.mainTexture = m_WholeRankingPopup.LevelTextures[levelClass];
		}catch (System.IndexOutOfRangeException iore){
			iore.ToString ();
			// An index past the end of the level texture array falls back to its last entry. For
			// example, level 120 with ten textures uses index 9.
			levelClass = m_WholeRankingPopup.LevelTextures.Length - 1;
			m_LevelSprite.renderer.material.mainTexture = m_WholeRankingPopup.LevelTextures[levelClass];
		}
	}
	
	void SetRankIcon()
	{
		try{
			// The ranking value is used directly as the array index. A rank with no matching entry
			// falls back to entry 0.
			m_RankSprite.renderer.material.mainTexture = m_WholeRankingPopup.RankTextures[m_RankingData.Ranking];
		}catch(System.IndexOutOfRangeException iore){
			iore.ToString ();
			m_RankSprite.renderer.material.mainTexture =  m_WholeRankingPopup.RankTextures[0];
		}
	}
#endregion
}
