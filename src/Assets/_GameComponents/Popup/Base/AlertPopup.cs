using UnityEngine;
using System;

// =============================================================================
// Class : Basic Alert Popup
// Date	 : 2015.11.27
// Comment	: 인게임 알림 팝업.
// =============================================================================
public class AlertPopup : PopupBase {
	private GameObject		m_GUIParent;			// GUI 컨테이너 객체.

	private GameObject		m_AlertPopup;			// 경고 팝업 객체.
	private GameObject		m_PopupParentObj;		// 팝업 객체 (닫기 기능 수행).
													
	private GameObject		m_MessageTextObj;		// 메시지 텍스트 객체.
													
	private GameObject		m_YesBtnObj;			// 닫기 버튼 객체.
													
	private UIButton		m_PopupParentBtn;		// 닫기 버튼.
	private UITextField		m_MessageText;			// 메시지를 표시하는 텍스트.
	
	private System.Action	m_AlertCallBack;
	private string 			m_MessageString;

// -----------------------------------------------------------------------------
// 상속받은 팝업 베이스 클래스의 인터페이스 함수
// -----------------------------------------------------------------------------
	// 팝업 생성.
	public override void LoadPopup() {
		FindGameObjects();
		
		// 팝업 객체가 닫혀 있도록 초기화.
		m_PopupParentObj.transform.localScale = Vector3.zero;
	}
	
	// 팝업 객체가 생성된 후 초기화 설정 가능.
	public override void LateLoadPopup() {
		InitUIControls();

		// Base 팝업 버튼 상태 초기화 (Disabled).
		m_PopupParentBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		
		// 사운드 플레이.
		GL.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);

		// AlertPopup 을 생성한 곳에서 메시지를 설정할 수 있는 방법이 없어서 부득이 사용.
		if( m_MessageString != null && m_MessageString.Length > 0 ) {
			m_MessageText.Text = m_MessageString;
		}
	}
	
	// 팝업 제거.
	public override void DestroyPopup() {

		if (m_AlertCallBack != null) {
			m_AlertCallBack();
			m_AlertCallBack = null;
		}

		// Destroy 객체.
		UnityEngine.Object.Destroy(m_AlertPopup);
	}
// -----------------------------------------------------------------------------

	// 입력되어진 Action 으로 변경
	public void SetDelegate(Action dele)
	{
		m_AlertCallBack = dele;
	}

	// 입력되어진 Action 을 + 한다.
	public void AddDelegate(Action dele)
	{
		m_AlertCallBack += dele;
	}

	// Message 를 변경한다.
	public void SetMessageText(string text)
	{
		if (m_MessageText == null)
		{
			m_MessageString = text;
			return;
		}

		m_MessageText.Text = text;
	}
// =============================================================================


	// Order by Function Execute.
// -----------------------------------------------------------------------------
	// 필요한 게임 오브젝트 찾기.
	private void FindGameObjects() {
		// 팝업이 띄워질 게임 오브젝트 컨테이너 찾기.
		m_GUIParent = GL.Inst.GUIParentObj;
	
		m_AlertPopup = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/AlertPopup"));
		// 생성한 게임 오브젝트를 팝업 컨테이너에 종속시킴.
		m_AlertPopup.transform.parent = m_GUIParent.transform;

		// 객체 찾기.
		m_PopupParentObj = m_AlertPopup.transform.FindChild("Popup").gameObject;
	
		m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
		
		m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
	}
	
	private void InitUIControls() {
		m_PopupParentBtn = m_PopupParentObj.GetComponent<UIButton>();

		m_MessageText = m_MessageTextObj.GetComponent<UITextField>();
		m_MessageText.spriteText.maxWidth = m_MessageText.width;
		
		m_YesBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnYesBtnClick;
	}
// -----------------------------------------------------------------------------
	
	
// -----------------------------------------------------------------------------
// 버튼 클릭 시 실행될 함수들.
// -----------------------------------------------------------------------------
	// 팝업 닫기 버튼 클릭.
	private void OnYesBtnClick() {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}
