/*
 * Shows one help page chosen by HelpType, which must be set before LateLoadPopup runs. The page
 * image and the title both come from the enum name: for Theme the texture loads from Resources at
 * Textures/Popup/Help/Theme and the title reads "Help : Theme". The OK and close buttons both just
 * close the popup.
 */
using UnityEngine;
using System;

public class HelpPopup : MovablePopupBase {
	public enum Type {
		CoinHowto,
		HeartTime,
		SpecialCoin,
		Collection,
		Theme,
		ChocoBox,
		Mission,
		ChocoZero,
		Cashcall,
		Bomb,
	}
	
	private const string HELP_TEX_PATH = "Textures/Popup/Help/";
	
	private GameObject		m_PageObj;
	private GameObject		m_TitleTextObj;
	
	private Type			m_HelpType;
	
	public Type HelpType {
		get { return this.m_HelpType; }
		set { this.m_HelpType = value; }
	}
	
	public override void LateLoadPopup() {
		this.SetUIData();
		base.LateLoadPopup();
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		GameObject helpPopup = this.LoadPopupPrefab("HelpPopup");
		this.m_PageObj		= helpPopup.transform.FindChild("Help/Page").gameObject;
		this.m_TitleTextObj	= helpPopup.transform.FindChild("Help/Title").gameObject;
		this.SetButtonDele(helpPopup, "Help/BtnOk", this.ClosePopup);
		this.SetButtonDele(helpPopup, "CloseBtn", this.ClosePopup);
	}
	
	private void SetUIData () {
		Texture2D pageTex = Resources.Load(HELP_TEX_PATH + this.m_HelpType.ToString()) as Texture2D;
		GL.Inst.SetSpriteToImage(this.m_PageObj.GetComponent<SimpleSprite>(), pageTex);
		
		this.m_TitleTextObj.GetComponent<SpriteText>().Text = "Help : " + this.m_HelpType.ToString();
	}
}
