using UnityEngine;
using System;

// =============================================================================
// Class : Movable Popup Base
// Comment	: 팝업 프리팹들이 붙는 "PopupAnim" 객체(UI Manager 아래)를 만들고 지운다.
// =============================================================================
public class MovablePopupBase : PopupBase {
	protected GameObject	m_AnimBtnObj;			// 팝업 프리팹의 부모 객체.
	protected Action		m_DestroyCallBack;		// 팝업이 닫힐 때 한 번 호출.

	public override void LoadPopup() {
		FindGameObjects();
	}

	public override void LateLoadPopup() {
		GL.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
	}

	public override void DestroyPopup() {
		if (m_AnimBtnObj != null)
			Destroy(m_AnimBtnObj);

		if (m_DestroyCallBack != null) {
			Action callBack = m_DestroyCallBack;
			m_DestroyCallBack = null;
			callBack();
		}
	}

	public void SetDestroyDelegate(Action dele) {
		m_DestroyCallBack = dele;
	}

	protected virtual void FindGameObjects() {
		m_AnimBtnObj = new GameObject("PopupAnim");
		m_AnimBtnObj.transform.parent = GL.Inst.UIMgrObj.transform;
		m_AnimBtnObj.transform.localPosition = Vector3.zero;
	}
}
