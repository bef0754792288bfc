/*
 * Shows the local player's profile panel in the friend scene: level, weekly rank, nickname, score,
 * coin and cacao counts, level and rank icons, and a profile picture. Start resolves child objects
 * by path, caches their text and sprite components, and wires both shop buttons to popup methods
 * on the owning FriendScene. SetMyInfoUI then copies values from DM.Inst.PlayerData into those
 * components. It must run after Start, because every cached field stays null until then. Icons are
 * picked from FriendScene texture arrays, and the picture is either reused from PlayerData or
 * fetched from its URL in a coroutine.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/Scenes/FriendScene/UI/MyInfoUI")]
public class MyInfoUI : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before Start runs. FindGameObjects takes its shop popup methods, and the
	/// icon setters read its LevelTextures and RankTextures arrays.
	/// </summary>
	public FriendScene m_FriendScene = null;
	
	private GameObject		m_ImageObj 			= null;
	private GameObject		m_LevelObj 			= null;
	private GameObject		m_LevelIconObj		= null;
	private GameObject		m_RankObj			= null;
	private GameObject		m_RankIconObj		= null;
	private GameObject		m_NickNameObj		= null;
	private GameObject		m_ScoreObj			= null;
	private GameObject		m_CoinObj			= null;
	private GameObject		m_CoinBtnObj		= null;
	private GameObject		m_CacaoObj			= null;
	private GameObject		m_CacaoBtnObj		= null;

	private SimpleSprite	m_ImageSprite		= null;
	private SpriteText		m_LevelText			= null;
	private SimpleSprite	m_LevelSprite		= null;
	private SpriteText		m_RankText			= null;
	private SimpleSprite	m_RankSprite		= null;
	private SpriteText		m_NickNameText		= null;
	private SpriteText		m_ScoreText			= null;
	private SpriteText		m_CoinText			= null;
	private SpriteText		m_CacaoText			= null;
	
	#region MonoBehaviour Functions
	
	/// <summary>
	/// Only caches references and wires the buttons; the values themselves are filled in later by
	/// SetMyInfoUI or the property setters.
	/// </summary>
	void Start()
	{
		FindGameObjects();
	}
	
	void Update()
	{
	}
	
	#endregion
	
	#region Properties
	
	/// <summary>
	/// Write-only setters that update one label, and for Level and Rank also the icon; they use the
	/// cached components, so they only work after Start.
	/// </summary>
	public int		Level		{ set { m_LevelText.Text = value.ToString();	SetLevelIcon(value); } }
	public int		Rank		{ set { m_RankText.Text	 = value.ToString(); 	SetRankIcon(value); } }
	public string	NickName	{ set { m_NickNameText.Text = value;			} }
	public int		Score		{ set { m_ScoreText.Text = value.ToString();	} }
	public int		Coin		{ set { m_CoinText.Text = value.ToString();		} }
	public int		Cacao		{ set { m_CacaoText.Text = value.ToString();	} }
	#endregion
	
	#region Other Functions
	public void SetMyInfoUI()
	{
		m_LevelText.Text 		= DM.Inst.PlayerData.Level.ToString();
		// The rank shown is the weekly rank, which also selects the rank icon below.
		m_RankText.Text 		= DM.Inst.PlayerData.RankWeek.ToString();
		m_NickNameText.Text 	= DM.Inst.PlayerData.NickName;
		m_ScoreText.Text 		= DM.Inst.PlayerData.Score.ToString();
		m_CoinText.Text 		= DM.Inst.PlayerData.Coin.ToString();
		m_CacaoText.Text 		= DM.Inst.PlayerData.Cacao.ToString();
		
		SetLevelIcon(DM.Inst.PlayerData.Level);
		SetRankIcon(DM.Inst.PlayerData.RankWeek);
		SetProfileImage();
	}
	
	private void FindGameObjects()
	{
		// These child paths must exist under this object, because chaining .gameObject onto a
		// failed FindChild throws and stops the rest of the setup.
		m_ImageObj 			= gameObject.transform.FindChild("Image/ImageArea").gameObject;
		m_LevelObj 			= gameObject.transform.FindChild("Level/LevelText").gameObject;
		m_LevelIconObj		= gameObject.transform.FindChild("Level/LevelSprite").gameObject;
		m_RankObj			= gameObject.transform.FindChild("Rank/RankText").gameObject;
		m_RankIconObj		= gameObject.transform.FindChild("Rank/RankSprite").gameObject;
		m_NickNameObj		= gameObject.transform.FindChild("NickName").gameObject;
		m_ScoreObj			= gameObject.transform.FindChild("Score/ScoreText").gameObject;
		m_CoinObj			= gameObject.transform.FindChild("Coin/CoinText").gameObject;
		m_CoinBtnObj		= gameObject.transform.FindChild("Coin/ShopBtn").gameObject;
		m_CacaoObj			= gameObject.transform.FindChild("Cacao/CacaoText").gameObject;
		m_CacaoBtnObj		= gameObject.transform.FindChild("Cacao/ShopBtn").gameObject;
		
		m_ImageSprite		= m_ImageObj.GetComponent<SimpleSprite>();
		m_LevelText 		= m_LevelObj.GetComponent<SpriteText>();
		m_LevelSprite		= m_LevelIconObj.GetComponent<SimpleSprite>();
		m_RankText 			= m_RankObj.GetComponent<SpriteText>();
		m_RankSprite		= m_RankIconObj.GetComponent<SimpleSprite>();
		m_NickNameText 		= m_NickNameObj.GetComponent<SpriteText>();
		m_ScoreText 		= m_ScoreObj.GetComponent<SpriteText>();
		m_CoinText 			= m_CoinObj.GetComponent<SpriteText>();
		m_CacaoText 		= m_CacaoObj.GetComponent<SpriteText>();
		
		// 이벤트를 받을 수 있는 상점 버튼 만들기
		SimpleButtonDele btnDelegate 	= null;
		
		// Each shop button gets its own delegate component whose click is routed to the matching
		// FriendScene popup.
		btnDelegate 					= m_CoinBtnObj.AddComponent<SimpleButtonDele>();
		btnDelegate.m_OnButtonClick 	= m_FriendScene.ShowChocoShopPopup;
		
		btnDelegate 					= m_CacaoBtnObj.AddComponent<SimpleButtonDele>();
		btnDelegate.m_OnButtonClick 	= m_FriendScene.ShowCacaoShopPopup;
	}
	
	// 레벨로부터 레벨 아이콘 텍스쳐 세팅
	void SetLevelIcon(int level)
	{
		// 레벨에 따라서 텍스쳐 변환
		int textureIndex = level / 10;
		
		// Each texture covers ten levels, so level 25 gives index 2.
		try
		{
			m_LevelSprite.renderer.material.mainTexture = m_FriendScene.LevelTextures[textureIndex];
		}
		catch (System.IndexOutOfRangeException e)
		{
			e.ToString();
			// A level past the array, for example 95 with five textures (index 9), falls back to
			// the last texture.
			textureIndex = m_FriendScene.LevelTextures.Length - 1;
			m_LevelSprite.renderer.material.mainTexture = m_FriendScene.LevelTextures[textureIndex];
		}
	}
	
	// 랭크로부터 랭크 아이콘 텍스쳐 세팅
	void SetRankIcon(int rank)
	{
		try
		{
			// The rank is used directly as the index, so rank 3 shows RankTextures[3].
			m_RankSprite.renderer.material.mainTexture = m_FriendScene.RankTextures[rank];
		}
		catch (System.IndexOutOfRangeException e)
		{
			e.ToString();
			// A rank outside the array, for example 50 with four textures, shows the first texture
			// instead.
			m_RankSprite.renderer.material.mainTexture = m_FriendScene.RankTextures[0];
		}
	}
	
	
	// 프로필 이미지 세팅
	void SetProfileImage()
	{
		// 로딩된 이미지가 없을 경우
		if(DM.Inst.PlayerData.Picture == null)
		{
			// 가져올 url이 없으면 넘어간다.
			if(DM.Inst.PlayerData.PictureUrl == null || DM.Inst.PlayerData.PictureUrl.Length == 0)
				return;
			// url로 텍스쳐를 가져온다.
			StartCoroutine( LoadProfileImage() );
		}
		// 텍스쳐가 달라졌을 경우
		else if(m_ImageSprite.renderer.material.mainTexture != DM.Inst.PlayerData.Picture)
		{
			// Reassigns only when the sprite is not already showing the loaded picture.
			m_ImageSprite.renderer.material.mainTexture = DM.Inst.PlayerData.Picture;
		}
	}
	
	// 지정된 url에서 프로필 이미지 로딩	
	private IEnumerator LoadProfileImage()
	{
		// The caller has already checked that PictureUrl is non-empty.
		WWW www = new WWW(DM.Inst.PlayerData.PictureUrl);
		yield return www;
		
		// On failure the image is left as it was, with no retry. On success the download and the
		// sprite are handed to PlayerData to apply.
		if(www.isDone && www.error == null)
		{
			DM.Inst.PlayerData.LoadProfileImage(m_ImageSprite, www, true);
		}
	}
	
	#endregion
}
