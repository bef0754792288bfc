/*
 * Spins the object about m_Axis while Rotate is true, turning 2π·m_Velocity per second, so an
 * m_Velocity of 0.5 gives π per second.
 */
using UnityEngine;

#region To add in inspector
[AddComponentMenu("Project/ETC/SimpleLogic/LinearRotate")]
#endregion
public class LinearRotate : MonoBehaviour {
	public float m_Velocity;
	public Vector3 m_Axis;

	private bool m_IsRotate;

	void Start() {

	}

	void Update() {
		if (m_IsRotate) {
			gameObject.transform.RotateAround(m_Axis, (2.0f * Mathf.PI) * m_Velocity * Time.deltaTime);
		}
	}

	#region Getter/Setter
	public bool Rotate {
		get { return m_IsRotate; }
		set { m_IsRotate = value; }
	}

	#endregion
}
