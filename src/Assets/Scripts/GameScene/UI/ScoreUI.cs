/*
 * Animates a score display toward a target value. Setting Score only stores the target. Update
 * calls UpdateScore on each frame while the shown score differs from the target, and that method
 * interpolates linearly over half a second.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/UI/ScoreUI")]
public class ScoreUI : MonoBehaviour {
	private const string	SCORE_FORMAT_STRING = "{0:0}";
	private const float		SCORE_UPDATE_DURATION = 0.5f;
	
	private GameObject		m_ScoreTextObj;
	private SpriteText		m_ScoreTextCtrl;
	
	private int				m_CurrentScore;
	private int				m_UpdateScore;
	private float			m_UpdateDeltaTime;
	

	void Start () {
		FindGameObjects();
		
		this.m_CurrentScore = 0;
		this.m_UpdateScore = 0;
		this.m_UpdateDeltaTime = 0f;
		this.m_ScoreTextCtrl.Text = string.Format(SCORE_FORMAT_STRING, 0);
	}
	
	void Update () {
		if (this.m_CurrentScore != this.m_UpdateScore) {
			UpdateScore();
		}
	}
	
	public int Score {
		set {
			this.m_UpdateScore = value;
		}
	}
	
	private void FindGameObjects () {
		this.m_ScoreTextObj			= this.gameObject.transform.FindChild("ScoreText").gameObject;
		
		this.m_ScoreTextCtrl		= this.m_ScoreTextObj.GetComponent<SpriteText>();
	}
	
	private void UpdateScore () {
		// A target of 0 is applied at once, without animation.
		if (this.m_UpdateScore == 0) {
			this.m_UpdateDeltaTime = 0f;
			this.m_CurrentScore = this.m_UpdateScore;
			this.m_ScoreTextCtrl.Text = string.Format(SCORE_FORMAT_STRING, this.m_CurrentScore);
			
			return;
		}
		
		// m_CurrentScore stays fixed until the animation ends, so this range is measured from the
		// start value. From 100 to 300, after 0.25 s the display shows 100 + (int)(200 × 0.5) =
		// 200.
		int _ScoreRange = this.m_UpdateScore - this.m_CurrentScore;
		int _UpdateScore = 0;
		
		this.m_UpdateDeltaTime += Time.deltaTime;
		if (this.m_UpdateDeltaTime < SCORE_UPDATE_DURATION) {
			_UpdateScore = this.m_CurrentScore +
					(int) (_ScoreRange * this.m_UpdateDeltaTime / SCORE_UPDATE_DURATION);
			this.m_ScoreTextCtrl.Text = string.Format(SCORE_FORMAT_STRING, _UpdateScore);
			
		} else {
			// Once the duration elapses, the timer resets and the target becomes the current
			// score, which stops further Update calls.
			this.m_UpdateDeltaTime = 0f;
			this.m_CurrentScore = this.m_UpdateScore;
			this.m_ScoreTextCtrl.Text = string.Format(SCORE_FORMAT_STRING, this.m_CurrentScore);
		}
	}
}
