/*
 * Sets up the ad plugins when the scene starts and turns ad rewards into player currency. Start
 * instantiates the Flurry, AdMob and Tapjoy manager prefabs, adds their ad components, starts the
 * Flurry session and shows an AdMob banner, then clears the AdsSet config flag. The Sucsses*
 * callbacks grant Chocos through AddFreeCoins or Cacaos through AddFreeCacaos. Each grant shows a
 * popup, saves player data, advances the AdView mission and refreshes the coin and cacao UI.
 * m_nAdsEvent gates coin grants: callbacks set it to 1, and AddFreeCoins resets it to 0 after
 * paying.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Managers/AdsManager")]
public class AdsManager : MonoBehaviour
{
	private const int DEFAULT_VIDEO_AD_REWARD_COINS = 10;
	private const int DEFAULT_AD_REWARD_COINS = 10;

	/// <summary>
	/// Resources folder prefix; FindAdsObjects appends a prefab name, e.g. "Prefabs/Ads/" +
	/// "TapjoyPluginPrefab".
	/// </summary>
	private const string Ads_RES_PATH = "Prefabs/Ads/";
	private const string Ads_Admob_Key = "YOUR_ADMOB_AD_UNIT_ID";
	private const string Ads_Admob_TestDeviceKey = "YOUR_ADMOB_TEST_DEVICE_ID";
	private const string Ads_Vungle_Key = "YOUR_VUNGLE_APP_ID";

	private const string Ads_Flurry_Key = "YOUR_FLURRY_API_KEY";
	
	public GameScene 		m_GameScene;
	
	private GameObject		m_FlurryManager;
	private GameObject		m_AdmobManager;
	private GameObject		m_VungleManager;
	private GameObject		m_TapjoyManager;
	
	private ads_Tapjoy		m_Tapjoy;
	private ads_Vungle		m_Vungle;
	private	ads_Admob		m_Admob;
	private 	ads_Flurry		m_Flurry;
	
	/// <summary>
	/// Set to 1 by SucssesAdmob, SucssesVungle and SucssesMetaps; AddFreeCoins pays only while it
	/// is 1 and then sets it back to 0.
	/// </summary>
	public int				m_nAdsEvent = 0;

	
	void Start ()
	{
		FindAdsObjects();
		InitAdsSet();
		// AdsSet starts false each scene; VungleView sets it true and AdsViewEnd clears it.
		DM.Inst.ConfigData.AdsSet = false;
	}
	
	void FindAdsObjects()
	{
		m_FlurryManager = Instantiate( Resources.Load( Ads_RES_PATH + "FlurryAndroidManager")) as GameObject;
		m_AdmobManager = Instantiate( Resources.Load( Ads_RES_PATH + "AdMobAndroidManager")) as GameObject;
		m_TapjoyManager = Instantiate( Resources.Load( Ads_RES_PATH + "TapjoyPluginPrefab")) as GameObject;
		
		// The plugin manager instances become children of this manager's GameObject.
		m_FlurryManager.transform.parent = this.gameObject.transform;
		m_AdmobManager.transform.parent = this.gameObject.transform;
		
		m_TapjoyManager.transform.parent = this.gameObject.transform;

		m_Flurry = this.gameObject.AddComponent<ads_Flurry>();
		m_Admob = this.gameObject.AddComponent<ads_Admob>();
		m_Tapjoy = this.gameObject.AddComponent<ads_Tapjoy>();


		// Gives each ad component a reference to this manager's AdsManager component.
		m_Flurry.m_adsMgr = this.gameObject.GetComponent<AdsManager>();
		m_Admob.m_adsMgr = this.gameObject.GetComponent<AdsManager>();
		m_Tapjoy.m_adsMgr = this.gameObject.GetComponent<AdsManager>();
		
	}

	void InitAdsSet()
	{

		// Runs from Start after FindAdsObjects, so the plugin manager objects already exist when
		// the sessions start.
		FlurryAndroid.onStartSession(Ads_Flurry_Key, true, true);
		AdMobAndroid.init(Ads_Admob_Key);

			LateLoadScene ();

	}



	void LateLoadScene ()
	
	{

			// Creates a smart banner at the bottom center, using the same AdMob key passed to
			// init.
			AdMobAndroid.createBanner (Ads_Admob_Key, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);

	}

	
	public void AdLatteView()
	{
	}
	
	public void FlurryView()
	{
		// Fetches the ad space before displaying it; FlurryViewNext displays the same space
		// without fetching again.
		FlurryAndroid.fetchAdsForSpace("Choco Video Ad", FlurryAdPlacement.FullScreen);
		FlurryAndroid.displayAd( "Choco Video Ad", FlurryAdPlacement.FullScreen, 1000);
		
	}
	
	public void FlurryViewNext()
	{
		FlurryAndroid.displayAd( "Choco Video Ad", FlurryAdPlacement.FullScreen, 1000);
	}

	
	public void VungleView()
	{
		VungleAndroid.displayIncentivizedAdvert( true);
		DM.Inst.ConfigData.AdsSet =true;
	}

	
	public void SucssesAdmob()
	{
		// The flag must be 1 before AddFreeCoins runs, otherwise the 2-coin grant is skipped; the
		// banner is refreshed afterwards.
		m_nAdsEvent = 1;
		AddFreeCoins( 2, true);
		AdMobAndroid.refreshAd();
		
	}
	
	public void SucssesVungle()
	{
		m_nAdsEvent = 1;

		// Grants DEFAULT_VIDEO_AD_REWARD_COINS (10) after setting the gate flag.
		AddFreeCoins(DEFAULT_VIDEO_AD_REWARD_COINS, true);
	}
	
	public void SucssesMetaps( int Choco)
	{
		m_nAdsEvent = 1;
		AddFreeCoins(Choco, true);
	}
	
	// Tapjoy 연동.
	public void SucssesTapjoy( int cacao)
	{
		AddFreeCacaos( cacao, true);
		// 보상 이후 코코아 필요한 만큼 차감하기.
		TapjoyPlugin.SpendTapPoints( cacao);
	}
	
	public void SucssesFlurry(int Choco, string msg)
	{
		// The gate flag is not set here, so these coins are paid only if m_nAdsEvent is already 1.
		AddFreeCoins(Choco, true);
	}
	
	public void SucssesAdLatte( int Choco)
	{
		// A zero amount makes no call.
		if ( Choco != 0 )
		{
			LatteCoins(Choco, true);
		}
	}
	
	public void LatteCoins(int count, bool showConfirmation)
	{
	}
	
	public void AddFreeCacaos( int count, bool showConfirmation)
	{
		// No m_nAdsEvent check here; when showConfirmation is false the balance is left unchanged
		// too.
		if( showConfirmation)
		{
			AlertPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Alert) as AlertPopup;
			popup.SetMessageText( "Thank You!!\n" + count + " Cocoas as a Bonus");
			
			DM.Inst.PlayerData.Cacao += count;
			
			DM.Inst.SavePlayerDataToFile();
			
			m_GameScene.GameUIMgr.UpdateCoinUI();
			DM.Inst.PlayerData.SetMission( (int)Mission.AdView, 1);
			m_GameScene.GameUIMgr.UpdateCoinUI();
			m_GameScene.GameUIMgr.UpdateCacaoUI();
		}
	}
	
	public void AddFreeCoins( int count, bool showConfirmation)
	{
		// Example: SucssesVungle sets the flag to 1 and passes 10, so Coin rises by 10, the file
		// is saved, AdView advances by 1 and the flag returns to 0; a repeat call without setting
		// the flag does nothing.
		if( showConfirmation && m_nAdsEvent == 1)
		{
			AlertPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Alert) as AlertPopup;
			popup.SetMessageText( "Thank You!!\n" + count + " Chocos as a Bonus");
			
			DM.Inst.PlayerData.Coin += count;
			
			DM.Inst.SavePlayerDataToFile();
			
			m_GameScene.GameUIMgr.UpdateCoinUI  ();
			DM.Inst.PlayerData.SetMission( (int)Mission.AdView, 1);
			m_GameScene.GameUIMgr.UpdateCoinUI();
			m_GameScene.GameUIMgr.UpdateCacaoUI();
			m_nAdsEvent = 0;
		}
	}
	
	/// <summary>
	/// Advances the AdView mission and refreshes coins without granting anything.
	/// </summary>
	private void AdsMissionView()
	{
		m_GameScene.GameUIMgr.UpdateCoinUI();
		DM.Inst.PlayerData.SetMission( (int)Mission.AdView, 1);
	}

	
	//광고 정보 리셋하기
	private void AdsViewEnd()
	{
		DM.Inst.ConfigData.AdsSet = false;
	}

	public void AdsRndChoose()
	{
		// Always opens the Tapjoy offers; no random choice is made here.
		m_Tapjoy.TapShowoffers();
	}
}
