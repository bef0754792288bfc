using UnityEngine;

[AddComponentMenu("Project/ETC/SimpleLogic/SimpleTimer")]
public class SimpleTimer : MonoBehaviour
{
    public System.Action m_Delegate;
    public float m_Interval;
    private float m_DeltaTime;

	// Use this for initialization
	void Start ()
    {
        m_DeltaTime = 0f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_DeltaTime += Time.deltaTime;

        // Subtracting the interval keeps the leftover time. At most one call is made per frame, so
        // a long frame delays later calls rather than repeating them.
        if (m_DeltaTime > m_Interval)
        {
            m_DeltaTime -= m_Interval;
            // Has no null check, so m_Delegate must be set before the first interval passes.
            m_Delegate();
        }
	}
}
