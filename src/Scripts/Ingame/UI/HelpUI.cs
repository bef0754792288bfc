/*
 * Manages in-game help. On start it shows an info popup, and once that popup is destroyed it loads
 * the game-rule image if the config still asks for it. Clicking the rule overlay hides it, and for
 * players above level 4 it also turns off the rule guide for later games. A separate chain shows
 * the coin, collection and heart-time help popups in that order, each gated by its own config
 * flag.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Scenes/GameScene/UI/HelpUI")]
public class HelpUI : MonoBehaviour
{
	public GameScene m_GameScene;
	
	private const string TEXTURE_RES_PATH		= "Textures/GameScene/Help/";
	
	private GameObject m_GameRuleBtnObj;
	private GameObject m_GameRuleBGObj;
	
	private SimpleSprite m_GameRuleBG;

	// Use this for initialization
	private void Start()
	{
		FindGameObjects();
		ShowInfoPopup();
	}
	
	// Update is called once per frame
	private void Update()
	{
		
	}
	
	private void FindGameObjects()
	{
		m_GameRuleBtnObj = base.gameObject.transform.FindChild("GameRule").gameObject;
		m_GameRuleBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnGameRuleBtnClick;
		
		m_GameRuleBGObj = base.gameObject.transform.FindChild("GameRule/BGImage").gameObject;
		m_GameRuleBG = m_GameRuleBGObj.GetComponent<SimpleSprite>();
	}
	
	private void OnGameRuleBtnClick()
	{
		// 4단계 이상부터는 가이드 안뜨게 
		if ( DM.Inst.PlayerData.Level > 4 )
		{
			DM.Inst.ConfigData.ShowHelpIngameRule = false;
		}
		
		// Hides the whole rule overlay, children included, for the current scene whatever the
		// level.
		m_GameRuleBtnObj.SetActiveRecursively(false);
	}
	
	private void ShowInfoPopup()
	{
		InfoPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Info ) as InfoPopup;
		// The rule image is loaded only after the info popup closes, through this destroy
		// delegate.
		popup.SetDestroyDelegate( InitUIControls);
	}
	
	private void InitUIControls()
	{
		if ( DM.Inst.ConfigData.ShowHelpIngameRule )
		{
			Texture2D tex = Resources.Load( TEXTURE_RES_PATH + "gamerule" ) as Texture2D; 
			GL.Inst.SetSpriteToImage( m_GameRuleBG, tex );
		}
	}
	
	private void ShowHelpPopup()
	{
		ShowCoinHowtoPopup();
	}
	
	private void ShowCoinHowtoPopup()
	{
		if ( DM.Inst.ConfigData.ShowHelpCoinHowto )
		{
			// Each flag is cleared before its popup is shown, so the popup appears once. When a
			// flag is already off, the chain moves straight on to the next step.
			DM.Inst.ConfigData.ShowHelpCoinHowto = false;
			
			HelpPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Help, 0.2f ) as HelpPopup;
			popup.HelpType = HelpPopup.Type.CoinHowto;
			popup.SetDestroyDelegate( ShowCollectionPopup );
		}
		else
		{
			ShowCollectionPopup();
		}
	}
	
	private void ShowCollectionPopup()
	{
		if ( DM.Inst.ConfigData.ShowHelpCollection )
		{
			DM.Inst.ConfigData.ShowHelpCollection = false;
			
			HelpPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Help, 0.2f ) as HelpPopup;
			popup.HelpType = HelpPopup.Type.Collection;
			popup.SetDestroyDelegate( ShowHeartTimePopup );
		}
		else
		{
			ShowHeartTimePopup();
		}
	}
	
	private void ShowHeartTimePopup()
	{
		if ( DM.Inst.ConfigData.ShowHelpHeartTime )
		{
			DM.Inst.ConfigData.ShowHelpHeartTime = false;
			
			HelpPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Help ) as HelpPopup;
			popup.HelpType = HelpPopup.Type.HeartTime;
		}
	}	
}
