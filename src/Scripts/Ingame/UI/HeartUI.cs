/*
 * Shows the heart gauge as a button whose fill, percentage label and star particles follow the
 * value pushed through HeartGauge. Once the rounded percentage reaches 40, the button is enabled
 * and the particles play; below that, both are switched off again. Clicking the button asks
 * m_GameScene to start heart time unless it is already running. The first time 40 is reached, a
 * one-off heart-time help popup is shown, gated by a config flag.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/UI/HeartUI")]
public class HeartUI : MonoBehaviour
{
	public GameScene m_GameScene;
	
	private const string GAUGE_FULL_TEXT		= "FULL";
	
	private GameObject m_HeartGaugePerBtnObj;
	private GameObject m_HeartGaugeBtnObj;
	private GameObject m_HeartGaugeObj;
	private GameObject m_HeartGaugeTxtObj;
	private GameObject m_StarParticleObj;
	
	private UIButton m_HeartGaugeBtn;
	private UIProgressBar m_HeartGauge;
	private SpriteText m_HeartGaugeTxt;
	private SpriteText m_HeartGaugePerTxt;
	
	private ParticleSystem m_StarParticle;
	
	private void Start()
	{
		FindGameObjects();
		
		m_HeartGaugeBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
	}
	
	private void Update()
	{
	}
	
	public float HeartGauge
	{
		set
		{
			CheckHeartGaugeFull(value);
			m_HeartGauge.Value = AdjustGaugeUIValue(value);
		}
	}
	
	public bool HeartBtnEnabled
	{
		set {
			if ( value )
			{
				m_HeartGaugeBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else
			{
				m_HeartGaugeBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
	}
	
	public void PunchHeartGaugeUI()
	{
		m_HeartGaugeBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		// Setting NORMAL and then DISABLED always leaves the button disabled.
		m_HeartGaugeBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
	}
	
	private void FindGameObjects()
	{
		m_HeartGaugeBtnObj = base.gameObject.transform.FindChild("HeartGaugeBtn").gameObject;
		m_HeartGaugeObj = m_HeartGaugeBtnObj.transform.FindChild("Gauge").gameObject;
		m_HeartGaugeTxtObj = m_HeartGaugeBtnObj.transform.FindChild("Gauge/GaugeText").gameObject;
		m_HeartGaugePerBtnObj = m_HeartGaugeBtnObj.transform.FindChild("Gauge/SubText").gameObject;
		m_StarParticleObj = m_HeartGaugeBtnObj.transform.FindChild("StarParticle").gameObject;
		
		m_HeartGaugeBtn = m_HeartGaugeBtnObj.GetComponent<UIButton>();
		
		m_HeartGaugePerTxt = m_HeartGaugePerBtnObj.GetComponent<SpriteText>();
		m_HeartGaugeTxt = m_HeartGaugeTxtObj.GetComponent<SpriteText>();
		
		m_HeartGauge = m_HeartGaugeObj.GetComponent<UIProgressBar>();
		
		m_StarParticle = m_StarParticleObj.GetComponent<ParticleSystem>();

		// The click handler is attached at runtime, so it exists only after Start has run.
		m_HeartGaugeBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnHeartGaugeBtnClick;
	}
	
	private void OnHeartGaugeBtnClick()
	{
		if ( m_GameScene.IsHeartTime == false )
		{
			m_GameScene.TriggerHeartTime();
		}
	}
	
	private float AdjustGaugeUIValue(float value)
	{
		#region Adjusting View Value
		// Maps 0..1 onto 0.12..0.92 of the bar: 0.5 becomes 0.52, and anything above 1 stops at
		// 0.92.
		float fViewerValue = (value * 0.8f) + 0.12f;
		fViewerValue = Mathf.Clamp(fViewerValue, 0.12f, 0.92f);
		#endregion
		return fViewerValue;
	}
		
	private void CheckHeartGaugeFull(float value)
	{
		int iValue = Mathf.RoundToInt(value * 100);
		// The FULL threshold is 100 plus whatever SetSkill(20) returns, so it can sit above 100
		// percent.
		int iCurCheck = 100 + (int) DM.Inst.PlayerData.SetSkill( 20 );
		int iPopupCheck = 40;
		
		if ( iValue >= iPopupCheck )
		{
			// showing popup
			if ( DM.Inst.ConfigData.FirstHelpPop3 )
			{
				// If another popup is open, all popups are closed instead and the flag stays set,
				// so the help popup is tried again on the next update at 40 or more.
				if ( GL.Inst.PopupMgr.HasPopup() )
				{
					GL.Inst.PopupMgr.DestroyAllPopup();
				}
				else
				{
					DM.Inst.ConfigData.FirstHelpPop3 = false;
					HelpPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Help ) as HelpPopup;
					
					popup.HelpType = HelpPopup.Type.HeartTime;
				}
			}
			
			// Checking isPlaying makes the enable-and-play step run once per crossing of 40 rather
			// than on every update.
			if ( m_StarParticle.isPlaying == false )
			{
				m_HeartGaugeBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				m_StarParticle.Play();
			}
			
			if ( iValue >= iCurCheck )
			{
				m_HeartGaugeTxt.Text = GAUGE_FULL_TEXT;
				m_HeartGaugePerTxt.Text = string.Empty;
			}
			else
			{
				// Example: a value of 0.5 rounds to 50, which is shown as 50 with a % sublabel.
				m_HeartGaugeTxt.Text = iValue.ToString();
				m_HeartGaugePerTxt.Text = "%";
			}
		}
		else
		{
			if ( m_StarParticle.isPlaying )
			{
				m_HeartGaugeBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				m_StarParticle.Stop();
			}
			
			PunchHeartGaugeUI();
			
			m_HeartGaugeTxt.Text = iValue.ToString();
			m_HeartGaugePerTxt.Text = "%";
		}			
	}
}
