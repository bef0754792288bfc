/*
 * The loading overlay component that GL adds to the LoadingUI object. Start finds its icon, text
 * and button children and hides it, Update spins the icon while the object is active, and Show
 * toggles the overlay together with its button.
 */
using UnityEngine;

[AddComponentMenu ("Project/Global/LoadingUI")]
public class LoadingUI : MonoBehaviour
{
	private const float ROTATE_VELOCITY = 1.5f;
	
	private GameObject	m_LoadingIconObj;
	private GameObject	m_LoadingTextObj;
	private GameObject	m_AnimBtnObj;

	private SpriteText	m_LoadingText;
	private UIButton	m_AnimBtn;
	
	private Vector3		m_IconRotateAxis;
	private bool 		m_LoadingState;
	private float 		m_LoadingTime;
	
	/// <summary>
	/// Show and SetText use the references found here, so they rely on Start having already run.
	/// </summary>
	void Start()
	{
		FindGameObjects();
		
		m_IconRotateAxis = new Vector3(0.0f, 0.0f, -1.0f);
		Show(false);	
	}
	
	void Update()
	{
		// 1.5 turns per second, i.e. 540 degrees a second about -Z; Show(false) deactivates the
		// object, so the spin runs only while the overlay is shown.
		m_LoadingIconObj.transform.Rotate(m_IconRotateAxis, ROTATE_VELOCITY * Time.deltaTime * 360);
	}
	
	public bool LoadingState { get { return m_LoadingState; } set { m_LoadingState = value; } }
	public float LoadingTime { get { return m_LoadingTime; } set { m_LoadingTime = value; } }

		
	public void Show(bool show)
	{
		LoadingState = show;
		gameObject.SetActiveRecursively(show);
	
		// The button is disabled while loading is shown; hiding re-enables it and resets
		// LoadingTime to 0.
		if(show)
		{
			m_AnimBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		else
		{
			LoadingTime = 0;
			m_AnimBtn.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		}
	}
	
	public void SetText(string text)
	{
		m_LoadingText.Text = text;
	}

	private void FindGameObjects()
	{
		m_LoadingIconObj = gameObject.transform.FindChild("LoadingIcon").gameObject;
		m_LoadingTextObj = gameObject.transform.FindChild("LoadingText").gameObject;
		m_AnimBtnObj = gameObject.transform.FindChild("AnimBtn").gameObject;

		m_LoadingText = m_LoadingTextObj.GetComponent<SpriteText>();
		m_AnimBtn = m_AnimBtnObj.GetComponent<UIButton>();
	}
}
