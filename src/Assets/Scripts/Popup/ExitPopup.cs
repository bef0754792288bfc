/*
 * Shows a save, exit or later choice popup and reports the user's pick through m_ExitCallBack.
 * FindGameObjects builds the prefab and wires the three buttons. Save and Exit invoke the callback
 * and then clear it before asking the popup manager to destroy the popup, so DestroyPopup's own
 * Later report finds it null. The close button only destroys the popup, which leaves DestroyPopup
 * to report Later.
 */
using UnityEngine;

public class ExitPopup : MovablePopupBase
{
	public  enum ChoiceType
	{
		Save,
		Exit,
		Later
	}
	
	private GameObject	m_ExitPopup		    = null; 
	private GameObject 	m_SaveBtnObj 	    = null;
	private GameObject	m_ExitBtnObj    	= null;
	private GameObject	m_CloseBtnObj		= null;
	private GameObject 	m_PressedObj 	    = null;
	private UIButton	m_PopupParentBtn    = null;
	
	
	/// <summary>
	/// Holds one or more listeners. SetExitDelegate replaces whatever is held, and AddExitDelegate
	/// chains another listener onto it.
	/// </summary>
	private System.Action<ChoiceType>	m_ExitCallBack = null;

	/********** Load Popup assets (1st Step) ***********/
	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}
	
	/********** Destroy Popup **********/
	public override void DestroyPopup()
	{
		// Any path that closes the popup without a choice reaches here with the callback still set
		// and reports Later. This includes the close button and a destroy from outside.
		if( m_ExitCallBack != null )
		{
			m_ExitCallBack(ChoiceType.Later);
			m_ExitCallBack = null;
		}
		
		base.DestroyPopup();
	}
	
	public void SetExitDelegate(System.Action<ChoiceType> dele)
	{
		m_ExitCallBack = dele;
	}
	
	public void AddExitDelegate(System.Action<ChoiceType> dele)
	{
		m_ExitCallBack += dele;
	}
	
	protected override void FindGameObjects()
	{
		base.FindGameObjects();
		
		m_ExitPopup = Instantiate(Resources.Load("Prefabs/Popup/ExitPopup")) as GameObject;
		m_ExitPopup.transform.parent = m_AnimBtnObj.transform;
		m_ExitPopup.transform.localPosition = Vector3.zero;
		
		m_SaveBtnObj = m_ExitPopup.transform.FindChild("Popup/BtnSave").gameObject;
		m_ExitBtnObj = m_ExitPopup.transform.FindChild("Popup/BtnExit").gameObject;
		m_CloseBtnObj  = m_ExitPopup.transform.FindChild("CloseBtn").gameObject;
		
		m_SaveBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnSaveBtnClick;
		m_ExitBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnExitBtnClick;
		m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnLaterBtnClick;
	}
	
	private void OnSaveBtnClick()
	{
		if( m_ExitCallBack != null )
		{
			m_ExitCallBack(ChoiceType.Save);
			m_ExitCallBack = null;
		}

        GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
	private void OnExitBtnClick()
	{
		if( m_ExitCallBack != null )
		{
			m_ExitCallBack(ChoiceType.Exit);
			m_ExitCallBack = null;
		}
		GL.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnLaterBtnClick()
	{
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
	
}
