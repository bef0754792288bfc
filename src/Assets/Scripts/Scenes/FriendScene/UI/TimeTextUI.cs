/*
 * Shows the time left until a score reset on a child text control, refreshing it about once a
 * second while updating is on. Start must find the child before IsUpdateTime is set, since the
 * setter redraws at once.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/FriendScene/UI/TimeTextUI")]
public class TimeTextUI : MonoBehaviour {
	
	const string TIME_FORMAT_DAY = "{0:0}일 {1:0}시간 후 초기화 됩니다.";
	const string TIME_FORMAT_HOUR = "{0:0}시간 {1:0}분 후 초기화 됩니다.";
	const string TIME_FORMAT_MINUTE = "{0:0}분 {1:0}초 후 초기화 됩니다.";
	const string TIME_FORMAT_ING = "점수를 초기화 중입니다.";
	
	const float UPDATE_INTERVAL = 1.0f;

	public FriendScene m_FriendScene = null;
	
	private GameObject		m_TimeTextObj 		= null;
	private SpriteText		m_TimeTextCtrl 		= null;
	
	private bool 			m_IsUpdateTime		= false;
	
	private float 			m_DeltaTime			= 0;
	
	#region MonoBehaviour Functions
	
	void Start()
	{
		FindGameObjects();
	}
	
	void Update()
	{
		if (m_IsUpdateTime) {
			m_DeltaTime += Time.deltaTime;
			if (m_DeltaTime > UPDATE_INTERVAL) {
				// Subtracting the interval keeps the leftover, so 1.3 s of build-up carries 0.3 s
				// into the next tick.
				m_DeltaTime -= UPDATE_INTERVAL;
				UpdateTimeText();
			}
		}
	}
	#endregion
	
	#region Properties
	public bool IsUpdateTime { 
		set { 
			m_IsUpdateTime = value;		
			UpdateTimeText();
		} 
	}
	#endregion
	
	#region Other Functions
	
	private void FindGameObjects()
	{
		m_TimeTextObj 		= gameObject.transform.FindChild("TimeText").gameObject;
		
		m_TimeTextCtrl 		= m_TimeTextObj.GetComponent<SpriteText>();
	}
	
	private void UpdateTimeText() 
	{
		System.DateTime now = System.DateTime.Now;
		// Remaining seconds become a TimeSpan; 90061 seconds gives 1 day 1 hour and uses the day
		// format.
		System.DateTime reset = now.AddSeconds(GL.Inst.ScoreRstMgr.RemainTime);
	
		System.TimeSpan dif = reset - now;
	
		if(dif.Days > 0) {
			m_TimeTextCtrl.Text = string.Format(TIME_FORMAT_DAY, dif.Days, dif.Hours);
		} else if(dif.Hours > 0) {
			m_TimeTextCtrl.Text = string.Format(TIME_FORMAT_HOUR, dif.Hours, dif.Minutes);
		} else if(dif.TotalSeconds > 0) {
			m_TimeTextCtrl.Text = string.Format(TIME_FORMAT_MINUTE, dif.Minutes, dif.Seconds);
		} else {
			m_TimeTextCtrl.Text = TIME_FORMAT_ING;
		}
	}
	
	#endregion
}
