/*
 * Base for Yes/No popups. FindGameObjects loads the prefab named after the concrete class and
 * wires its message text and three buttons, and LateLoadPopup writes the subclass's message. The
 * choice goes to a delegate that a subclass registers with SetChoiceDelegate, and it fires at most
 * once: Yes and No report before closing, and DestroyPopup reports Later, which does nothing once
 * a choice has run.
 */
using UnityEngine;
using System;

// An event popup that asks Yes / No (LevelPopup, OpenPopup): the prefab Prefabs/Popup/{class name} with
// {class name without "Popup"}/Message, .../BtnYes, .../BtnNo and CloseBtn (Later, as any other close).
public abstract class ChoicePopupBase : MovablePopupBase {
	public enum ChoiceType {
		Yes		= 0,
		No		= 1,
		Later	= 2,
	}
	
	private GameObject			m_MessageTextObj;
	
	private Action<ChoiceType>	m_ChoiceCallBack;
	
	// null : the prefab's text stays.
	protected abstract string GetMessageText ();
	
	public override void LateLoadPopup() {
		string message = this.GetMessageText();
		if (message != null) {
			this.m_MessageTextObj.GetComponent<SpriteText>().Text = message;
		}
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup () {
		// Choosing before base.DestroyPopup lets the delegate run before the base teardown.
		this.Choose(ChoiceType.Later);
		base.DestroyPopup();
	}
	
	protected void SetChoiceDelegate (Action<ChoiceType> dele) {
		this.m_ChoiceCallBack = dele;
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		string prefabName = this.GetType().Name;
		// Replace removes every "Popup" in the name, so LevelPopup looks under "Level/".
		string root = prefabName.Replace("Popup", "") + "/";
		GameObject popupObj = this.LoadPopupPrefab(prefabName);
		this.m_MessageTextObj = popupObj.transform.FindChild(root + "Message").gameObject;
		this.SetButtonDele(popupObj, root + "BtnYes", delegate() { this.OnChoiceBtnClick(ChoiceType.Yes); });
		this.SetButtonDele(popupObj, root + "BtnNo", delegate() { this.OnChoiceBtnClick(ChoiceType.No); });
		// CloseBtn passes no choice of its own; in this class, only DestroyPopup reports Later.
		this.SetButtonDele(popupObj, "CloseBtn", this.ClosePopup);
	}
	
	private void OnChoiceBtnClick (ChoiceType choice) {
		this.Choose(choice);
		this.ClosePopup();
	}
	
	private void Choose (ChoiceType choice) {
		if (this.m_ChoiceCallBack != null) {
			this.m_ChoiceCallBack(choice);
			// Clearing the delegate makes the later DestroyPopup call do nothing after Yes or No.
			this.m_ChoiceCallBack = null;
		}
	}
}
