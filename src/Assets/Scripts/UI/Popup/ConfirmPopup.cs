/*
 * Shows a yes/no confirmation popup built from a prefab and reports the answer through a bool
 * callback. LoadPopup creates the prefab, and LateLoadPopup then binds the text field and button
 * handlers, applying any message queued by SetMessageText. The callback fires at most once: Yes
 * reports true, and DestroyPopup reports false if the callback is still set.
 */
using UnityEngine;
using System;

public class ConfirmPopup : PopupBase
{
	private GameObject m_GUIParent;

	private GameObject m_ConfirmPopup;
	private GameObject m_PopupParentObj;
	private GameObject m_MessageTextObj;
	private GameObject m_YesBtnObj;
	private GameObject m_NoBtnObj;

	private UIButton m_PopupParentBtn;
	private UITextField m_MessageText;

	private Action<bool> m_ConfirmCallBack;
	private string m_MessageString;

	public override void LoadPopup()
	{
		FindGameObjects();
		// Zero scale keeps the popup invisible until something scales it up.
		m_PopupParentObj.transform.localScale = Vector3.zero;
	}

	public override void LateLoadPopup()
	{
		InitUIControls();
		m_PopupParentBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		GL.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);

		// Shows a message that was queued before the text field existed; an empty one keeps the
		// prefab's text.
		if(m_MessageString != null && m_MessageString.Length > 0)
		{
			m_MessageText.Text = m_MessageString;
		}
	}

	public override void DestroyPopup()
	{
		if(m_ConfirmCallBack != null)
		{
			m_ConfirmCallBack(false);
			m_ConfirmCallBack = null;
		}

		Destroy(m_ConfirmPopup);
	}

	public void SetDelegate(Action<bool> dele)
	{
		m_ConfirmCallBack = dele;
	}

	/// <summary>
	/// Chains onto the existing callback, where SetDelegate replaces it.
	/// </summary>
	public void AddDelegate(Action<bool> dele)
	{
		m_ConfirmCallBack += dele;
	}

	public void SetMessageText(string text)
	{
		// Until LateLoadPopup binds the field, the text is only stored.
		if(m_MessageText == null)
		{
			m_MessageString = text;
			return;
		}
		m_MessageText.Text = text;
	}

	private void FindGameObjects()
	{
		m_GUIParent = GL.Inst.GUIParentObj;

		m_ConfirmPopup = Instantiate(Resources.Load("Prefabs/Popup/ConfirmPopup")) as GameObject;
		m_ConfirmPopup.transform.parent = m_GUIParent.transform;

		m_PopupParentObj = m_ConfirmPopup.transform.FindChild("Popup").gameObject;
		m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
		m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
		m_NoBtnObj = m_PopupParentObj.transform.FindChild("NoBtn").gameObject;
	}

	private void InitUIControls()
	{
		m_PopupParentBtn = m_PopupParentObj.GetComponent<UIButton>();
		m_MessageText = m_MessageTextObj.GetComponent<UITextField>();
		// Wraps the text at the field's width.
		m_MessageText.spriteText.maxWidth = m_MessageText.width;

		m_YesBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnYesBtnClick;

		m_NoBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnNoBtnClick;
	}

	private void OnYesBtnClick()
	{
		if(m_ConfirmCallBack != null)
		{
			m_ConfirmCallBack(true);
			// Cleared first so a later DestroyPopup does not also report false.
			m_ConfirmCallBack = null;
		}

		GL.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnNoBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
