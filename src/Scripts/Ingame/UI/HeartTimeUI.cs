/*
 * Drives the heart-time panel: a time bar, a heart gauge that drains as time progresses, and a
 * score label that counts toward its target. Start must run first, since it looks up the child
 * objects that every setter writes to. Callers push values through the write-only properties. The
 * score is not shown directly; it is stored as a target that Update animates toward over half a
 * second.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/UI/HeartTimeUI")]
public class HeartTimeUI : MonoBehaviour
{
	public GameScene m_GameScene;
	
	private const float SCORE_UPDATE_DURATION = 0.5f;
	
	private GameObject m_HeartGaugeObj;
	private GameObject m_HeartGaugeTxtObj;
	private GameObject m_TimeProgObj;
	private GameObject m_TimeProgTxtObj;
	private GameObject m_PressedObj;
	
	private UIProgressBar m_HeartGauge;
	private SpriteText m_HeartGaugeTxt;
	private UIProgressBar m_TimeProg;
	private SpriteText m_TimeProgTxt;
	
	/// <summary>
	/// Score that is shown once an animation finishes. Update keeps animating while it differs from
	/// m_UpdateScore.
	/// </summary>
	private int m_CurrentScore = 0;
	private int m_UpdateScore = 0;
	
	private float m_UpdateDeltaTime = 0f;
	
	private void Start()
	{
		FindGameObjects();
		
		m_HeartGaugeTxt.Text = "0";
	}
	
	private void Update()
	{
		if ( m_CurrentScore != m_UpdateScore )
		{
			UpdateScore();
		}
	}
	
	public int HeartScore
	{
		set { m_UpdateScore = value; }
	}
	
	public float TimeProgress
	{
		set
		{
			m_TimeProg.Value = value;
			// The heart gauge runs opposite to the time bar: progress 0.25 gives 1 - 0.25 = 0.75,
			// which is drawn as 0.75 * 0.8 + 0.12 = 0.72.
			m_HeartGauge.Value = AdjustGaugeUIValue( 1 - value );
		}
	}
	
	public string TimeProgressText
	{
		set { m_TimeProgTxt.Text = value; }
	}
	
	private void FindGameObjects()
	{
		#region Gauge Objects
		m_HeartGaugeObj = base.gameObject.transform.FindChild("Gauge").gameObject;
		m_HeartGaugeTxtObj = base.gameObject.transform.FindChild("Gauge/GaugeText").gameObject;
		#endregion
		
		#region Time Objects
		m_TimeProgObj = base.gameObject.transform.FindChild("Time").gameObject;
		m_TimeProgTxtObj = base.gameObject.transform.FindChild("Time/TimeText").gameObject;
		#endregion
		
		m_HeartGauge = m_HeartGaugeObj.GetComponent<UIProgressBar>();
		m_HeartGaugeTxt = m_HeartGaugeTxtObj.GetComponent<SpriteText>();
		
		m_TimeProg = m_TimeProgObj.GetComponent<UIProgressBar>();
		m_TimeProgTxt = m_TimeProgTxtObj.GetComponent<SpriteText>();
	}
	
	private float AdjustGaugeUIValue(float value)
	{
		#region Adjusting View Value
		float fViewerValue = (value * 0.8f) + 0.12f;
		fViewerValue = Mathf.Clamp(fViewerValue, 0.12f, 0.92f);
		#endregion
		return fViewerValue;
	}
	
	private void UpdateScore()
	{
		int iDeltaScore = m_UpdateScore - m_CurrentScore;
		int iNextScore = 0;
		
		// Elapsed time adds up across frames and is reset only when the animation completes, so a
		// target changed mid-count keeps the time already spent.
		m_UpdateDeltaTime += Time.deltaTime;
		
		if ( m_UpdateDeltaTime < SCORE_UPDATE_DURATION )
		{
			// Interpolates from the last settled score, not the last shown one. Counting from 0
			// toward 100, at 0.25 s this shows 0 + (int)(100 * 0.25 / 0.5) = 50, and the int cast
			// truncates.
			iNextScore = m_CurrentScore + (int) (iDeltaScore * m_UpdateDeltaTime / SCORE_UPDATE_DURATION);
			m_HeartGaugeTxt.Text = iNextScore.ToString();
		}
		else
		{
			m_UpdateDeltaTime = 0f;
			m_CurrentScore = m_UpdateScore;
			
			m_HeartGaugeTxt.Text = m_CurrentScore.ToString();
		}
	}
}
