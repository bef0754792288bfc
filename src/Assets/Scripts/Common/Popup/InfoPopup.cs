using UnityEngine;
using System;

public class InfoPopup : MovablePopupBase {
	private const string INFO_TEX_PATH	= "Textures/Popup/Info/info";
	private const string LEVEL_TEXT		= "Level {0}  ({1}/{2} exp)";
	private const string ITEM_TEXT		= "Choco {0}   Cacao {1}\nShake {2}   Choco Box {3}";
	
	private GameObject		m_InfoPopup;
	private GameObject		m_PageObj;
	private GameObject		m_LevelTextObj;
	private GameObject		m_ItemTextObj;
	private GameObject		m_OkBtnObj;
	private GameObject		m_CloseBtnObj;
	
	public override void LoadPopup() {
		base.LoadPopup();
	}

	public override void LateLoadPopup() {
		this.SetUIData();
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup () {
		base.DestroyPopup();
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		this.m_InfoPopup = Instantiate(
				Resources.Load("Prefabs/Popup/InfoPopup")) as GameObject;
		this.m_InfoPopup.transform.parent = this.m_AnimBtnObj.transform;
		this.m_InfoPopup.transform.localPosition = Vector3.zero;
		
		this.m_PageObj		= this.m_InfoPopup.transform.FindChild("Info/Page").gameObject;
		this.m_LevelTextObj	= this.m_InfoPopup.transform.FindChild("Info/Level").gameObject;
		this.m_ItemTextObj	= this.m_InfoPopup.transform.FindChild("Info/Items").gameObject;
		this.m_OkBtnObj		= this.m_InfoPopup.transform.FindChild("Info/BtnOk").gameObject;
		this.m_CloseBtnObj	= this.m_InfoPopup.transform.FindChild("CloseBtn").gameObject;
		
		this.m_OkBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnCloseBtnClick;
		this.m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnCloseBtnClick;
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
	
	private void OnCloseBtnClick () {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
