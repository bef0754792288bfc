/*
 * Shows a rank as a number plus an icon chosen from four textures loaded from Resources. Start
 * must run FindGameObjects and LoadTextures before the first Rank assignment, since the setter
 * uses both the text control and the texture array.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/UI/RankUI")]
public class RankUI : MonoBehaviour {
	private const int ICON_IMAGE_COUNT							= 4;
	
	private const string ICON_IMAGE_PATH						= "Textures/GameScene/";
	private const string ICON_IMAGE_NAME						= "rank_";
	
	private GameObject m_RankImageObj;
	private GameObject m_RankTextObj;
	
	private SpriteText m_RankTextCtrl;
	
	private Texture2D[] m_IconTextures;

	void Start () {
		FindGameObjects();
		LoadTextures();
		
		Rank = 0;
	}
	
	void Update () {
		
	}
	
	public int Rank {
		set {
			// Negative ranks are clamped to 0. Ranks of 4 or more still show their number but use
			// icon 0. For example, Rank = 5 shows "5" with rank_0, and Rank = 2 shows rank_2.
			value = ((value < 0) ? 0 : value);
			
			int _RankIndex = value;
			if (_RankIndex >= ICON_IMAGE_COUNT) {
				_RankIndex = 0;
			}
			
			m_RankTextCtrl.Text = value.ToString();
			m_RankImageObj.renderer.material.mainTexture =
					this.m_IconTextures[_RankIndex];
		}
	}
	
	private void FindGameObjects () {
		this.m_RankImageObj			= this.gameObject.transform.FindChild("RankImage").gameObject;
		this.m_RankTextObj			= this.gameObject.transform.FindChild("RankText").gameObject;
		
		this.m_RankTextCtrl			= this.m_RankTextObj.GetComponent<SpriteText>();
	}
	
	private void LoadTextures () {
		this.m_IconTextures = new Texture2D[ICON_IMAGE_COUNT];
		
		for (int i = 0; i < ICON_IMAGE_COUNT; i++) {
			string _FileName;
			// Builds names such as Textures/GameScene/rank_0 through rank_3.
			_FileName = string.Format("{0}{1}{2:0}",
					ICON_IMAGE_PATH, ICON_IMAGE_NAME, i);
			this.m_IconTextures[i] =
					Resources.Load(_FileName) as Texture2D;
		}
	}
}
