/*
 * Shows the shake-item count and a star particle effect, and routes the shake button to
 * GameScene.UseShakeItem. Setting Shake updates both the text and the particle state.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/UI/ShakeUI")]
public class ShakeUI : MonoBehaviour {
	public GameScene m_GameScene;
	
	private GameObject		m_ShakeTextObj;
	private GameObject		m_ShakeBtnObj;
	private GameObject		m_StarParticleObj;
	
	private SpriteText		m_ShakeTextCtrl;
	private ParticleSystem	m_StarParticle;
	
	void Start () {
		FindGameObjects();
	}
	
	void Update () {
	}
	
	public int Shake {
		set {
			// Values above 99 are shown as 99; for example, 150 shows "99". The clamped value also
			// decides the particles.
			value = (value > 99) ? 99 : value;
			m_ShakeTextCtrl.Text = value.ToString();
			
			ChkShake(value);
		}
	}
	
	private void FindGameObjects () {
		this.m_ShakeTextObj			= this.gameObject.transform.FindChild("ShakeText").gameObject;
		this.m_ShakeBtnObj			= this.gameObject.transform.FindChild("ShakeBtn").gameObject;
		this.m_StarParticleObj		= this.m_ShakeBtnObj.transform.FindChild("StarParticle").gameObject;
		
		this.m_ShakeTextCtrl		= this.m_ShakeTextObj.GetComponent<SpriteText>();
		
		this.m_ShakeBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.m_GameScene.UseShakeItem;
		
		this.m_StarParticle			= this.m_StarParticleObj.GetComponent<ParticleSystem>();
	}
	
	private void ChkShake (int Count) {
		// Particles stop only at exactly 0, so any other count, negative included, plays them.
		if (Count == 0) {
			this.m_StarParticle.Stop();
		} else {
			this.m_StarParticle.Play();
		}
	}
}
