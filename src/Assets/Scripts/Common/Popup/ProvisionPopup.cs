using UnityEngine;
using System;

public class ProvisionPopup : MovablePopupBase {
	private const string PROVISION_TEXT =
			"[Terms of Service]\n" +
			"- Game data is kept on this device and on the game server under your Kakao account.\n" +
			"- Kakao friends who play the game see your nickname, level and score.\n" +
			"- Paid items are not refunded once used.\n" +
			"Tap Accept to agree and start the game.";
	
	private GameObject		m_ProvisionPopup;
	private GameObject		m_TextObj;
	private GameObject		m_AcceptBtnObj;
	private GameObject		m_CloseBtnObj;
	
	private Action			m_AcceptCallBack;
	
	public override void LoadPopup() {
		base.LoadPopup();
	}

	public override void LateLoadPopup() {
		this.m_TextObj.GetComponent<SpriteText>().Text = PROVISION_TEXT;
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup () {
		this.m_AcceptCallBack = null;
		base.DestroyPopup();
	}
	
	public void SetAcceptDelegate (Action dele) {
		this.m_AcceptCallBack = dele;
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		this.m_ProvisionPopup = Instantiate(
				Resources.Load("Prefabs/Popup/ProvisionPopup")) as GameObject;
		this.m_ProvisionPopup.transform.parent = this.m_AnimBtnObj.transform;
		this.m_ProvisionPopup.transform.localPosition = Vector3.zero;
		
		this.m_TextObj		= this.m_ProvisionPopup.transform.FindChild("Provision/Text").gameObject;
		this.m_AcceptBtnObj	= this.m_ProvisionPopup.transform.FindChild("Provision/BtnAccept").gameObject;
		this.m_CloseBtnObj	= this.m_ProvisionPopup.transform.FindChild("CloseBtn").gameObject;
		
		this.m_AcceptBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnAcceptBtnClick;
		this.m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnCloseBtnClick;
	}
	
	private void OnAcceptBtnClick () {
		DM.Inst.ConfigData.ShowProvision = false;
		
		Action callBack = this.m_AcceptCallBack;
		GL.Inst.PopupMgr.DestroyPopup(this);
		
		if (callBack != null) {
			callBack();
		}
	}
	
	private void OnCloseBtnClick () {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
