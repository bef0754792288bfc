// Stand-in for iTween (Bob Berkebile's tween library), only PunchPosition and ShakePosition.
// An iTween component on the target moves it by a decaying offset for the given time, then takes the
// offset away again and removes itself, so no lasting offset stays (several tweens add up).
using UnityEngine;

public class iTween : MonoBehaviour
{
	private enum Kind { Punch, Shake }

	private Kind m_Kind;
	private Vector3 m_Amount;
	private float m_Time;
	private float m_Elapsed;
	private Vector3 m_Applied;

	public static void PunchPosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Punch, amount, time);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Shake, amount, time);
	}

	private static void Launch(GameObject target, Kind kind, Vector3 amount, float time)
	{
		if (target == null)
		{
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_Kind = kind;
		tween.m_Amount = amount;
		tween.m_Time = time;
	}

	private void Update()
	{
		transform.localPosition -= m_Applied;
		m_Applied = Vector3.zero;

		m_Elapsed += Time.deltaTime;
		if (m_Time <= 0f || m_Elapsed >= m_Time)
		{
			Destroy(this);
			return;
		}

		float p = m_Elapsed / m_Time;
		float decay = 1f - p;
		if (m_Kind == Kind.Punch)
		{
			m_Applied = m_Amount * (Mathf.Sin(p * Mathf.PI * 4f) * decay);
		}
		else
		{
			m_Applied = new Vector3(m_Amount.x * Random.Range(-1f, 1f), m_Amount.y * Random.Range(-1f, 1f), m_Amount.z * Random.Range(-1f, 1f)) * decay;
		}
		transform.localPosition += m_Applied;
	}
}
