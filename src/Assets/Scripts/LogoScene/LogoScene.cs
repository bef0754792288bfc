/*
 * Shows a sequence of logos with fades and then launches the start scene. LoadScene instantiates
 * the UI, loads the logo textures and resets the counters. UpdateScene advances the logo timer
 * until every logo has been shown, then waits for GL.Inst.ResourceLoaded before fading out and
 * launching StartScene.
 */
using UnityEngine;

public class LogoScene : FadableScene {
	const string SCENE_RES_PATH				= "Prefabs/LogoScene/";
	const string SCENE_TEX_PATH				= "Textures/LogoScene/";
	
	const int LOGO_COUNT					= 1;
	const float SHOW_DURATION				= 0.8f;
	
	GameObject		m_UIManager;
	
	GameObject		m_LogoScene;
	GameObject		m_LogoSprite;
	
	Texture2D[] m_LogoTextures;
	
	int				m_CurrLogoIndex;
	float			m_CurrDeltaTime;
	
	bool			m_LaunchNextScene;
	
	public override void LoadScene() {
		base.LoadScene();
		
		this.FindGameObjects();
		this.LoadTextures();
		
		this.m_CurrLogoIndex = 0;
		this.m_CurrDeltaTime = 0f;
		this.m_LaunchNextScene = false;
		
		if (GL.Inst.IsAndroid()) {
			// On Android, cancels any repeating notification through ELANManager.
			ELANManager.CancelRepeatingNotification();
		}
	}
	
	public override void DestroyScene() {
		GameObject.Destroy(this.m_LogoScene);
		base.DestroyScene();
	}
	
	public override void UpdateScene () {
		base.UpdateScene();
		
		if (this.m_CurrLogoIndex < LOGO_COUNT) {
			this.ShowLogoUpdate();
		}
		
		if (this.m_LaunchNextScene
				&& GL.Inst.ResourceLoaded) {
			// The flag is cleared first, so the launch happens only once.
			this.m_LaunchNextScene = false;
			
			this.DoFadeOut();
			
			GL.Inst.SoundMgr.MakeGlobalSoundList();
			GL.Inst.SceneMgr.LaunchScene(SceneType.StartScene,
					FadeOutDuration, false);
		}
	}
	
	void FindGameObjects () {
		this.m_UIManager		= GL.Inst.UIMgrObj;
		
		this.m_LogoScene = Instantiate(
				Resources.Load(SCENE_RES_PATH + "LogoSceneUI")) as GameObject;
		this.m_LogoScene.transform.parent = this.m_UIManager.transform;
		
		this.m_LogoSprite = this.m_LogoScene.transform.FindChild("LogoSprite").gameObject;
	}
	
	void LoadTextures () {
		this.m_LogoTextures = new Texture2D[LOGO_COUNT];
		
		for (int i = 0; i < LOGO_COUNT; i++) {
			this.m_LogoTextures[i] = Resources.Load(
					SCENE_TEX_PATH + string.Format("logo{0:00}", i)) as Texture2D;
		}
	}
	
	void ShowLogoUpdate () {
		// Frames during a fade are skipped, so the display timer counts only time outside fades.
		if (this.IsFadeIn || this.IsFadeOut) return;
		
		this.m_LogoSprite.renderer.material.mainTexture =
				this.m_LogoTextures[this.m_CurrLogoIndex];
		
		// A timer at zero marks a newly shown logo, which starts its fade-in.
		if (this.m_CurrDeltaTime == 0f) {
			this.DoFadeIn();
		}
		
		if (this.m_CurrDeltaTime < SHOW_DURATION) {
			this.m_CurrDeltaTime += Time.deltaTime;
		} else {
			// With LOGO_COUNT set to 1, the first logo to pass 0.8 s sets the launch flag and no
			// fade-out happens here.
			this.m_CurrLogoIndex++;
			this.m_CurrDeltaTime = 0f;
			
			if (this.m_CurrLogoIndex < LOGO_COUNT) {
				this.DoFadeOut();
			} else {
				this.m_LaunchNextScene = true;
			}
		}
	}
}
