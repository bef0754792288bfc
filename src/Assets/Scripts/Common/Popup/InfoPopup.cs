/*
 * Shows a single fixed info page, the Resources texture at Textures/Popup/Info/info, drawn onto
 * the page sprite in LateLoadPopup; the OK and close buttons both close the popup.
 */
using UnityEngine;
using System;

public class InfoPopup : MovablePopupBase {
	private const string INFO_TEX_PATH	= "Textures/Popup/Info/info";
	
	private GameObject		m_PageObj;
	
	public override void LateLoadPopup() {
		this.SetUIData();
		base.LateLoadPopup();
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		GameObject infoPopup = this.LoadPopupPrefab("InfoPopup");
		this.m_PageObj		= infoPopup.transform.FindChild("Info/Page").gameObject;
		this.SetButtonDele(infoPopup, "Info/BtnOk", this.ClosePopup);
		this.SetButtonDele(infoPopup, "CloseBtn", this.ClosePopup);
	}
	
	private void SetUIData () {
		GL.Inst.SetSpriteToImage(this.m_PageObj.GetComponent<SimpleSprite>(),
				Resources.Load(INFO_TEX_PATH) as Texture2D);
	}
}
