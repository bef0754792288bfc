using UnityEngine;
using System;

public class OpenPopup : MovablePopupBase {
	public enum ChoiceType {
		Yes		= 0,
		No		= 1,
		Later	= 2,
	}
	
	private const string OPEN_TEXT = "Open event!\nThanks for playing Choco Dozer.\nTake your gift: {0} x {1}";
	
	private GameObject		m_OpenPopup;
	private GameObject		m_MessageTextObj;
	private GameObject		m_YesBtnObj;
	private GameObject		m_NoBtnObj;
	private GameObject		m_CloseBtnObj;
	
	private Action<ChoiceType>	m_OpenCallBack;
	
	public override void LoadPopup() {
		base.LoadPopup();
	}

	public override void LateLoadPopup() {
		EventData openData = DM.Inst.GetEventData(ChocoEventType.Open);
		if (openData != null) {
			this.m_MessageTextObj.GetComponent<SpriteText>().Text = string.Format(OPEN_TEXT,
					openData.RewardType, openData.N2Value);
		}
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup () {
		if (this.m_OpenCallBack != null) {
			this.m_OpenCallBack(ChoiceType.Later);
			this.m_OpenCallBack = null;
		}
		
		base.DestroyPopup();
	}
	
	public void SetOpenDelegate (Action<ChoiceType> dele) {
		this.m_OpenCallBack = dele;
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		this.m_OpenPopup = Instantiate(
				Resources.Load("Prefabs/Popup/OpenPopup")) as GameObject;
		this.m_OpenPopup.transform.parent = this.m_AnimBtnObj.transform;
		this.m_OpenPopup.transform.localPosition = Vector3.zero;
		
		this.m_MessageTextObj	= this.m_OpenPopup.transform.FindChild("Open/Message").gameObject;
		this.m_YesBtnObj		= this.m_OpenPopup.transform.FindChild("Open/BtnYes").gameObject;
		this.m_NoBtnObj			= this.m_OpenPopup.transform.FindChild("Open/BtnNo").gameObject;
		this.m_CloseBtnObj		= this.m_OpenPopup.transform.FindChild("CloseBtn").gameObject;
		
		this.m_YesBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnYesBtnClick;
		this.m_NoBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnNoBtnClick;
		this.m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnLaterBtnClick;
	}
	
	private void OnYesBtnClick () {
		if (this.m_OpenCallBack != null) {
			this.m_OpenCallBack(ChoiceType.Yes);
			this.m_OpenCallBack = null;
		}
		
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnNoBtnClick () {
		if (this.m_OpenCallBack != null) {
			this.m_OpenCallBack(ChoiceType.No);
			this.m_OpenCallBack = null;
		}
		
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnLaterBtnClick () {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
