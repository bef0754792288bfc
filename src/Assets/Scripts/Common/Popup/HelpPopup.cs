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
	
	private static readonly string[] HELP_TEXTS = {
		"Tap the table to drop a choco.\nPush chocos off the front edge to score them.\nChocos falling off the sides are lost.",
		"Lost chocos fill the heart gauge.\nFrom 40% tap the heart to start Heart Time:\nchocos drop for free while it lasts.",
		"Quick scores make combos and drop bonus chocos.\nSpecial chocos raise the side walls, push further,\nshake the table or give experience.",
		"Collection items fall now and then.\nGather A, B and C of a set,\nthen use the set in the collection book.",
		"From level 5 the theme shop opens:\nchange the castle and the chocos\nwith the choco box button.",
		"Score a choco box to open it:\nchocos, cacao, shakes, experience\nor a whole collection set.",
		"Missions count what you do on the table.\nComplete a mission to get its reward.",
		"Out of chocos?\nThey refill over time,\nor get more in the choco shop.",
		"Your first purchase is doubled!\nBuy now and get twice the amount.",
		"From level 50 a time bomb may drop.\nScore it before it explodes:\nevery second left becomes a choco.",
	};
	
	private GameObject		m_PageObj;
	private GameObject		m_TitleTextObj;
	private GameObject		m_HelpTextObj;
	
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
		this.m_HelpTextObj	= helpPopup.transform.FindChild("Help/Text").gameObject;
		this.SetButtonDele(helpPopup, "Help/BtnOk", this.ClosePopup);
		this.SetButtonDele(helpPopup, "CloseBtn", this.ClosePopup);
	}
	
	private void SetUIData () {
		Texture2D pageTex = Resources.Load(HELP_TEX_PATH + this.m_HelpType.ToString()) as Texture2D;
		GL.Inst.SetSpriteToImage(this.m_PageObj.GetComponent<SimpleSprite>(), pageTex);
		
		this.m_TitleTextObj.GetComponent<SpriteText>().Text = "Help : " + this.m_HelpType.ToString();
		this.m_HelpTextObj.GetComponent<SpriteText>().Text = HELP_TEXTS[(int) this.m_HelpType];
	}
}
