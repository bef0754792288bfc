/*
 * A lazily built singleton that holds the game's global GameObjects and manager components, and
 * offers helpers for screen ratios, sprite sizing, platforms and IDs. Reading Inst for the first
 * time creates the instance, which also sets the frame rate, sleep and touch options. Start must
 * run once before anything reads the manager or GameObject properties. It instantiates the GUI
 * prefab, adds the managers as components on one new ManagerScripts object, fits the UI camera and
 * begins loading resources. After Start, the next Update launches the logo scene once, and
 * DoGuestLogin can later swap the network and login managers in place.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class GL
{
	#region Fields
	// Manege static instance based GL class.
	private static GL m_Instance = null;	
	
	// Resources Path
	private const string GLGUI_RES_PATH = "Prefabs/GUI/";

	// Reference Global GameObjects
	private GameObject	m_GUIParentObj;
	private GameObject	m_UIMgrObj;
	private GameObject	m_UICamObj;
	private GameObject	m_LoadingObj;
	private GameObject	m_DebugObj;
	/// <summary>
	/// Host GameObject for all manager components; DoGuestLogin also adds its replacement
	/// components here.
	/// </summary>
	private GameObject	m_MgrScriptsObj;

	// Reference Global Scripts
	private IResourceManager	m_ResourceMgr;
	private SceneManager		m_SceneMgr;
	private PopupManager		m_PopupMgr;
	private EffectManager		m_EffectMgr;
	private SoundManager		m_SoundMgr;
	private CoinGenManager		m_CoinGenMgr;
	private ScoreResetManager	m_ScoreRstMgr;
	private EventManager		m_EventMgr;
	private INetworkManager		m_NetworkMgr;
	private IKakaoManager		m_KakaoMgr;
	private IGoogleInAppManager	m_GoogleInAppMgr;
	private IAppleInAppManager	m_AppleInAppMgr;
	private LoadingUI			m_LoadingUI;
	
	/// <summary>
	/// Set at the end of Start and cleared by the next Update, so each Start leads to exactly one
	/// logo scene launch.
	/// </summary>
	private bool m_StartGame;
	/// <summary>
	/// Cleared by Start and set only by LoadResourceCallBack.
	/// </summary>
	private bool m_ResourceLoaded;	
	#endregion
	
	#region Global Interface

	private GL()
	{
		InitApplication();
	}
	
	// Getting instantiated GL Class.
	public static GL Inst { 
		get { 
			// Construction happens on first read, so InitApplication's settings take effect the
			// first time any code touches GL.Inst.
			if(m_Instance == null) {
				m_Instance = new GL( );
			}
			
			return m_Instance; 	
		} 
	}
	
	public void Start()
	{
		m_StartGame = false;
		m_ResourceLoaded = false;

		// Order matters: FindGameObjects creates the ManagerScripts object that InitManagers adds
		// components to, and finds the loading, debug and camera objects used by the next three
		// steps.
		FindGameObjects();	
		InitManagers();

		InitGlobalUI();
		InitDebugUI();
		
		m_UICamObj.camera.pixelRect = AdjustCameraPixelRect(m_UICamObj.camera);
		
		// ResourceLoaded stays false until the resource manager calls LoadResourceCallBack.
		m_ResourceMgr.LoadResource(LoadResourceCallBack);
		
		m_StartGame = true;
	}
	
	public void Update()
	{
		if(m_StartGame)
		{
			m_StartGame = false;
			GL.Inst.SceneMgr.LaunchScene( SceneType.LogoScene ,0.0f, false );
		}
	}
	
	public void LoadResourceCallBack( bool success )
	{
		// Set to true whatever the value of success, so ResourceLoaded means loading finished, not
		// that it succeeded.
		m_ResourceLoaded = true;
	}

	public bool ResourceLoaded {	get { return	m_ResourceLoaded; }}

	public IResourceManager ResourceMgr {		get { return	m_ResourceMgr; } }
	public SceneManager     SceneMgr {			get { return	m_SceneMgr; } }
	public PopupManager		PopupMgr {			get { return	m_PopupMgr; } }
	public EffectManager			EffectMgr {			get { return	m_EffectMgr; } }
	public SoundManager			SoundMgr {			get { return	m_SoundMgr; } }
	public CoinGenManager			CoinGenMgr {		get { return	m_CoinGenMgr; } }
	public ScoreResetManager		ScoreRstMgr {		get { return	m_ScoreRstMgr; } }
	public EventManager				EventMgr {			get { return	m_EventMgr; } }
	public INetworkManager			NetworkMgr {		get { return	m_NetworkMgr; } }
	public IKakaoManager			KakaoMgr {			get { return	m_KakaoMgr; } }
	public IGoogleInAppManager		GoogleInAppMgr {	get { return	m_GoogleInAppMgr; } }
	public IAppleInAppManager		AppleInAppMgr {		get { return	m_AppleInAppMgr; } }

	public GameObject	GUIParentObj {	get { return m_GUIParentObj; } }
	public GameObject	UIMgrObj {		get { return m_UIMgrObj; } }
	public GameObject	UICamObj {		get { return m_UICamObj; } }

	public LoadingUI	LoadingUI {		get { return m_LoadingUI; } }


	// UI Resolution Ratio...
	public float UIResRatio
	{
		get
		{
			// Width over height of the 480x800 portrait layout, 0.6; the float literal keeps this
			// from being integer division, which would give 0.
			return 480f / 800;
		}
	}
	
	// System Resolution Ratio...
	public float SysResRatio
	{
		get
		{
			// The casts avoid integer division; for example, 720x1280 gives 0.5625.
			return (float)Screen.width / (float)Screen.height;
		}
	}

	// Pixel To UI size Ratio...
	public float PixelToUISizeRatio
	{
		get
		{
			// An orthographic camera sees twice its orthographicSize in world height, so this is
			// the view height in world units; dividing by the 800-pixel layout height gives world
			// units per layout pixel, e.g. orthographicSize 400 gives 1.0.
			float camOrthoSize = UICamObj.camera.orthographicSize;	
			float screenPixelHeight = camOrthoSize  * 2.0f;
			
			return ( screenPixelHeight / 800);
		}
	}

	// Pixel To UI size Ratio...
	public float UISizeToPixelRatio
	{
		get
		{
			// Inverse of PixelToUISizeRatio, e.g. 0.5 becomes 2.0.
			return ( 1.0f / PixelToUISizeRatio );
		}
	}

	public void DebugLog(System.Object obj)
	{
	}

	public void DebugLogWarning(System.Object obj)
	{
	}

	public void DebugLogError(System.Object obj)
	{
	}

	// Non Uniform Scale, Only use for 2D Object...
	public Vector3 Adjust2DRatioScale(bool adjust)
	{
		Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		if( adjust == false )
			return localScale;
				
		// Only screens narrower than the 0.6 layout are scaled up: 720x1280 (0.5625) gives 0.6 /
		// 0.5625 = 1.0667 on X and Y, while 768x1024 (0.75) keeps a scale of 1.
		if( UIResRatio > SysResRatio )
		{
			float XYRatio = UIResRatio / SysResRatio;		// bigger One / smaller One..
			localScale = new Vector3(XYRatio, XYRatio, 1.0f);
		}
	
		return localScale;
	}

	// Non Uniform Scale, Only use for 2D Object...
	public Vector3 Fit2DRatioScale()
	{
		// Stretches X only, by screen ratio over layout ratio, e.g. 0.75 / 0.6 = 1.25 on a
		// 768x1024 screen.
		return ( new Vector3(SysResRatio / UIResRatio, 1.0f, 1.0f) );
	}

	/// <summary>
	/// Shrinks the camera rect to the 0.6 layout aspect and centres it, leaving bars on the two
	/// remaining sides; Start applies this to the UI camera. x and y are measured from zero, not
	/// from the rect's existing origin.
	/// </summary>
	public Rect AdjustCameraPixelRect(Camera renderCam)
	{
		Rect curPixelRect = renderCam.pixelRect;
		float curPixelHeight = curPixelRect.height;
		float curPixelWidth = curPixelRect.width;
		float curScreenRatio = curPixelRect.width / curPixelRect.height;
		
		// The screen is narrower than the layout, so the full width is kept and the height shrinks
		// to width / 0.6; e.g. 720x1280 gives height 1280 * 0.5625 / 0.6 = 1200 and y = 40, a
		// 40-pixel bar at the top and at the bottom.
		if( UIResRatio > curScreenRatio )
		{
			curPixelRect.height = (curPixelHeight * curScreenRatio) / UIResRatio; 
			curPixelRect.y = ( curPixelHeight - curPixelRect.height ) / 2.0f;
	
			
			// Height times width/height, which is the original width.
			curPixelRect.width = curPixelHeight * curScreenRatio;
			curPixelRect.x = 0;
		}
		else 
		{			
			// The screen is as wide as the layout or wider, so the full height is kept and the
			// width shrinks to height * 0.6; e.g. 768x1024 (0.75) gives width 768 * 0.6 / 0.75 =
			// 614.4 and x = 76.8.
			curPixelRect.width = (curPixelWidth * UIResRatio) / curScreenRatio; 
			curPixelRect.x = ( curPixelWidth - curPixelRect.width ) / 2.0f;
			
			
			// Width divided by width/height, which is the original height.
			curPixelRect.height = curPixelWidth / curScreenRatio;
			curPixelRect.y = 0;
		}	
		
		return curPixelRect;
	}
	
	/// <summary>
	/// Fits the texture inside the sprite's current box while keeping the texture's aspect: first
	/// it matches heights, then, if the width overflows, it matches widths instead.
	/// </summary>
	public void FitSpriteToImage(SimpleSprite sprite, Texture2D tex)
	{
		float spriteOrigSizeX = sprite.width;
		float spriteOrigSizeY = sprite.height;
		
		float texSizeX = tex.width * this.PixelToUISizeRatio;
		float texSizeY = tex.height * this.PixelToUISizeRatio;
		
		// Example: a 100x100 sprite and a texture measuring 200x100 in UI units. Matching the
		// height keeps 200x100, the width overflows, so the second step scales by 100 / 200 = 0.5
		// to give 100x50.
		float sizeRatio = spriteOrigSizeY / texSizeY;
		
		texSizeY = spriteOrigSizeY;
		texSizeX = texSizeX * sizeRatio;

		if( texSizeX  > spriteOrigSizeX)
		{
			sizeRatio = spriteOrigSizeX / texSizeX;
			
			texSizeX = spriteOrigSizeX;
			texSizeY = texSizeY * sizeRatio;
		}

		sprite.SetSize(texSizeX, texSizeY);
		// The full 0..1 UV range shows the whole texture.
		sprite.SetUVs(new Rect(0, 0, 1, 1));
		sprite.renderer.material.mainTexture = tex;

	}

	
	public void SetSpriteToImage(SimpleSprite sprite, Texture2D tex)
	{
		// Unlike FitSpriteToImage, this sizes the sprite to the texture's own pixel size converted
		// to UI units, ignoring the sprite's previous size.
		float texSizeX = tex.width * this.PixelToUISizeRatio;
		float texSizeY = tex.height * this.PixelToUISizeRatio;
		
		sprite.SetSize(texSizeX, texSizeY);
		sprite.SetUVs(new Rect(0, 0, 1, 1)); // set the texture UV's for uniform textures, the (0,0) and (1,1) should be the corner UV's of your atlased texture. 
		sprite.renderer.material.mainTexture = tex;
	}

	public void SetScrollKnobSize(UIScrollList listControl, UISlider slider)
	{
		float unviewableArea = listControl.UnviewableArea;
		
		// With no hidden area there is nothing to scroll, so the knob shrinks to zero size;
		// otherwise it is restored to the slider's configured knobSize.
		if( unviewableArea <= 0.0f )
		{
			slider.GetKnob().SetSize(0, 0);
		}
		else
		{
			slider.GetKnob().SetSize(slider.knobSize.x, slider.knobSize.y);			
		}
	}

	#endregion
	
	#region Global Utilities
	
	public void Vibrate()
	{
		// Vibrates only when the device supports it and the player's VIBOn setting is on.
		if( SystemInfo.supportsVibration == true )
		{
			if(DM.Inst.ConfigData.VIBOn == true)
			{
				Handheld.Vibrate();
			}
		}
	}
	
	public bool IsAndroid()
	{
		if( Application.platform == RuntimePlatform.Android)
			return true;
		
		return false;
	}
	
	public bool IsIPhone()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer)
			return true;
		
		return false;
	}
	
	// Platform Login Supports...
	public bool IsGuestLoginSupport()
	{
		// Guest login is offered only on iPhone.
		if(IsIPhone())		return true;
		return false;
	}
	
	
	// DO Guest Login...
	public void DoGuestLogin()
	{
		// The fields are reassigned, so later reads of KakaoMgr and NetworkMgr return the guest
		// components. References that callers took earlier still point at the old ones.
		m_KakaoMgr.DestroySelf();
		m_KakaoMgr = m_MgrScriptsObj.AddComponent<GuestKakaoManager>();
		
		m_NetworkMgr.DestroySelf();
		m_NetworkMgr = m_MgrScriptsObj.AddComponent<GuestNetworkManager>();
	}
	
	
	// Market Type...
	public MarketType GetMarKetType()
	{
		MarketType res = MarketType.Google;
		
		// Apple on iPhone; Google on every other platform, including the editor.
		if(IsIPhone())		res = MarketType.Apple;
		else				res = MarketType.Google;
		
		return res;
	}
	
	// Client Version..
	public string GetClientVersion()
	{
		string res = "Ver.1.0.2";
		
		if(IsIPhone())		res = "Ver.1.0.2";
		
		return res;
	}
	
	
	// Handling URL
	public void GoURL(string url)
	{
		Application.OpenURL(url);
	}

	public void ShowInGameDebugUI(GameScene gameScene, bool show)
	{
	}

	public int GetUniqueUserID()
	{
		string uidFileName = "ChocoDozerUserID";
		System.Random ranNum = new System.Random();
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
		
		// A candidate ID built from seconds since epochStart, plus Time.time in microseconds, plus
		// a random number below 10^9, reduced modulo int.MaxValue. E.g. 1,400,000,000 + 2,500,000
		// + 700,000,000 = 2,102,500,000 is kept, while a sum of 2,200,000,000 becomes 52,516,353.
		int uid = (int)((System.Convert.ToInt64(timestamp) + System.Convert.ToInt64( Time.time * 1000000) + System.Convert.ToInt64(ranNum.Next(1000000000) )) % int.MaxValue);
		uid = Mathf.Abs(uid);
		
		// The candidate is kept only when uid.dat does not exist yet; then it is serialized to the
		// file. Once the file exists, its stored value replaces the candidate, so the ID stays
		// stable across calls.
		if(System.IO.File.Exists(Application.persistentDataPath + "/uid.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			byte[] data = File.ReadAllBytes(Application.persistentDataPath+ "/uid.dat");
			// A file that does not match the encoded Int32 layout makes this method throw a
			// SerializationException.
			uid = ReadStoredUserID(bf, data);
		}
		else
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream fs = File.Create(Application.persistentDataPath + "/uid.dat");
			bf.Serialize(fs, uid);
			fs.Close();
		}
			
		return uid;
	}
	
	
	

	public string GetUniqueID(){
		

		string key = "ChocoDeviceID";
		string uniqueID = string.Empty;
        
        // Generated once per device and stored in PlayerPrefs; later calls return the stored
        // string.
        if(!PlayerPrefs.HasKey(key)) {
			
				uniqueID = "A"; // Prefix.. don't change
				System.Random ranNum = new System.Random();
				System.DateTime epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
				double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
        	
				// The format is A-<seconds in hex>-<random in hex>; e.g. 1000 seconds and a random
				// value of 255 give A-3E8-FF.
				uniqueID = uniqueID + "-" + string.Format ("{0:X}", System.Convert.ToInt32(timestamp) ) + "-" + string.Format ("{0:X}", ranNum.Next(1000000000) );
	            Debug.Log ("Generated Unique ID: " + uniqueID);
	            PlayerPrefs.SetString(key, uniqueID);
	            PlayerPrefs.Save();
			
			
        } else {
			uniqueID = PlayerPrefs.GetString(key);   
        }
		
		return uniqueID;
	}

	#endregion
	
	#region Global Private Methods
	// Accepts only the byte layout of a serialized Int32; bytes that do not depend on the value must match.
	private static int ReadStoredUserID(BinaryFormatter bf, byte[] data)
	{
		// Serializes 0 and -1 to find the bytes that depend on the value: 0 has every bit clear
		// and -1 every bit set, so any position where the two encodings agree cannot depend on the
		// value.
		MemoryStream zeroStream = new MemoryStream();
		bf.Serialize(zeroStream, 0);
		MemoryStream onesStream = new MemoryStream();
		bf.Serialize(onesStream, -1);
		byte[] zero = zeroStream.ToArray();
		byte[] ones = onesStream.ToArray();
		
		// The data must be exactly as long as an encoded Int32.
		if(data.Length != zero.Length || ones.Length != zero.Length)
			throw new System.Runtime.Serialization.SerializationException("Unexpected user id data.");
		
		for(int i = 0; i < zero.Length; i++)
		{
			// Each value-independent byte must match; bytes that differ between 0 and -1 may hold
			// anything.
			if(zero[i] == ones[i] && data[i] != zero[i])
				throw new System.Runtime.Serialization.SerializationException("Unexpected user id data.");
		}
		
		// Deserialization runs only after all the byte checks have passed.
		return (int)bf.Deserialize(new MemoryStream(data));
	}
	
	private void InitApplication()
	{
		// Caps the frame rate at 30, keeps the screen from dimming, and tracks a single touch.
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = false;
	}
	
	private void FindGameObjects()
	{
		// Instantiates the GUI Parent prefab from Resources and finds its children by exact name;
		// if a child is renamed, FindChild returns null and reading .gameObject throws.
		m_GUIParentObj =  Object.Instantiate( Resources.Load( GLGUI_RES_PATH + "GUI Parent" ) ) as GameObject;
		
		m_UIMgrObj =  m_GUIParentObj.transform.FindChild("UI Manager").gameObject;
		m_UICamObj = m_GUIParentObj.transform.FindChild("UI Camera").gameObject;

		m_LoadingObj = m_UIMgrObj.transform.FindChild("LoadingUI").gameObject;
		m_DebugObj = m_UIMgrObj.transform.FindChild("DebugUI").gameObject;

		m_MgrScriptsObj = new GameObject("ManagerScripts");
		// A GameObject named GlobalScripts must already exist in the scene, because the result of
		// GameObject.Find is used without a check.
		m_MgrScriptsObj.transform.parent = GameObject.Find("GlobalScripts").transform;
	}
	
	private void InitManagers()
	{
		DM.Inst.Create();
		
		m_ResourceMgr = m_MgrScriptsObj.AddComponent<PackageResManager>();
		m_SoundMgr = m_MgrScriptsObj.AddComponent<SoundManager>();
		m_SceneMgr = m_MgrScriptsObj.AddComponent<SceneManager>();
		m_PopupMgr = m_MgrScriptsObj.AddComponent<PopupManager>();
		m_EffectMgr = m_MgrScriptsObj.AddComponent<EffectManager>();
		m_CoinGenMgr = m_MgrScriptsObj.AddComponent<CoinGenManager>();
		m_ScoreRstMgr = m_MgrScriptsObj.AddComponent<ScoreResetManager>();
		m_EventMgr = m_MgrScriptsObj.AddComponent<EventManager>();
		// A null or empty server URL selects the dummy network manager.
		if( string.IsNullOrEmpty( StartScene.CONFIG_SERVER_URL ) )
			m_NetworkMgr = m_MgrScriptsObj.AddComponent<DummyNetworkManager>();
		else
			m_NetworkMgr = m_MgrScriptsObj.AddComponent<WWWNetworkManager>();
		
		// DummyKakaoManager is chosen on every branch. The real Google billing manager is used
		// only on Android and the real Apple one only on iPhone, with dummies filling the other
		// slot.
		if( IsAndroid() )
		{
			m_KakaoMgr = m_MgrScriptsObj.AddComponent<DummyKakaoManager>();
			m_GoogleInAppMgr = m_MgrScriptsObj.AddComponent<AndroidGoogleInAppManager>();
			m_AppleInAppMgr = m_MgrScriptsObj.AddComponent<DummyAppleInAppManager>();
		}
		else if( IsIPhone() )
		{
			m_KakaoMgr = m_MgrScriptsObj.AddComponent<DummyKakaoManager>();
			m_AppleInAppMgr = m_MgrScriptsObj.AddComponent<iOSAppleInAppManager>();
			m_GoogleInAppMgr = m_MgrScriptsObj.AddComponent<DummyGoogleInAppManager>();
		}
		else
		{
			m_KakaoMgr = m_MgrScriptsObj.AddComponent<DummyKakaoManager>();
			m_GoogleInAppMgr = m_MgrScriptsObj.AddComponent<DummyGoogleInAppManager>();
			m_AppleInAppMgr = m_MgrScriptsObj.AddComponent<DummyAppleInAppManager>();
		}
		
		// Both billing managers are initialized, including dummies; on iPhone this is where
		// iOSAppleInAppManager creates its StoreKitManager and hooks its events.
		m_GoogleInAppMgr.Init();
		m_AppleInAppMgr.Init();
	}
	
	private void InitGlobalUI()
	{
		m_LoadingUI = m_LoadingObj.AddComponent<LoadingUI>();
	}
	
	private void InitDebugUI()
	{
		// The debug UI starts hidden, together with all its children.
		m_DebugObj.SetActiveRecursively(false);
	}
	#endregion
}
