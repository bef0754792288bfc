using UnityEngine;
using System;

public class LevelPopup : MovablePopupBase {
	public enum ChoiceType {
		Yes		= 0,
		No		= 1,
		Later	= 2,
	}
	
	private const string LEVEL_TEXT = "Level {0} reached!\nTake your gift: {1} x {2}";
	
	private GameObject		m_LevelPopup;
	private GameObject		m_MessageTextObj;
	private GameObject		m_YesBtnObj;
	private GameObject		m_NoBtnObj;
	private GameObject		m_CloseBtnObj;
	
	private Action<ChoiceType>	m_LevelCallBack;
	
	public override void LoadPopup() {
		base.LoadPopup();
	}

	public override void LateLoadPopup() {
		EventData levelData = DM.Inst.GetEventData(ChocoEventType.Level);
		if (levelData != null) {
			this.m_MessageTextObj.GetComponent<SpriteText>().Text = string.Format(LEVEL_TEXT,
					DM.Inst.PlayerData.Level, levelData.RewardType, levelData.N2Value);
		}
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup () {
		if (this.m_LevelCallBack != null) {
			this.m_LevelCallBack(ChoiceType.Later);
			this.m_LevelCallBack = null;
		}
		
		base.DestroyPopup();
	}
	
	public void SetLevelDelegate (Action<ChoiceType> dele) {
		this.m_LevelCallBack = dele;
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		this.m_LevelPopup = Instantiate(
				Resources.Load("Prefabs/Popup/LevelPopup")) as GameObject;
		this.m_LevelPopup.transform.parent = this.m_AnimBtnObj.transform;
		this.m_LevelPopup.transform.localPosition = Vector3.zero;
		
		this.m_MessageTextObj	= this.m_LevelPopup.transform.FindChild("Level/Message").gameObject;
		this.m_YesBtnObj		= this.m_LevelPopup.transform.FindChild("Level/BtnYes").gameObject;
		this.m_NoBtnObj			= this.m_LevelPopup.transform.FindChild("Level/BtnNo").gameObject;
		this.m_CloseBtnObj		= this.m_LevelPopup.transform.FindChild("CloseBtn").gameObject;
		
		this.m_YesBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnYesBtnClick;
		this.m_NoBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnNoBtnClick;
		this.m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnLaterBtnClick;
	}
	
	private void OnYesBtnClick () {
		if (this.m_LevelCallBack != null) {
			this.m_LevelCallBack(ChoiceType.Yes);
			this.m_LevelCallBack = null;
		}
		
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnNoBtnClick () {
		if (this.m_LevelCallBack != null) {
			this.m_LevelCallBack(ChoiceType.No);
			this.m_LevelCallBack = null;
		}
		
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnLaterBtnClick () {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
