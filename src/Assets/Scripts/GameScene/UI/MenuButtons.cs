/*
 * Binds the game scene's menu buttons to actions once at start. FindGameObjects looks up each
 * child by name and attaches a SimpleButtonDele whose click handler is either a GameScene method
 * or ShowSettingPopup. m_GameScene must be assigned before Start, because the method groups are
 * bound on that instance.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/UI/MenuButtons")]
public class MenuButtons : MonoBehaviour {
	public GameScene m_GameScene;
	
	private GameObject		m_ShopCoinBtnObj;
	private GameObject		m_ShopCacaoBtnObj;
	private GameObject		m_ShopShakeBtnObj;
	
	private GameObject		m_FriendBtnObj;
	private GameObject		m_CollectBtnObj;
	private GameObject		m_FreeCoinBtnObj;
	private GameObject		m_MissionBtnObj;
	private GameObject		m_MissionsBtnObj;
	
	void Start () {
		FindGameObjects();
	}
	
	void Update () {
	}
	
	private void FindGameObjects () {
		// Each child name must exist under this object, or reading .gameObject on the null result
		// throws.
		this.m_ShopCoinBtnObj		= this.gameObject.transform.FindChild("ShopCoin").gameObject;
		this.m_ShopCacaoBtnObj		= this.gameObject.transform.FindChild("ShopCacao").gameObject;
		this.m_ShopShakeBtnObj		= this.gameObject.transform.FindChild("ShopShake").gameObject;
		
		this.m_FriendBtnObj			= this.gameObject.transform.FindChild("Friends").gameObject;
		this.m_CollectBtnObj		= this.gameObject.transform.FindChild("Collection").gameObject;
		this.m_FreeCoinBtnObj		= this.gameObject.transform.FindChild("FreeIcon").gameObject;
        this.m_MissionBtnObj		= this.gameObject.transform.FindChild("Mission").gameObject;
        this.m_MissionsBtnObj		= this.gameObject.transform.FindChild("Missions").gameObject;
		
		this.m_ShopCoinBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.m_GameScene.FirstChocoView;
		this.m_ShopCacaoBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.m_GameScene.FirstCacaoView;
		this.m_ShopShakeBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.m_GameScene.ShowShakeShopPopup;
		this.m_CollectBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.m_GameScene.ShowCollectionPopup;
		// The child named Friends opens the settings popup through ShowSettingPopup.
		this.m_FriendBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.ShowSettingPopup;
		this.m_FreeCoinBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.m_GameScene.ShowFreePopup;
        // Mission and Missions both call ShowMission.
        this.m_MissionBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.m_GameScene.ShowMission;
        this.m_MissionsBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.m_GameScene.ShowMission;
	}
	
	private void OnFriendBtnClick () {
		this.m_GameScene.QuitGameScene(SceneType.FriendScene, false);
	}
	
	/// <summary>
	/// Shows the settings popup and then calls GameSaved on the scene.
	/// </summary>
	public void ShowSettingPopup () {
		GL.Inst.PopupMgr.ShowPopup(PopupType.Setting);
		this.m_GameScene.GameSaved();
	}
}
