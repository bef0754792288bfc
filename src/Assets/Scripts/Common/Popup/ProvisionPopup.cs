/*
 * Shows the fixed terms text and waits for acceptance. Accept records in ConfigData that the terms
 * need not be shown again, closes the popup and then runs the delegate from SetAcceptDelegate. The
 * close button only closes, leaving the flag as it was and skipping the delegate.
 */
using UnityEngine;
using System;

public class ProvisionPopup : MovablePopupBase {
	private const string PROVISION_TEXT =
			"[Terms of Service]\n" +
			"- Game data is kept on this device and on the game server under your Kakao account.\n" +
			"- Kakao friends who play the game see your nickname, level and score.\n" +
			"- Paid items are not refunded once used.\n" +
			"Tap Accept to agree and start the game.";
	
	private GameObject		m_TextObj;
	
	private Action			m_AcceptCallBack;
	
	public override void LateLoadPopup() {
		this.m_TextObj.GetComponent<SpriteText>().Text = PROVISION_TEXT;
		base.LateLoadPopup();
	}
	
	public void SetAcceptDelegate (Action dele) {
		this.m_AcceptCallBack = dele;
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		GameObject provisionPopup = this.LoadPopupPrefab("ProvisionPopup");
		this.m_TextObj = provisionPopup.transform.FindChild("Provision/Text").gameObject;
		this.SetButtonDele(provisionPopup, "Provision/BtnAccept", this.OnAcceptBtnClick);
		this.SetButtonDele(provisionPopup, "CloseBtn", this.ClosePopup);
	}
	
	private void OnAcceptBtnClick () {
		DM.Inst.ConfigData.ShowProvision = false;
		
		// The delegate is read before ClosePopup and invoked after it, so the caller's code runs
		// only once this popup has closed.
		Action callBack = this.m_AcceptCallBack;
		this.ClosePopup();
		
		if (callBack != null) {
			callBack();
		}
	}
}
