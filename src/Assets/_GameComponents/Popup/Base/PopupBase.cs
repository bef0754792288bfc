using UnityEngine;

// =============================================================================
// Class : Popup Base
// Comment	: PopupManager 가 생성(new)하고 LoadPopup, 다음 프레임 LateLoadPopup,
//			  매 프레임 UpdatePopup, UpdateGUI, DestroyPopup 을 부른다.
// =============================================================================
public class PopupBase : MonoBehaviour {
	public virtual void LoadPopup() {
	}

	public virtual void LateLoadPopup() {
	}

	public virtual void UpdatePopup() {
	}

	public virtual void UpdateGUI() {
	}

	public virtual void DestroyPopup() {
	}

	public virtual void OnApplicationPause(bool pause) {
	}

	public virtual void OnApplicationQuit() {
	}
}
