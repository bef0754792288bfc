/*
 * Shows the player's level number and a rank icon chosen from textures preloaded at start. Start
 * loads all 21 textures, so SetLevelIcons must be called only after Start has run.
 */
using UnityEngine;


[AddComponentMenu("Project/Scenes/GameScene/UI/LevelRankUI")]
public class LevelRankUI : MonoBehaviour
{
	public GameScene m_GameScene;
	
	private const string LEVEL_TEX_PATH		= "Textures/GameScene/level_{0:0}";
	private const string LEVEL_TEXT			= "{0:0}";
	private const int LEVEL_COUNT 			= 21;
	
	private Texture2D[] m_LevelTextures;

	private GameObject m_LevelObj;
	private GameObject m_LevelIconObj;
	
	private SpriteText m_LevelText;
	private SimpleSprite m_LevelSprite;
	
	private void Start()
	{
		FindGameObjects();
		LoadLVLTextures();
		this.Level = 0;
	}
	
	private void Update()
	{
	}

	public int Level
	{
		set
		{
			m_LevelText.Text = string.Format( LEVEL_TEXT, value );
		}
	}

	private void FindGameObjects()
	{
		m_LevelObj = base.gameObject.transform.FindChild("LevelText").gameObject;
		m_LevelIconObj = base.gameObject.transform.FindChild("LevelSprite").gameObject;
		
		m_LevelText = m_LevelObj.GetComponent<SpriteText>();
		m_LevelSprite = m_LevelIconObj.GetComponent<SimpleSprite>();
	}
	
	public void SetLevelIcons()
	{
		int levelIndex = DM.Inst.PlayerData.Level / 10;
		
		try
		{
			// There is one icon per ten levels: level 57 uses index 5.
			m_LevelSprite.renderer.material.mainTexture = LevelTextures[ levelIndex ];
		}
		catch ( System.IndexOutOfRangeException e )
		{
			e.ToString();
			// Levels of 210 and up fall past the 21 loaded textures and use the last one, index
			// 20.
			levelIndex = LevelTextures.Length - 1;
			
			m_LevelSprite.renderer.material.mainTexture = LevelTextures[ levelIndex ];
		}
	}
	
	public Texture2D[] LevelTextures
	{
		get { return m_LevelTextures; }
	}
	
	private void LoadLVLTextures()
	{
		m_LevelTextures = new Texture2D[LEVEL_COUNT];
		
		for ( int i=0; i<LEVEL_COUNT; ++i )
		{
			// Index i is formatted into the path, giving level_0 through level_20.
			m_LevelTextures[i] = Resources.Load( string.Format( LEVEL_TEX_PATH, i ) ) as Texture2D;
		}
	}
}
