/*
 * Shows the player's level text, an experience bar, and a level-up icon picked from the last digit
 * of the level. Start sets ExpMax before Exp, so the first fill is computed against 1 rather than
 * 0.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/UI/LevelUI")]
public class LevelUI : MonoBehaviour
{
	private const string LEVEL_TEXT			= "LV.{0:0}";
	private const string EXP_TEXT			= "{0:0}/{1:0}";
	
	private const string LEVEL_TEX_PATH		= "Textures/GameScene/LevelIcon/UIicon_{0}";
	
	private GameObject m_LevelTextObj;
	private GameObject m_ExpProgObj;
	private GameObject m_LevelUpObj;
	
	private SpriteText m_LevelTextCtrl;
	private UIProgressBar m_ExpProgCtrl;
	
	private int m_ExpMaxValue;
	
	private void Start()
	{
		FindGameObjects();
		
		LevelUpTexture( 1 );
		this.Level = 0;
		this.ExpMax = 1;
		this.Exp = 0;
	}
	
	private void Update()
	{
	}
	
	public int Level
	{
		set
		{
			m_LevelTextCtrl.Text = string.Format( LEVEL_TEXT, value );
		}
	}
	
	public int Exp
	{
		set
		{
			// ExpMax must be set before Exp, because the fill divides by the stored maximum. The
			// label ignores the passed value and prints the player's own Exp and ExpMax.
			m_ExpProgCtrl.Value = (float) value / (float) m_ExpMaxValue;
			m_ExpProgCtrl.Text = string.Format( EXP_TEXT, DM.Inst.PlayerData.Exp, DM.Inst.PlayerData.ExpMax );
		}
	}
	
	public int ExpMax
	{
		set { m_ExpMaxValue = value; }
	}
	
	private void FindGameObjects()
	{
		m_LevelTextObj = base.gameObject.transform.FindChild("LevelText").gameObject;
		m_ExpProgObj = base.gameObject.transform.FindChild("LevelExpBar").gameObject;
		m_LevelUpObj = base.gameObject.transform.FindChild("LevelUpIcon").gameObject;
		
		m_LevelTextCtrl = m_LevelTextObj.GetComponent<SpriteText>();
		m_ExpProgCtrl = m_ExpProgObj.GetComponent<UIProgressBar>();
	}
	
	public void LevelUpTexture( int index )
	{
		int iLvIndex = index;
		
		// Every remainder from 0 to 9 has a case, so the index argument is used only when the
		// level is negative. Example: level 23 gives 3, which loads UIicon_1.
		switch ( DM.Inst.PlayerData.Level % 10 )
		{
			case 1:
				iLvIndex = 5;
				break;
			case 2:
				iLvIndex = 3;
				break;
			case 3:
				iLvIndex = 1;
				break;
			case 4:
				iLvIndex = 3;
				break;
			case 5:
				iLvIndex = 4;	
				break;
			case 6:
				iLvIndex = 3;
				break;
			case 7:
				iLvIndex = 5;
				break;
			case 8:
				iLvIndex = 3;
				break;
			case 9:
				iLvIndex = 0;	
				break;
			case 0:
				iLvIndex = 3;	
				break;
		}
		
		Texture2D tex = Resources.Load( string.Format( LEVEL_TEX_PATH, iLvIndex ) ) as Texture2D;
		m_LevelUpObj.renderer.material.mainTexture = tex;
	}

}
