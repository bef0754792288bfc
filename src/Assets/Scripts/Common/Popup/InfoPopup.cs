using UnityEngine;
using System;

public class InfoPopup : MovablePopupBase {
	private const string INFO_TEX_PATH	= "Textures/Popup/Info/info";
	private const string LEVEL_TEXT		= "Level {0}  ({1}/{2} exp)";
	private const string ITEM_TEXT		= "Choco {0}   Cacao {1}\nShake {2}   Choco Box {3}";
	
	private GameObject		m_PageObj;
	private GameObject		m_LevelTextObj;
	private GameObject		m_ItemTextObj;
	
	public override void LateLoadPopup() {
		this.SetUIData();
		base.LateLoadPopup();
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		GameObject infoPopup = this.LoadPopupPrefab("InfoPopup");
		this.m_PageObj		= infoPopup.transform.FindChild("Info/Page").gameObject;
		this.m_LevelTextObj	= infoPopup.transform.FindChild("Info/Level").gameObject;
		this.m_ItemTextObj	= infoPopup.transform.FindChild("Info/Items").gameObject;
		this.SetButtonDele(infoPopup, "Info/BtnOk", this.ClosePopup);
		this.SetButtonDele(infoPopup, "CloseBtn", this.ClosePopup);
	}
	
	private void SetUIData () {
		PlayerData pData = DM.Inst.PlayerData;
		
		GL.Inst.SetSpriteToImage(this.m_PageObj.GetComponent<SimpleSprite>(),
				Resources.Load(INFO_TEX_PATH) as Texture2D);
		
		this.m_LevelTextObj.GetComponent<SpriteText>().Text =
				string.Format(LEVEL_TEXT, pData.Level, pData.Exp, pData.ExpMax);
		this.m_ItemTextObj.GetComponent<SpriteText>().Text =
				string.Format(ITEM_TEXT, pData.Coin, pData.Cacao, pData.Shake, pData.ChocoBox);
	}
}
