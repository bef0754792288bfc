/*
 * Makes the object blink while Blink is true by switching its local scale between the scale
 * captured at Start and zero. Update adds frame time to the current phase and flips phase once
 * that time passes m_ShowDuration or m_HideDuration. Turning Blink off while the object is hidden
 * restores the initial scale on the next frame.
 */
using UnityEngine;

#region To add in inspector
[AddComponentMenu("Project/ETC/SimpleLogic/BlinkByScale")]
#endregion
public class BlinkByScale : MonoBehaviour {
	public float m_ShowDuration;
	public float m_HideDuration;
	
	private bool m_IsBlink;
	private float m_ShowDeltaTime;
	private float m_HideDeltaTime;
	private Vector3 m_InitialScale;
	private bool m_IsShow;

	void Start() {
		ResetDeltaTime();
		m_InitialScale = gameObject.transform.localScale;
		m_IsShow = true;
	}

	void Update() {
		if (!m_IsBlink && !m_IsShow) { // 숨은 채 멈추면 다시 보임
			m_IsShow = true;
			gameObject.transform.localScale = m_InitialScale;
		}
		if (m_IsBlink) {
			if (m_IsShow) { // 보이다가 숨김
				m_ShowDeltaTime += Time.deltaTime;
				// The overshoot past the duration is discarded, so each phase lasts at least its
				// duration and one extra frame at most.
				if (m_ShowDeltaTime > m_ShowDuration) {
					m_HideDeltaTime = 0.0f;
					m_IsShow = false;
					gameObject.transform.localScale = Vector3.zero;
				}
			} else { // 숨다가 보임
				m_HideDeltaTime += Time.deltaTime;
				if (m_HideDeltaTime > m_HideDuration) {
					m_ShowDeltaTime = 0.0f;
					m_IsShow = true;
					gameObject.transform.localScale = m_InitialScale;
				}
			}
		}
	}

	#region Getter/Setter
	public bool Blink {
		get { return m_IsBlink; }
		set {
			m_IsBlink = value;
			// Restarting both timers makes every toggle begin a full phase.
			ResetDeltaTime();
		}
	}

	#endregion

	#region Functions
	private void ResetDeltaTime() {
		m_ShowDeltaTime = 0.0f;
		m_HideDeltaTime = 0.0f;
	}
	#endregion
}
