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
	
	private GameObject		m_HelpPopup;
	private GameObject		m_PageObj;
	private GameObject		m_TitleTextObj;
	private GameObject		m_HelpTextObj;
	private GameObject		m_OkBtnObj;
	private GameObject		m_CloseBtnObj;
	
	private Type			m_HelpType;
	
	public Type HelpType {
		get { return this.m_HelpType; }
		set { this.m_HelpType = value; }
	}
	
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
		
		this.m_HelpPopup = Instantiate(
				Resources.Load("Prefabs/Popup/HelpPopup")) as GameObject;
		this.m_HelpPopup.transform.parent = this.m_AnimBtnObj.transform;
		this.m_HelpPopup.transform.localPosition = Vector3.zero;
		
		this.m_PageObj		= this.m_HelpPopup.transform.FindChild("Help/Page").gameObject;
		this.m_TitleTextObj	= this.m_HelpPopup.transform.FindChild("Help/Title").gameObject;
		this.m_HelpTextObj	= this.m_HelpPopup.transform.FindChild("Help/Text").gameObject;
		this.m_OkBtnObj		= this.m_HelpPopup.transform.FindChild("Help/BtnOk").gameObject;
		this.m_CloseBtnObj	= this.m_HelpPopup.transform.FindChild("CloseBtn").gameObject;
		
		this.m_OkBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnCloseBtnClick;
		this.m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnCloseBtnClick;
	}
	
	private void SetUIData () {
		Texture2D pageTex = Resources.Load(HELP_TEX_PATH + this.m_HelpType.ToString()) as Texture2D;
		GL.Inst.SetSpriteToImage(this.m_PageObj.GetComponent<SimpleSprite>(), pageTex);
		
		this.m_TitleTextObj.GetComponent<SpriteText>().Text = "Help : " + this.m_HelpType.ToString();
		this.m_HelpTextObj.GetComponent<SpriteText>().Text = HELP_TEXTS[(int) this.m_HelpType];
	}
	
	private void OnCloseBtnClick () {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
