/*
 * Slides the object's local position in a straight line toward m_MoveTo at m_Velocity units per
 * second while Move is true.
 */
using UnityEngine;

#region To add in inspector
[AddComponentMenu("Project/ETC/SimpleLogic/LinearTranslate")]
#endregion
public class LinearTranslate : MonoBehaviour {
	public enum MoveType {
		None = -1,
		To, // Move to m_MoveTo from local position
		FromTo, // Move m_MoveFrom to m_MoveTo

		Count
	}
	public MoveType m_MoveType;
	public float m_Velocity;
	public Vector3 m_MoveFrom;
	public Vector3 m_MoveTo;
	
	private bool m_IsMove;
	private float m_DeltaTime;

	void Awake() {
		m_IsMove = false;
		m_DeltaTime = 0.0f;
	}

	void Update() {
		if (m_IsMove) {
			m_DeltaTime += Time.deltaTime;
			// The position is recomputed from the start point and total elapsed time, then clamped
			// at m_MoveTo. With a velocity of 2 and a 3-unit path, the object arrives after 1.5 s
			// and stays there.
			gameObject.transform.localPosition = Vector3.MoveTowards(m_MoveFrom, m_MoveTo, m_Velocity * m_DeltaTime);
		}
	}

	#region Getter/Setter
	public bool Move {
		get { return m_IsMove; }
		set {
			m_IsMove = value;
			m_DeltaTime = 0.0f;
			if (m_IsMove && m_MoveType == MoveType.To) {
				// In To mode the start is wherever the object is when Move is set; FromTo jumps to
				// m_MoveFrom on the first frame.
				m_MoveFrom = gameObject.transform.localPosition;
			}
		}
	}

	#endregion
}
