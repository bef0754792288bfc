/*
 * Shows a review prompt with Yes, No and Later buttons and reports the user's choice to a
 * caller-supplied callback. FindGameObjects loads the prefab under the base popup's animated
 * object and wires each button. Yes and No invoke the callback and clear it before asking the
 * popup manager to destroy the popup. Later and the close button only request destruction, and
 * DestroyPopup reports Later if the callback is still set.
 */
using UnityEngine;
using System;

public class ReviewPopup : MovablePopupBase {
	public enum ChoiceType {
		Yes		= 0,
		No		= 1,
		Later	= 2,
	}
	
	private GameObject		m_ReviewPopup;
	private GameObject		m_YesBtnObj;
	private GameObject		m_NoBtnObj;
	private GameObject		m_LaterBtnObj;
	private GameObject		m_CloseBtnObj;
	
	private GameObject		m_PressedObj;
	
	private UIButton		m_PopupParentBtn;
	
	private Action<ChoiceType>	m_ReviewCallBack;
	
	public override void LoadPopup() {
		base.LoadPopup();
	}

	public override void LateLoadPopup() {
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup () {
		// The callback is cleared after use, so a choice already reported by Yes or No is not
		// followed by a second Later report here.
		if (this.m_ReviewCallBack != null) {
			this.m_ReviewCallBack(ChoiceType.Later);
			this.m_ReviewCallBack = null;
		}
		
		base.DestroyPopup();
	}
	
	/// <summary>
	/// Replaces any handlers registered earlier.
	/// </summary>
	public void SetReviewDelegate (Action<ChoiceType> dele) {
		this.m_ReviewCallBack = dele;
	}
	
	/// <summary>
	/// Combines with existing handlers, so each one receives the same choice.
	/// </summary>
	public void AddReviewDelegate (Action<ChoiceType> dele) {
		this.m_ReviewCallBack += dele;
	}
	
	protected override void FindGameObjects () {
        base.FindGameObjects();
		
		this.m_ReviewPopup = Instantiate(
				Resources.Load("Prefabs/Popup/ReviewPopup")) as GameObject;
		// The prefab sits under the base class's m_AnimBtnObj, at that object's origin.
		this.m_ReviewPopup.transform.parent = this.m_AnimBtnObj.transform;
		this.m_ReviewPopup.transform.localPosition = Vector3.zero;
		
		// FindChild returns null for a missing path, and reading .gameObject on it throws, so the
		// prefab must contain these child names.
		this.m_YesBtnObj	= this.m_ReviewPopup.transform.FindChild("Review/BtnYes").gameObject;
		this.m_NoBtnObj		= this.m_ReviewPopup.transform.FindChild("Review/BtnNo").gameObject;
		this.m_LaterBtnObj	= this.m_ReviewPopup.transform.FindChild("Review/BtnLater").gameObject;
		this.m_CloseBtnObj	= this.m_ReviewPopup.transform.FindChild("CloseBtn").gameObject;
		
		this.m_YesBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnYesBtnClick;
		this.m_NoBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnNoBtnClick;
		this.m_LaterBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnLaterBtnClick;
		// The close button shares the Later handler.
		this.m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnLaterBtnClick;
	}
	
	private void OnYesBtnClick () {
		if (this.m_ReviewCallBack != null) {
			this.m_ReviewCallBack(ChoiceType.Yes);
			this.m_ReviewCallBack = null;
		}
		
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnNoBtnClick () {
		if (this.m_ReviewCallBack != null) {
			this.m_ReviewCallBack(ChoiceType.No);
			this.m_ReviewCallBack = null;
		}
		
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnLaterBtnClick () {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
