using UnityEngine;
using System;

// =============================================================================
// Class : Movable Popup Base
// Comment	: 팝업 프리팹들이 붙는 "PopupAnim" 객체(UI Manager 아래)를 만들고 지운다.
// =============================================================================
public class MovablePopupBase : PopupBase {
	protected GameObject	m_AnimBtnObj;			// 팝업 프리팹의 부모 객체.
	protected Action		m_DestroyCallBack;		// 팝업이 닫힐 때 한 번 호출.

	protected const float	LIST_ITEM_HEIGHT = 14.0f;	// 목록 한 줄의 높이.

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
		m_AnimBtnObj = PlaceChild(new GameObject("PopupAnim"), GL.Inst.UIMgrObj, Vector3.zero);
	}

	// 프리팹 Prefabs/Popup/{prefabName} 을 만들어 m_AnimBtnObj 아래에 붙인다.
	protected GameObject LoadPopupPrefab(string prefabName) {
		return PlaceChild(Instantiate(Resources.Load("Prefabs/Popup/" + prefabName)) as GameObject, m_AnimBtnObj, Vector3.zero);
	}

	// rootObj 아래 path 의 버튼을 누르면 onClick 을 부른다.
	protected void SetButtonDele(GameObject rootObj, string path, Action onClick) {
		rootObj.transform.FindChild(path).gameObject.AddComponent<SimpleButtonDele>().m_OnButtonClick = onClick;
	}

	// 목록(UIScrollList) 아래에 항목들의 부모 "ListItem" 을 만든다.
	public static GameObject NewListItemObj(GameObject listCtrlObj) {
		return PlaceChild(new GameObject("ListItem"), listCtrlObj, Vector3.zero);
	}

	// srcObj 를 복사해 parentObj 아래 index 번째 줄 "Item{index}" 로 놓는다.
	public static GameObject AddListRow(GameObject srcObj, GameObject parentObj, int index, float itemHeight = LIST_ITEM_HEIGHT) {
		GameObject itemObj = Instantiate(srcObj) as GameObject;
		itemObj.name = "Item" + index;
		return PlaceChild(itemObj, parentObj, new Vector3(0f, -index * itemHeight, 0f));
	}

	protected void ClosePopup() {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}

	private static GameObject PlaceChild(GameObject obj, GameObject parentObj, Vector3 localPosition) {
		obj.transform.parent = parentObj.transform;
		obj.transform.localPosition = localPosition;
		return obj;
	}
}
