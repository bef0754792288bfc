/*
 * Runs the in-game scene for the coin-dropping game. LoadScene instantiates the scene, UI and ads
 * prefabs, attaches GameUIManager, GameManager and AdsManager to them, and puts theme textures
 * onto shared materials. LateLoadScene then resets per-session flags, registers the coin-generator
 * callbacks and fades in. UpdateScene drives three frame-based timers: heart time, a delayed
 * mission reward popup and the bomb countdown. The public Dele and CallBack methods are handed to
 * popups, managers and network calls; they change DM.Inst.PlayerData and then refresh the UI
 * through m_GameUIMgr. Leaving the scene chains an in-game data save, a player data save and only
 * then the scene launch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 씬을 구성하는 클래스.
/// </summary>
public class GameScene : FadableScene 
{
    //------------------------------------
    #region 상수
    
    //------------------------------------
    private const string MSG_KAKAOSTORY_SUCCESS = "카카오스토리에 포스팅하였습니다.";
    /// <summary>
    /// KakaoStoryCallBack picks this text or the success text above from the status check,
    /// replacing whatever message the check returned.
    /// </summary>
    private const string MSG_KAKAOSTORY_FAIL = "카카오스토리에 포스팅하지 못했습니다.";
    /// <summary>
    /// ShowKakaoStory shows this in an alert when NetworkMgr reports no network, instead of
    /// starting a capture.
    /// </summary>
    private const string MSG_NETWORK_FAIL = "Network Connect is fail.";
    
    //------------------------------------
    //-- 폴더 경로
    private const string SCENE_RES_PATH = "Prefabs/GameScene/";

    //-- 테마 텍스쳐 폴더 경로
    private const string THEME_MTRL_PATH = "Materials/Theme/{0}";
    
    //-- 테마 텍스쳐 경로
    private const string THEME_TEX_PATH = "Textures/Theme/{0}/{1}/{2}";

    #endregion 상수

    //------------------------------------
    #region 멤버 변수

    //------------------------------------
    //-- AdsManager 오브젝트
    public GameObject m_AdsManager = null;

    //-- UIManager 오브젝트
    private GameObject m_UIManager = null;
    
    //-- GameScene 오브젝트
    private GameObject m_GameScene = null;
    
    //-- GameSceneUI 오브젝트
    private GameObject m_GameSceneUI = null;

    //-- 메인 월드를 랜더하는 메인 카메라
    private Camera m_RenderCam = null;

    //-- 광고 메니져 래퍼런스
    private AdsManager m_adsMgr = null;


    //-- 게임 씬 UI 관리자
    private GameUIManager m_GameUIMgr = null;
    
    //-- 게임 씬 관리자
    private GameManager m_GameMgr = null;

    //============================================
    //-- 하트타임.
    //============================================
    
    //-- 하트타임용 친구 데이터
    private FriendData m_HeartTimeFriend = null;
    
    //-- 하트타임 유무
    private bool m_IsHeartTime = false;
    
    //-- 하트타입 종료 델리게이트가 불렸는지 여부
    private bool m_HeartTimeEndDeleCalled = false;
    
    //-- 하트타입 스코어 전송 콜백이 불렸는지 여부
    private bool m_SendHeartScoreCBCalled = false;
    
    //-- 하트타입 스코어 실패시 되돌릴 스코어
    private int m_RevertHeartScore = 0;
    
    //-- 하트타입 스코어 전송 콜백 정보
    private SendHeartScoreCBData m_SendHeartScoreCBData = null;

    //============================================
    //-- 씬 종료용 변수
    //============================================
    //-- 넥스트 씬
    private SceneType m_NextSceneOnQuitGame = SceneType.None;
    
    //-- 다음 씬 재로딩 유무
    private bool m_ReLoadOnQuitGame = false;
    
    //-- 게임씬 종료 유무
    private bool m_IsQuitGame = false;
    //============================================

    //-- 레벨업 효과 진행중 코코아 증가 작동 유무
    private bool m_IsLevelUpIngCacao = false;
    
    //-- 레벨업 효과 진행중 코코 채움 증가 작동 유무
    private bool m_IsLevelUpIngCoin = false;


    //============================================
    //-- 카카오스토리 관련
    //============================================
    //-- 카카오스토리 포스팅중
    private bool m_IsKakaoStoryPosting = false;

    public int m_BoxEfChk;

    //============================================
    //-- 미션 관련
    //============================================
    //-- 미션
    bool m_bMission = false;
    /// <summary>
    /// Seconds summed by UpdateMissionPopup while m_bMission is set. It is reset to zero when the
    /// reward popup opens, so each completed mission waits its own full delay.
    /// </summary>
    float m_UpdateDeltaTime;
    /// <summary>
    /// Set by UpdateMissionFX. It indexes m_MissionStr, so it must stay below that array's 14
    /// entries or the format call in UpdateMissionPopup throws.
    /// </summary>
    int m_nMissionIdx;
    int m_nMissionCnt;
    /// <summary>
    /// UpdateMissionPopup adds one to this value to form the RewardGiftType of the popup.
    /// </summary>
    int m_nMissionType;
    int m_nMissionGiftCnt;
    /// <summary>
    /// Stored by UpdateMissionFX, but unlike the other mission fields it is not cleared after the
    /// reward popup is shown.
    /// </summary>
    int m_nMissionGrade;
    
    //============================================
    //-- 폭탄
    //============================================
    //-- 드랍 유무
    public bool m_BombSet = false;

    //-- 미션 텍스트
    string[] m_MissionStr =
        {
            //-- 레벨업 / 레벨

            "Level up {0} Complete.",

            //-- 코초파편

             "Use chocho chip {0} Complete.",
            
            //-- 코초

            "Score choco {0} Complete.",
            
             "Faile to score choco {0} Complete.",
            

            //-- 황금 코초

             "Score special coin {0} Complete.",
            
             "Fail to score special coin {0} Complete.",
            

            //-- 수집품(낱개)
             "Score collection item {0} Complete.",
            
            "Fail to score collection item {0} Complete.",
            

            //-- 수집품(세트)
            "Complete collection items {0} Complete.",
            

            //-- 코초 상자

             "Score choco box {0} Complete.",
            
             "Fail to score choco box {0} Complete.",
            

            //-- 셰이크
             "Use Shake {0} Complete.",
            

            //-- 광고 보기
            "See Ad {0} Complete.",
            

            //-- 콤보
            "Do combo {0}  Complete.",
        };

    /// <summary>
	/// 씬 서비스를 시작.
	/// </summary>
    public override void LoadScene()
    {
		// The loading overlay stays visible through both load phases and is hidden near the end of
		// LateLoadScene.
		GL.Inst.LoadingUI.Show( true );

        base.LoadScene();

        LoadThemeTextures();
        
        // Must run before the three Init calls, because each one attaches its component to an
        // object instantiated here. The UI manager is created before the game manager, and the ads
        // manager is created last.
        FindGameObjects();
        InitGameUIManager();
        InitGameManager();
		InitAdsManager();
        
        // m_RenderCam is only available after FindGameObjects has found the MainCamera child of
        // the instantiated scene prefab.
        m_RenderCam.pixelRect = GL.Inst.AdjustCameraPixelRect( m_RenderCam );

        //-- 인게임 디버그 UI 표시.
        GL.Inst.ShowInGameDebugUI( this, true );
    }

	/// <summary>
	/// 로딩씬 서비스를 정리. (실제로 화면에서 보이지 않아야 함)
	/// </summary>
	public override void LateLoadScene()
	{
		base.LateLoadScene();

        // Every heart-time, quit, level-up, posting and bomb flag is reset here, so a reload
        // carries no leftover state from an earlier session. m_SendHeartScoreCBData and the
        // mission fields are not touched.
        m_HeartTimeFriend = null;
        m_IsHeartTime = false;
        m_HeartTimeEndDeleCalled = false;
        m_SendHeartScoreCBCalled = false;
        m_RevertHeartScore = 0;

        m_NextSceneOnQuitGame = SceneType.None;
        m_ReLoadOnQuitGame = false;
        m_IsQuitGame = false;

        m_IsLevelUpIngCacao = false;
        m_IsLevelUpIngCoin = false;
        
        m_IsKakaoStoryPosting = false;

        m_BombSet = false;

        //-- 하트타임 시작 버튼 누를수 없도록.
        m_GameUIMgr.SetHeartTimeUI( m_IsHeartTime );
        
        //-- 코인 생성 관련 리모트 이벤트 초기화
        GL.Inst.CoinGenMgr.SetRemainTimeDelegate( CoinGenRemainTimeDele );
        // These two delegates are registered here and cleared in DestroyScene, so the generator
        // only reports to the live scene's UI.
        GL.Inst.CoinGenMgr.SetCoinGenDelegate( CoinGenDele );

        SetUIData();

        // Runs after SetUIData, so the board is spawned once the UI already shows the saved
        // counts.
        m_GameMgr.SpawnInitialData();

        //-- BGM사운드를 재생.
        GL.Inst.SoundMgr.PlaySound( PlayType.Loop, GameSceneSound.BGMGameScene );

		GL.Inst.LoadingUI.Show( false );

		// OnFadeInEnd calls SetUIData again when the fade finishes, so the UI is refreshed both
		// before and after fading in.
		DoFadeIn();

        // A bomb object left over under the name Bomb(Clone) is destroyed. Its timer is then
        // restarted at a random 45 to 60 seconds and one new bomb is dropped, with m_BombSet true
        // so UpdateScene counts it down.
        if(GameObject.Find("Bomb(Clone)"))
        {
            Destroy(GameObject.Find("Bomb(Clone)"));
            DM.Inst.PlayerData.BombDeltaTime = 0.0f;
            m_BombSet = false;
            if(!m_BombSet)
            {
                DM.Inst.PlayerData.BombDeltaTime = UnityEngine.Random.Range(45.0f, 60.0f);
                m_BombSet = true;
                GameMgr.DropChocoBomb(1);
            }
        }
	}

	/// <summary>
	/// 씬 서비스중 프레임마다 갱신해야 할 업무를 수행.
	/// </summary>
	public override void UpdateScene()
	{
		base.UpdateScene();

        //-- 하트타임 진행.
        if( m_IsHeartTime )
        {
            // Advances the heart timer each frame. The timer pauses while any popup is open.
            UpdateHeartTime();
        }


        //-- 하트타임 종료 처리.
        if( m_HeartTimeEndDeleCalled && m_SendHeartScoreCBCalled )
        {
            // Heart time is finished only when both the end notice and the server score callback
            // have arrived, whichever comes first. StopHeartTime sets both flags at once.
            CheckSendingHeartScore();
        }

        //-- 미션 보상 팝업 처리.
        if( m_bMission )
        {
            // Counts down to the reward popup for the mission announced by UpdateMissionFX.
            UpdateMissionPopup();
        }

        if( m_BombSet == true )
        {
            // Counts the bomb timer down until it drops below zero, which clears m_BombSet and
            // stops these calls.
            UpdateBombTime();
        }
	}

	/// <summary>
	/// 씬 서비스를 종료.
	/// </summary>
	public override void DestroyScene()
	{
        //-- 이펙트용 관련 클리어
        GL.Inst.EffectMgr.DestroyAllEffects();
        // Clearing both delegates stops the shared coin generator from calling UI methods of a
        // scene being torn down.
        GL.Inst.CoinGenMgr.ClearRemainTimeDelegate();
        GL.Inst.CoinGenMgr.ClearCoinGenDelegate();

        //-- 하트타임 필요시 정리.
        if( IsHeartTime )
            StopHeartTime();

        // Materials are shared assets, so their mainTexture references are set to null before the
        // scene objects go away.
        UnloadThemeTextures();

		Destroy( m_GameSceneUI );
		// AdsObj is parented to m_GameScene in FindGameObjects, so destroying the scene root also
		// removes the ads object.
		Destroy( m_GameScene );

        base .DestroyScene();

        //-- 인게임 디버그 UI 제거.
        GL.Inst.ShowInGameDebugUI( this, false );
    }


    /// <summary>
    /// Reapplies theme textures and refreshes every UI element without instantiating anything. This
    /// lets a changed theme show up in the running scene.
    /// </summary>
    public void ReLoadScene()
    {
        LoadThemeTextures();

        m_GameUIMgr.UpdateAllUIs();
    }

    #region -- FadableScene Override 메소드.

    public override void OnApplicationPause( bool pause )
	{
        if( true == pause )
        {
            // Level-up rewards still waiting on their effects are granted here before saving, so a
            // pause during the effects does not lose them.
            CheckLevelUpData();
            
            //-- 유저 데이터 세이브.
            DM.Inst.SavePlayerDataToFile();
            DM.Inst.ConfigData.LocalSavedMyInfo = true;

            // When QuitGameScene has already run, it has saved the runtime data and set
            // m_IsQuitGame. This save is then skipped.
            if( false == m_IsQuitGame )
            {
                //-- 게임 런타임 데이터 갱신.
                m_GameMgr.SaveRuntimeData();
            }

            //-- 인게임 런타임 데이터 세이브.
            DM.Inst.SaveInGameDataToFile( DM.Inst.PlayerData.ID, DM.Inst.PlayerData.InGameData );
            DM.Inst.ConfigData.LocalSavedGameData = true;

            //-- 코인 생성 중지.
            GL.Inst.CoinGenMgr.StopGenerator();

            //============================================
            // Local Push
            //============================================
            
            if( GL.Inst.IsAndroid() )
            {
                // 코인이 꽉 찼는지 확인한다.
                if( DM.Inst.PlayerData.Coin >= DM.Inst.PlayerData.CheckCoinMax() )
                {
                    // When coins are at or above the cap, the repeating notification is scheduled
                    // with 97200 passed as both of its numeric arguments.
                    ELANManager.ScheduleRepeatingNotification( "ChocoDozer", "Your Chocos are melting!  Come back for sweet treats!", 97200, 97200 );
                }
                else
                {
                    // 코인 갯수
                    int coinCount = DM.Inst.PlayerData.CheckCoinMax() - DM.Inst.PlayerData.Coin;
                    // 코인 꽉찰 시간.(초)
                    int nearTime = (coinCount + 1) * (int)DM.Inst.PlayerData.CheckCoinRegenTime();
                    
                    ELANManager.SendNotification( "ChocoDozer", "Your Chocos are fully recharged and ready to drop!", nearTime );
                }
            }
        }
		else
		{
            // On resume, memory is collected first, then any bomb is reset as in LateLoadScene,
            // then offline coins are added and the coin UI refreshed.
            GCManager();
            
            if(GameObject.Find("Bomb(Clone)"))
            {
                Destroy(GameObject.Find("Bomb(Clone)"));
                DM.Inst.PlayerData.BombDeltaTime = 0.0f;
                m_BombSet = false;
                if(!m_BombSet)
                {
                    DM.Inst.PlayerData.BombDeltaTime = UnityEngine.Random.Range(45.0f, 60.0f);
                    m_BombSet = true;
                    GameMgr.DropChocoBomb(1);
                }
            }
             
            GL.Inst.CoinGenMgr.GenerateOfflineCoin();

            //-- 코인 생성 시작.
            GL.Inst.CoinGenMgr.StartGenerator();


            m_GameUIMgr.UpdateCoinUI();
		}
    }

    /// <summary>
    /// Forces a full garbage collection and blocks until pending finalizers have run, so each call
    /// can stall the frame.
    /// </summary>
    public void GCManager()
    {
        long mem = System.GC.GetTotalMemory( false );

         //-- 가비지콜렉팅
         System.GC.Collect();
         System.GC.WaitForPendingFinalizers();
    }

    /// <summary>
    /// Saves player data, runtime data and in-game data directly. Unlike the pause path, it does
    /// not apply pending level-up rewards or check m_IsQuitGame.
    /// </summary>
    public override void OnApplicationQuit()
    {
        DM.Inst.SavePlayerDataToFile();
        m_GameMgr.SaveRuntimeData();
        DM.Inst.SaveInGameDataToFile( DM.Inst.PlayerData.ID, DM.Inst.PlayerData.InGameData );
 
        // 앱의 종료에는 임시 코드로 푸시 메시지를 보낸다.
        if( GL.Inst.IsAndroid() )
        {
            // 코인이 꽉 찼는지 확인한다.
            if( DM.Inst.PlayerData.Coin >= DM.Inst.PlayerData.CheckCoinMax() )
            {
                // The same notification choice as the pause branch: a repeating message when coins
                // are full, otherwise a single message timed to when the coins refill.
                ELANManager.ScheduleRepeatingNotification( "ChocoDozer", "Your Chocos are melting!  Come back for sweet treats!", 97200, 97200 );
            }
            else
            {
                // 코인 갯수
                int coinCount = DM.Inst.PlayerData.CheckCoinMax() - DM.Inst.PlayerData.Coin;
                // 코인 꽉찰 시간.(초)
                int nearTime = (coinCount + 1) * (int)DM.Inst.PlayerData.CheckCoinRegenTime();

                ELANManager.SendNotification( "ChocoDozer", "Your Chocos are fully recharged and ready to drop!”", nearTime );
            }
        }

    }
    #endregion -- FadableScene Override 메소드.


    #region 이벤트 처리.

    /// <summary>
    /// Called by the coin generator with the time left until the next coin, and passed straight to
    /// the coin timer UI.
    /// </summary>
    public void CoinGenRemainTimeDele( float remainTime )
    {
        m_GameUIMgr.UpdateCoinTimeUI( remainTime );
    }

    public void CoinGenDele()
    {
        m_GameUIMgr.UpdateCoinUI();
    }

    public void CacaoShopDele()
    {
        m_GameUIMgr.UpdateCacaoUI();
    }

    /// <summary>
    /// Given to the choco shop popup, which can change both currencies, so both UIs are refreshed.
    /// </summary>
    public void ChocoShopDele()
    {
        m_GameUIMgr.UpdateCacaoUI();
        m_GameUIMgr.UpdateCoinUI();
    }

    /// <summary>
    /// Given to the item shop popup; purchases spend the premium currency and add shake items, so
    /// those two UIs are refreshed.
    /// </summary>
    public void ItemShopDele()
    {
        m_GameUIMgr.UpdateCacaoUI();
        m_GameUIMgr.UpdateShakeUI();
    }

    /// <summary>
    /// Given to the collection popup as its use delegate; the chosen collection is handed to
    /// GameManager.
    /// </summary>
    public void CollectionPopupDele( CollectionData usingData )
    {
        m_GameMgr.UseCollection( usingData );
    }

    /// <summary>
    /// Both flags are checked on their own, so one call can quit to the start scene and also start
    /// an unregister request.
    /// </summary>
    public void SettingPopupDele( bool isKakaoLogout, bool isKakaoUnregist )
    {
        if( isKakaoLogout )
        {
            DM.Inst.ConfigData.ShowProvision = true;

            // Sets ShowProvision first, then saves and leaves for the start scene without reload
            // through the QuitGameScene save chain.
            QuitGameScene( SceneType.StartScene, false );
        }

        if( isKakaoUnregist )
        {
            GL.Inst.LoadingUI.Show( true );
            // The loading overlay stays up until UnregisterCallBack hides it or a scene launch
            // replaces it.
            GL.Inst.NetworkMgr.Unregister( DM.Inst.PlayerData.ID, UnregisterCallBack );
        }
    }


    public void GoodsEventPopupDele()
    {
        m_GameUIMgr.UpdateGoodsEventUI();
    }

    public void UnregisterCallBack( UnregisterCBData cbData )
    {
        // A result code of 0 means success. Any other code shows the server's message in an alert
        // and keeps the current scene.
        if( 0 == cbData.Result.Code )
        {
            DM.Inst.ConfigData.Unregister();

            DoFadeOut();

            GL.Inst.LoadingUI.Show( true );
            GL.Inst.SceneMgr.LaunchScene( SceneType.StartScene, FadeOutDuration, false );
        }
        else
        {
            GL.Inst.LoadingUI.Show( false );

            AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
            alertPopup.SetMessageText( cbData.Result.Message );
        }
    }
    
    
    public void HeartTimePopupDele()
    {
        //-- 하트타임 진행.
        m_IsHeartTime = true;

        // The timer and heart score start from zero each time heart time begins; UpdateHeartTime
        // then adds frame time to HeartDeltaTime.
        DM.Inst.PlayerData.HeartDeltaTime = 0.0f;
        DM.Inst.PlayerData.HeartScore = 0;

        //-- 하트타임 플레이 시간.
        DM.Inst.PlayerData.HeartTime = DM.Inst.PlayerData.SetSkill( 13 );
        // The play length is the skill value plus the theme bonus. For example, 10 + 2 gives 12,
        // and UpdateHeartTime stops heart time once HeartDeltaTime goes past 12.
        DM.Inst.PlayerData.HeartPlayTime = DM.Inst.PlayerData.HeartTime + m_GameMgr.GetThemeEffect( ThemeEffectType.HeartTime );

        //-- 각종 UI 갱신.
        m_GameUIMgr.UpdateHeartTimeUI();
        m_GameUIMgr.SetHeartTimeUI( m_IsHeartTime );


        //-- Heart Time 코코 소나기 시작.
        GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect
                                                , new System.Object[] { SpecialCoinType.HeartTime }
                                                , 0.1f );


        // Started 1.5 seconds after the special coin shower, which begins after 0.1 seconds.
        GL.Inst.EffectMgr.ShowEffect( EffectType.HeartTimeEffect
                                                , null
                                                , 1.5f );


        //-- 배경 음악 교체.
        GL.Inst.SoundMgr.StopSound( GameSceneSound.BGMGameScene );
        GL.Inst.SoundMgr.PlaySound( PlayType.Loop, GameSceneSound.BGMHeartTime );
        GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.HeartTimeStart );
    }
    

    /// <summary>
    /// Sends the heart score to the server with the heart-time friend ID, or with an empty array
    /// when there is no friend.
    /// </summary>
    public void HeartTimeScoreUpdateDele()
    {
        //-- Heart Time 에 습득한 스코어 전송.
        GL.Inst.NetworkMgr.SendHeartScore( DM.Inst.PlayerData.ID
                                                    , DM.Inst.PlayerData.HeartScore
                                                    , m_HeartTimeFriend == null ? new long[0] : new long[] { m_HeartTimeFriend.ID }
                                                    , SendHeartScoreCallBack );

        //-- 잠시 스코어 추가 소모.
        DM.Inst.PlayerData.Score += DM.Inst.PlayerData.HeartScore;
        // The heart score is added to the total score right away. This amount is kept so
        // SendingHeartFailDele can subtract it again, and HeartScore is zeroed for the next round.
        m_RevertHeartScore = DM.Inst.PlayerData.HeartScore;
        DM.Inst.PlayerData.HeartScore = 0;


        m_GameUIMgr.UpdateScoreUI();
        m_GameUIMgr.UpdateHeartTimeUI();
        

        //-- HeartTimeEnd 사운드를 재생.
        GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.HeartTimeEnd );
    }

    /// <summary>
    /// If the score callback has not arrived yet, the loading overlay is shown.
    /// CheckSendingHeartScore hides it once both flags are set.
    /// </summary>
    public void HeartTimeEndDele()
    {
        //-- 하트타임 종료 핸들러가 불렸음.
        m_HeartTimeEndDeleCalled = true;

        //-- 서버에 스코어 전송 콜백 체크.
        if( m_SendHeartScoreCBCalled == false )
            GL.Inst.LoadingUI.Show( true );


        //-- 배경 음악 복귀.
        GL.Inst.SoundMgr.StopSound( GameSceneSound.BGMHeartTime );
        GL.Inst.SoundMgr.PlaySound( PlayType.Loop, GameSceneSound.BGMGameScene );
    }

    public void SendHeartScoreCallBack( SendHeartScoreCBData cbData )
    {
        m_SendHeartScoreCBData = cbData;
        // Only records the result. UpdateScene picks it up on the next frame once the end flag is
        // also set.
        m_SendHeartScoreCBCalled = true;
    }


    /// <summary>
    /// Sets LevelUpEventDele as the reward delegate before checking events, so a reward granted
    /// during the check refreshes the UI.
    /// </summary>
    public void LevelUpEffectDele()
    {
        /// 진급시 보상.
        GL.Inst.EventMgr.SetRewardDelegate( LevelUpEventDele );

        // The event action depends on the new level: below 10 is LevelUp, 10 to 49 is Open, and 50
        // or more is Level.
        if( DM.Inst.PlayerData.Level < 10 )
            GL.Inst.EventMgr.CheckEvent( ChocoEventActionType.LevelUp, null );
        else if( DM.Inst.PlayerData.Level < 50 )
            GL.Inst.EventMgr.CheckEvent( ChocoEventActionType.Open, null );
        else if(DM.Inst.PlayerData.Level >= 50)
            GL.Inst.EventMgr.CheckEvent( ChocoEventActionType.Level, null );

    }

    public void LevelUpEventDele()
    {
        //-- 각종 UI 갱신.
        m_GameUIMgr.UpdateAllUIs();

        /// 가비지 콜렉팅 처리.
        if( Time.frameCount % 30 == 0)
           GCManager();
    }

    /// <summary>
	/// 코코아 증가
	/// </summary>
    public void CacaoPlusEffectDele()
    {
        // LevelUp sets this flag. It is cleared here, so a level up adds exactly one unit even if
        // CheckLevelUpData already granted it before the effect finished.
        if( true == m_IsLevelUpIngCacao )
        {
            //-- 코고 추가.
            DM.Inst.PlayerData.Cacao += 1;

            m_IsLevelUpIngCacao = false;
        

            //-- 각종 UI 갱신.
            m_GameUIMgr.UpdateCacaoUI();
        }
    }

    /// <summary>
    /// Overload used for box rewards. It adds the given count without any flag check.
    /// </summary>
    public void CacaoPlusEffectDele(int count)
    {
        //-- 코고 추가.
        DM.Inst.PlayerData.Cacao += count;
        //-- 각종 UI 갱신.
        m_GameUIMgr.UpdateCacaoUI();
    }

    public void ChocoFullEffectDele()
    {
        if( true == m_IsLevelUpIngCoin )
        {
            //-- 코인 채움.
            int maxCoin = 0;
            maxCoin = DM.Inst.PlayerData.CheckCoinMax();

            // Coins are only raised to the cap. A player already above the cap, for example from
            // box rewards, keeps the higher count.
            if( DM.Inst.PlayerData.Coin < maxCoin )
                DM.Inst.PlayerData.Coin = maxCoin;
        

            m_IsLevelUpIngCoin = false;
        

            //-- 각종 UI 갱신.
            m_GameUIMgr.UpdateCoinUI();
        }
    }


    /// <summary>
    /// Applies the reward picked by DoOpenChocoBoxByProb or DoOpenChocoRedBoxByProb. Blank, None
    /// and any other value not listed do nothing.
    /// </summary>
    public void ChocoBoxOpenDele( ChocoBoxOpenType openType )
    {
        int maxExp = 0;
        int increaseExp = 0;

        switch( openType )
        {
            #region 코초상자안에 나올 수 있는경우 (일반상자 18종류)
            
            case ChocoBoxOpenType.CollectionSet :
            {
                // One collection type is unlocked per four levels, capped at 9. Level 17 gives 4,
                // and Random.Range(0, 4) then picks type 0 to 3. Below level 4 the range is (0,
                // 0), which yields type 0.
                int levelcnt = DM.Inst.PlayerData.Level / 4;
                if(levelcnt > 9)
                    levelcnt = 9;
                int ran = UnityEngine.Random.Range(0, levelcnt);
                CollectionType t = (CollectionType)ran;
                DM.Inst.PlayerData.AddCollection( t, CollectionItemType.A, 1 );
                DM.Inst.PlayerData.AddCollection( t, CollectionItemType.B, 1 );
                DM.Inst.PlayerData.AddCollection( t, CollectionItemType.C, 1 );
                
                GL.Inst.EffectMgr.ShowEffect( EffectType.CollectionCompleteEffect, new System.Object[] { t } );
                
                // A full set counts as three single collection items plus one completed set for
                // missions.
                DM.Inst.PlayerData.SetMission( (int)Mission.CollectionItemGet, 3 );
                DM.Inst.PlayerData.SetMission( (int)Mission.CollectionSetComplete, 1 );

                GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.GainCollection );
            }
            break;
            case ChocoBoxOpenType.GetExp25 :
            {
                maxExp = DM.Inst.PlayerData.GetMaxExp( DM.Inst.PlayerData.Level - 1 );
                // The gain is a percentage of the current level's span. With ExpMax 1000 and a
                // previous-level max of 600: (400 * 25) / 100 = 100. If Exp is already 950, the
                // gain is clamped to 50 so Exp lands exactly on ExpMax.
                increaseExp = ( ( DM.Inst.PlayerData.ExpMax - maxExp ) * 25 ) / 100;

                if( DM.Inst.PlayerData.Exp + increaseExp > DM.Inst.PlayerData.ExpMax )
                    increaseExp = DM.Inst.PlayerData.ExpMax - DM.Inst.PlayerData.Exp;

                // EarnExp calls CheckLevelUp, so a clamped gain that reaches ExpMax triggers
                // LevelUp immediately.
                EarnExp( increaseExp );
            }
            break;

            case ChocoBoxOpenType.GetExp50 :
            {
                maxExp = DM.Inst.PlayerData.GetMaxExp( DM.Inst.PlayerData.Level - 1 );
                increaseExp = ( ( DM.Inst.PlayerData.ExpMax - maxExp ) * 50 ) / 100;

                if( DM.Inst.PlayerData.Exp + increaseExp > DM.Inst.PlayerData.ExpMax )
                    increaseExp = DM.Inst.PlayerData.ExpMax - DM.Inst.PlayerData.Exp;

                EarnExp( increaseExp );
            }
            break;

            case ChocoBoxOpenType.GetExp100 :
            {
                maxExp = DM.Inst.PlayerData.GetMaxExp( DM.Inst.PlayerData.Level - 1 );
                // The full span of the current level, clamped the same way. This case always
                // brings Exp up to ExpMax when the span is not negative.
                increaseExp = ( DM.Inst.PlayerData.ExpMax - maxExp );

                if( DM.Inst.PlayerData.Exp + increaseExp > DM.Inst.PlayerData.ExpMax )
                    increaseExp = DM.Inst.PlayerData.ExpMax - DM.Inst.PlayerData.Exp;

                EarnExp( increaseExp );
            }
            break;
            
            case ChocoBoxOpenType.CenterDropChoco :
            {
                // Triggers the central coin drop in GameManager with the arguments 30, false and
                // 1.
                m_GameMgr.DropBox_BasicCoinShower( 30, false, 1  );
            }
            break;

            case ChocoBoxOpenType.GetChoco100 :
            {
                DM.Inst.PlayerData.Coin += 100;
                m_GameUIMgr.UpdateCoinUI();
            }
            break;

            case ChocoBoxOpenType.GetChoco200 :
            {
                DM.Inst.PlayerData.Coin += 200;
                m_GameUIMgr.UpdateCoinUI();
            }
            break;

            case ChocoBoxOpenType.GetChoco300 :
            {
                DM.Inst.PlayerData.Coin += 300;
                m_GameUIMgr.UpdateCoinUI();
            }
            break;

            case ChocoBoxOpenType.GetCash1 :
            {
                CacaoPlusEffectDele( 1 );
            }
            break;

            case ChocoBoxOpenType.GetCash3 :
            {
                CacaoPlusEffectDele( 3 );
            }
            break;

            case ChocoBoxOpenType.GetCash5 :
            {
                CacaoPlusEffectDele( 5 );
            }
            break;

            case ChocoBoxOpenType.GetCashShake :
            {
                EarnShake( 1 );
            }
            break;

            case ChocoBoxOpenType.TotalEvent:
            {
                // Goes straight to the coin generator owned by GameManager instead of through a
                // GameManager method.
                m_GameMgr.m_CoinGen.ChocoBoxTotalEvent( 1 );
            }
            break;
            #endregion

            #region 레드 상자에서 나올수 있는 경우. ( 코초 경품 )
            // The red box cases come only from DoOpenChocoRedBoxByProb, which scans the enum range
            // from RedBoxGetCash3 to RedBoxGetCashShake3.
            case ChocoBoxOpenType.RedBoxGetCash3 :
            {
                CacaoPlusEffectDele( 3 );
            }
            break;

            case ChocoBoxOpenType.RedBoxGetCash5 :
            {
                CacaoPlusEffectDele( 5 );
            }
            break;

            case ChocoBoxOpenType.RedBoxGetCash10 :
            {
                CacaoPlusEffectDele( 10 );
            }
            break;

            case ChocoBoxOpenType.RedBoxGetCashShake3 :
            {
                EarnShake( 3 );
            }
            break;

            #endregion



        }        
    }


    public void ShowFreePopup()
    {
        // AdsManager chooses which ad to show.
        m_adsMgr.AdsRndChoose();
    }

    public void ShowLatte()
    {
        // SendMessage calls a method with this name on any script on AdsObj, and Unity reports an
        // error if no script has it.
        m_AdsManager.SendMessage("AdLatteView");
    }

    public void ShowFlurry()
    {
        m_AdsManager.SendMessage("FlurryView");
    }

    public void FirstCacaoView ()
    {
        //-- 인앱되고 첫 연장실행일때.
        if( true == DM.Inst.ConfigData.InAppFirst )
        {
            if( DM.Inst.ConfigData.ViewPopupCount < 11 )
            {
                HelpPopup helpPopup = GL.Inst.PopupMgr.ShowPopup( PopupType.Help ) as HelpPopup;
                helpPopup.HelpType = HelpPopup.Type.Cashcall;
                helpPopup.SetDestroyDelegate( ShowCacaoShopPopup );
            }
            else
                ShowCacaoShopPopup();
        }
        else
        {
            ShowCacaoShopPopup();
        }
    }

    public void FirstChocoView()
    {
        //-- 인앱되고 첫 연장실행일때.
        if(true == DM.Inst.ConfigData.InAppFirst)
        {
            if(DM.Inst.ConfigData.ViewPopupCount < 11)
            {
                HelpPopup helpPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help) as HelpPopup;
                helpPopup.HelpType = HelpPopup.Type.Cashcall;
                helpPopup.SetDestroyDelegate(ShowChocoShopPopup);
            }
            else
                ShowChocoShopPopup();
        }
        else
        {
            ShowChocoShopPopup();
        }
    }

    public void ShowChocoShopPopup()
    {
        // Each opening counts toward the 11 help views checked in FirstCacaoView and
        // FirstChocoView.
        DM.Inst.ConfigData.ViewPopupCount++;

        ChocoShopPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.ChocoShop ) as ChocoShopPopup;
        popup.SetDelegate( ChocoShopDele );
        popup.SetCacaoShopDelegate( CacaoShopDele );
        // The popup gets a direct reference back to this scene in addition to its two delegates.
        popup.m_GameScene = this;
    }

    public void ShowCacaoShopPopup()
    {
        DM.Inst.ConfigData.ViewPopupCount++;

        CacaoShopPopupBase popup = GL.Inst.PopupMgr.ShowPopup( PopupType.CacaoShop ) as CacaoShopPopupBase;
        popup.SetDelegate( CacaoShopDele );
    }

    public void ShowShakeShopPopup()
    {
        ItemShopPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.ItemShop ) as ItemShopPopup;
        popup.SetDelegate( ItemShopDele );
        popup.SetCacaoShopDelegate( CacaoShopDele );
    }

    public void ShowCollectionPopup()
    {
        CollectionPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Collection ) as CollectionPopup;
        popup.SetUseDelegate( CollectionPopupDele );
    }

    public void ShowSettingPopup()
    {
        SettingPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Setting ) as SettingPopup;
    }

    public void ShowKakaoStory()
    {
        if( GL.Inst.NetworkMgr.IsNetworkAvailable() )
        {
            // The posting flag blocks a second capture until KakaoStoryCallBack clears it.
            if( false == m_IsKakaoStoryPosting )
            {
                m_IsKakaoStoryPosting = true;

                // The capturer component is attached to the UI root and returns the image bytes
                // through ScreenShotCallBack. That callback forwards them for posting with empty
                // text.
                ScreenShotCapturer ssCapturer = m_UIManager.AddComponent<ScreenShotCapturer>();
                ssCapturer.m_Delegate = ScreenShotCallBack;
                ssCapturer.m_ShowLoadingUI = true;
            }


        }
        else
        {
            AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
            alertPopup.SetMessageText( MSG_NETWORK_FAIL );
        }
    }

    public void ScreenShotCallBack( byte[] imgBuf )
    {
        GL.Inst.KakaoMgr.KakaoPostingStory( string.Empty, imgBuf, KakaoStoryCallBack );
    }

    public void KakaoStoryCallBack( string resultMsg )
    {
        m_IsKakaoStoryPosting = false;

        GL.Inst.LoadingUI.Show( false );

        Dictionary<string, object> dicParam = JsonUtil.JsonDeserialize( resultMsg );
        string resultMessage = string.Empty;
        // Only the success flag is used; the message the check writes out is replaced with a fixed
        // text.
        bool success = KakaoUtil.CheckStatusCode( dicParam, out resultMessage );

        if( success )
        {
            resultMessage = MSG_KAKAOSTORY_SUCCESS;
        }
        else
        {
            resultMessage = MSG_KAKAOSTORY_FAIL;
        }

        AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
        alertPopup.SetMessageText( resultMessage );
    }

    #endregion 이벤트 처리.


    #region 각종 효과.

    public void CheckLevelUp()
    {
        // Raises at most one level per call, even when the gained Exp would cover more than one
        // level.
        if( DM.Inst.PlayerData.Exp >= DM.Inst.PlayerData.ExpMax )
        {
            LevelUp();
        }
    }

    public void LevelUp()
    {
        //-- 레벨 업 보상.
        LevelUpRewardItem();

        //-- 레벨 증가.
        DM.Inst.PlayerData.Level += 1;

        //-- 레벨 업 UI 갱신.
        m_GameUIMgr.UpdateLevelUI();

        //-- 레벨업 Mission 지원.
        DM.Inst.PlayerData.SetMission( (int)Mission.LevelUp, 1 );
        

        //-- 레벨업 효과.
        GL.Inst.EffectMgr.ShowEffect( EffectType.LevelUpEffect
                                                    , new System.Object[] { this } );

        //-- 코코아 증가 효과.
        GL.Inst.EffectMgr.ShowEffect( EffectType.CacaoPlusEffect
                                                    , new System.Object[] { this }
                                                    , 0.5f );

        //-- 코인  셋업 체워지는 효과.
        GL.Inst.EffectMgr.ShowEffect( EffectType.ChocoFullEffect
                                                    , new System.Object[] { this }
                                                    , 2.0f );
        
        // The effects are scheduled with delays of 0.5 and 2 seconds. These flags let
        // CheckLevelUpData grant their rewards early if the scene pauses or quits before the
        // effects finish.
        m_IsLevelUpIngCacao = true;
        m_IsLevelUpIngCoin = true;

        //-- BGM사운드를 재생.
        GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.LevelUp );

        //-- 유저 데이터 세이브. (레벨업 보상증)
        DM.Inst.SaveUpdatePlayerDataWithoutCB();
    }

    /// <summary>
    /// Applies any level-up rewards still waiting. Each handler clears its own flag, so calling
    /// this again grants nothing more.
    /// </summary>
    public void CheckLevelUpData()
    {
        if( true == m_IsLevelUpIngCacao )
        {
            CacaoPlusEffectDele();
        }

        if( true == m_IsLevelUpIngCoin )
        {
            ChocoFullEffectDele();
        }
    }

    public void CollectReUI()
    {
        m_GameUIMgr.UpdateCacaoUI();
    }

    public void OpenChocoBox( int BoxType )
    {
        // The drop counter is reset on every open. The box count is lowered only when it is
        // positive, so an open with zero boxes still rolls a reward.
        DM.Inst.PlayerData.dropChocoBoxCount = 0;

        //-- 보유 상자 차감.
        if( 0 < DM.Inst.PlayerData.ChocoBox )
            DM.Inst.PlayerData.ChocoBox--;


        //-- 상자 탐콘 률 계산.
        ChocoBoxOpenType openType = ChocoBoxOpenType.None;
        //-- 일반 상자
        if(BoxType == 0)
        {
            // BoxType 0 rolls from the normal table; any other value rolls from the red box table.
            // The chosen type and this scene are passed to the box effect.
            openType = DoOpenChocoBoxByProb();
            //-- 상자 탐콘 체크.
            GL.Inst.EffectMgr.BoxShowEffect( EffectType.ChocoBoxOpenEffect, new System.Object[] { openType, this } , 0);
        }
        else
        {
            openType = DoOpenChocoRedBoxByProb();
            //-- 상자 탐콘 체크.
            GL.Inst.EffectMgr.BoxShowEffect( EffectType.ChocoBoxOpenEffect, new System.Object[] { openType, this } , 1);
        }
    }

    public void ShowGoodsItemInfo()
    {
        GoodsEventData eventData = DM.Inst.GetCurrGoodsEventData();

        // Without a current goods event nothing happens. Otherwise the loading overlay stays up
        // until GoodsItemInfoCallBack runs.
        if( null == eventData )
            return;

        GL.Inst.LoadingUI.Show( true );

        GL.Inst.NetworkMgr.GoodsItemInfo( DM.Inst.PlayerData.ID
                                                        , eventData
                                                        , GoodsItemInfoCallBack );
    }

    public void ShowMission()
    {
        MissionPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Mission ) as MissionPopup;
        // The popup gets the same format strings used here for reward messages.
        popup.m_MissionStr = m_MissionStr;
    }

    public void UpdateMissionFX( int idx, int cnt, int type, int giftcnt, int grade )
    {
        GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect
                                                    , new System.Object[] { SpecialCoinType.Mission }
                                                    );

        //-- BGM사운드를 재생.
        GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.GainSpecialCoin );


        // Storing the mission and setting m_bMission makes UpdateScene show the reward popup after
        // 2.5 seconds of frame time.
        m_bMission = true;
        m_nMissionIdx = idx;
        m_nMissionCnt = cnt;
        m_nMissionType = type;
        m_nMissionGiftCnt = giftcnt;
        m_nMissionGrade = grade;

        

        //-- 상자 도움말.
        if(DM.Inst.ConfigData.FirstHelpPop8)
        {
            // On the first mission, open popups are closed and the flag is left set, so the help
            // popup can show on a later mission. With no popups open, the flag is cleared and the
            // mission help is shown after 0.2 seconds.
            if(GL.Inst.PopupMgr.HasPopup())
            {
                GL.Inst.PopupMgr.DestroyAllPopup();
            }
            else
            {
                DM.Inst.ConfigData.FirstHelpPop8 = false;
                HelpPopup helpPopup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
                helpPopup.HelpType = HelpPopup.Type.Mission;
                return;
            }
        }

    }

    void UpdateMissionPopup()
    {
        //-- 보상 팝업 정리.
        string missionStr = string.Empty;
        // The message is formatted on every frame of the wait, though it is only used in the frame
        // that opens the popup.
        missionStr = string.Format( m_MissionStr[ m_nMissionIdx ], m_nMissionCnt.ToString() );


        m_UpdateDeltaTime += Time.deltaTime;

        // The time counts even while other popups are open, so the reward popup can open over
        // them.
        if( m_UpdateDeltaTime > 2.5f )
        {
            RewardPopup rewardPopup = GL.Inst.PopupMgr.ShowPopup( PopupType.Reward ) as RewardPopup;
            rewardPopup.GiftType = (RewardGiftType)(m_nMissionType + 1);
            rewardPopup.GiftCount = m_nMissionGiftCnt;
            rewardPopup.GiftFlag = true;
            rewardPopup.TitleText = "Mission Complete!";
            rewardPopup.MessageText = missionStr;

            m_UpdateDeltaTime = 0.0f;
            m_bMission = false;
            m_nMissionIdx = 0;
            m_nMissionCnt = 0;
            m_nMissionType = 0;
            m_nMissionGiftCnt = 0;

        }
    }

    void UpdateBombTime()
    {
        if( GL.Inst.PopupMgr.HasPopup() == true )
            return;

        DM.Inst.PlayerData.BombDeltaTime -= Time.deltaTime;

        // Once the time drops below zero, UpdateScene stops calling this method. Further drops are
        // started elsewhere, for example in LateLoadScene, on resume or in FirstBombAdd.
        if(DM.Inst.PlayerData.BombDeltaTime < 0)
        {
            m_BombSet = false;
        }
    }

    public void GoodsItemInfoCallBack( GoodsItemInfoCBData cbData )
    {
        GoodsEventData eventData = DM.Inst.GetCurrGoodsEventData();

        // The event is looked up again because it may have ended while the request was pending. In
        // that case, only the loading overlay is hidden.
        if( null == eventData )
        {
            GL.Inst.LoadingUI.Show( false );
            return;
        }

        if( 0 == cbData.Result.Code )
        {
            GoodsEventPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.GoodsEvent ) as GoodsEventPopup;
            popup.m_EventData = eventData;
            popup.SetDestroyDelegate( GoodsEventPopupDele );
        }
        else
        {
            GL.Inst.LoadingUI.Show( false );

            AlertPopup alertPopup = GL.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
            alertPopup.SetMessageText( cbData.Result.Message );
        }
    }

    public void UseShakeItem()
    {
        // Does nothing with zero shakes. Otherwise it uses one shake item, triggers the item shake
        // in GameManager and counts one mission use.
        if( DM.Inst.PlayerData.Shake > 0 )
        {
            DM.Inst.PlayerData.Shake--;

            //-- 쉐이크 UI 갱신.
            m_GameUIMgr.UpdateShakeUI();

            //-- 쉐이크 사용.
            m_GameMgr.SpecialEvtShake( Shaker.ShakeType.Item );

            //-- 미션 사용횟수 증가.
            DM.Inst.PlayerData.SetMission( (int)Mission.ShakeUse, 1 );
        }
    }

    public void TriggerHeartTime()
    {
        //-- 하트타임 갱신 델리게이트 호출.
        HeartTimePopupDele();
    }

    public void EarnHeartGauge( float heartGauge )
    {
        // Gauge is not added during heart time. The heart and heart-time UIs are refreshed either
        // way.
        if( IsHeartTime )
        {
            ///
            /// 하트타임 습득 코초는 하트게이지 누적 X
            ///
        }
        else
        {
            DM.Inst.PlayerData.HeartGauge += heartGauge;
        }


        //-- 하트 UI 갱신.
        GameUIMgr.UpdateHeartUI();

        //-- 하트타임 UI 갱신.
        GameUIMgr.UpdateHeartTimeUI();
    }

    public void EarnScore( int score, float heartGauge )
    {
        // Score earned during heart time is not added here. The heart-time round keeps its own
        // HeartScore, which HeartTimeScoreUpdateDele later adds to the total.
        if( IsHeartTime )
        {
            ///
            /// 하트타임 동안은 습득 점수 누적 X
            ///
        }
        else
        {
            DM.Inst.PlayerData.Score += score;
        }


        //-- 스코어 UI 갱신.
        GameUIMgr.UpdateScoreUI();
    }

    public void EarnExp( int exp )
    {
        // No cap is applied here; callers such as ChocoBoxOpenDele clamp the gain before calling.
        DM.Inst.PlayerData.Exp += exp;

        //-- 경험 UI 갱신.
        m_GameUIMgr.UpdateLevelUI();
        
        //-- 레벨 업 상태 체크.
        CheckLevelUp();
    }

    public void EarnChocoBox( int count )
    {
        DM.Inst.PlayerData.ChocoBox += count;

        m_GameUIMgr.UpdateChocoBoxUI();
    }

    public void EarnShake( int count )
    {
        DM.Inst.PlayerData.Shake += count;

        m_GameUIMgr.UpdateShakeUI();
    }
    #endregion 각종 효과.


    #region 씬 전환.

    public void QuitGameScene( SceneType nextScene, bool isReload )
    {
        // The target scene and reload flag are kept in fields because the launch happens two
        // callbacks later, in SaveMyInfoCallBack.
        m_NextSceneOnQuitGame = nextScene;
        m_ReLoadOnQuitGame = isReload;

        DoFadeOut();

        GL.Inst.LoadingUI.Show( true );

        //-- 게임 런타임 데이터 갱신.
        m_GameMgr.SaveRuntimeData();
        CheckLevelUpData();

        // Set after the runtime save, so OnApplicationPause does not save runtime data again while
        // the save chain is running.
        m_IsQuitGame = true;

        // Starts the chain: in-game data save, then SaveInGameDataCallBack saves player data, then
        // SaveMyInfoCallBack launches the scene.
        DM.Inst.SavePlayerInGameData( SaveInGameDataCallBack );
    }

    /// <summary>
    /// Runs the same save chain as QuitGameScene without fading out or setting m_IsQuitGame.
    /// </summary>
    public void GameSaved()
    {
        //-- 게임 런타임 데이터 갱신.
        m_GameMgr.SaveRuntimeData();
        CheckLevelUpData();
        DM.Inst.SavePlayerInGameData( SaveInGameDataCallBack );
    }

    public void SaveInGameDataCallBack( SaveInGameDataCBData cbData )
    {
        // The result of the in-game save is not checked; the player data save starts either way.
        DM.Inst.SavePlayerData( SaveMyInfoCallBack );
    }

    public void SaveMyInfoCallBack( SaveMyInfoCBData cbData )
    {
        // Launches the scene stored by QuitGameScene, using the fade duration inherited from the
        // base scene.
        GL.Inst.SceneMgr.LaunchScene( m_NextSceneOnQuitGame, FadeOutDuration, m_ReLoadOnQuitGame );
    }

    #endregion 씬 전환.


    #region 프러퍼티.
    public GameUIManager GameUIMgr { get { return m_GameUIMgr; } }
    public GameManager GameMgr { get { return m_GameMgr; } }
    public Camera RenderCam { get { return m_RenderCam; } }
    public bool IsHeartTime { get { return m_IsHeartTime; } }
    #endregion 프러퍼티.


    #endregion 멤버 변수

    
    //------------------------------------
    #region 멤버 함수

    //------------------------------------
    protected override void OnFadeInEnd()
	{
        // Refreshes the UI again once the fade-in completes.
        SetUIData();
	}

    /// <summary>
    /// 테마 텍스쳐 로딩
    /// </summary>
    private void LoadThemeTextures()
    {
        ThemeType themeType = ThemeType.None;
        UnityEngine.Object[] mtrls = null;
        string mtrlFolderPath = string.Empty;
        int usedIdx = -1;
        string themeFolderName = string.Empty;

        // Covers every ThemeType from 0 up to Max. Each type's material folder is loaded, and each
        // material gets the texture of the same name from the folder of the player's chosen theme
        // item.
        for( int i = 0; i < (int)ThemeType.Max; ++i )
        {
            themeType = (ThemeType)i;
            mtrlFolderPath = string.Format( THEME_MTRL_PATH, themeType );

            mtrls = Resources.LoadAll( mtrlFolderPath, typeof( Material ) );
            usedIdx = DM.Inst.PlayerData.GetUsedThemeItem( themeType );

            // Only Castle and Coin set themeFolderName. For any other theme type, it keeps the
            // value from the previous loop pass, or an empty string on the first pass.
            switch( themeType )
            {
                case ThemeType.Castle :
                {
                    themeFolderName = ( (ThemeCastleType)usedIdx ).ToString();
                }
                break;

                case ThemeType.Coin :
                {
                    themeFolderName = ( (ThemeCoinType)usedIdx ).ToString();
                }
                break;
            }

            for( int k = 0; k < mtrls.Length; ++k )
            {
                ( mtrls[ k ] as Material ).mainTexture
                    = Resources.Load( string.Format( THEME_TEX_PATH, themeType.ToString(), themeFolderName, mtrls[ k ].name ) ) as Texture2D;
            }
        }
    }

    /// <summary>
    /// 테마 텍스쳐 언로딩
    /// </summary>
    private void UnloadThemeTextures()
    {
        // Walks the same material folders as LoadThemeTextures and sets each material's main
        // texture to null.
        ThemeType themeType = ThemeType.None;
        UnityEngine.Object[] mtrls = null;
        string mtrlFolderPath = string.Empty;

        for( int i = 0; i < (int)ThemeType.Max; ++i )
        {
            themeType = (ThemeType)i;
            mtrlFolderPath = string.Format( THEME_MTRL_PATH, themeType );

            mtrls = Resources.LoadAll( mtrlFolderPath, typeof( Material ) );
            
            for( int k = 0; k < mtrls.Length; ++k )
            {
                ( mtrls[ k ] as Material ).mainTexture = null;
            }
        }
    }

    /// <summary>
    /// 배경 게임 오브젝트 찾기.
    /// </summary>
    private void FindGameObjects()
    {
        m_UIManager = GL.Inst.UIMgrObj;

        // Both prefabs are instantiated fresh on each load and destroyed in DestroyScene.
        m_GameScene = Instantiate( Resources.Load( "Prefabs/GameScene/GameScene" ) ) as GameObject;
        m_GameSceneUI = Instantiate( Resources.Load( "Prefabs/GameScene/GameSceneUI" ) ) as GameObject;
        // The scene UI goes under the shared UI root so that UI root renders it.
        m_GameSceneUI.transform.parent = m_UIManager.transform;
		
		m_AdsManager = Instantiate( Resources.Load( "Prefabs/GameScene/AdsObj" ) ) as GameObject;
		// AdsObj is parented to the scene root and named AdsObj, without the default (Clone)
		// suffix.
		m_AdsManager.transform.parent = m_GameScene.transform;
		m_AdsManager.name = "AdsObj";

        // Finds the camera in the MainCamera child of the scene prefab; LoadScene adjusts its
        // pixel rect.
        m_RenderCam = m_GameScene.transform.FindChild( "MainCamera" ).camera;
    }

	/// <summary>
	/// 광고 매니져 스크립트 붙이기.
	/// </summary>
	private void InitAdsManager()
	{
		// Each manager gets a back-reference to this scene right after it is added.
		m_adsMgr = m_AdsManager.AddComponent<AdsManager>();
		m_adsMgr.m_GameScene = this;
	}
    
    /// <summary>
	/// 게임씬 UI 관리자 스크립트 붙이기.
	/// </summary>
    private void InitGameUIManager()
    {
        m_GameUIMgr = m_GameSceneUI.AddComponent< GameUIManager >();
        m_GameUIMgr.m_GameScene = this;
    }

    /// <summary>
	/// 게임씬 관리자 스크립트 붙이기.
	/// </summary>
    private void InitGameManager()
    {
        m_GameMgr = m_GameScene.AddComponent< GameManager >();
        m_GameMgr.m_GameScene = this;
    }

    private void SetUIData()
    {
        m_GameUIMgr.UpdateAllUIs();
    }


    #region 각종 효과 연출.

    private void UpdateHeartTime()
    {
        // 팝업이 있으면 돌아갈 수 없다.
        if( GL.Inst.PopupMgr.HasPopup() == true )
            return;


        // Frame time is added only while no popup is open, so popups pause heart time.
        DM.Inst.PlayerData.HeartDeltaTime += Time.deltaTime;

        // 타이머가 끝났을 경우.
        if( DM.Inst.PlayerData.HeartDeltaTime > DM.Inst.PlayerData.HeartPlayTime )
        {
            StopHeartTime();
        }
        else
        {
            //-- 하트타임 스코어 UI 갱신.
            m_GameUIMgr.UpdateHeartTimeUI();
        }
    }

    private void CheckSendingHeartScore()
    {
        // 하트타임 종료와 스코어 전송 콜백이 모두 처리되었다면.
        if( m_HeartTimeEndDeleCalled && m_SendHeartScoreCBCalled )
        {
            //-- 하트 게이지 조정.
            GL.Inst.LoadingUI.Show( false );

            // The gauge drops by a step that depends on its value: 0.5 becomes 0.1, 0.8 becomes
            // 0.2, and 0.99 or more is set to 0.
            if( DM.Inst.PlayerData.HeartGauge < 0.6f )
                DM.Inst.PlayerData.HeartGauge -= 0.4f;
            else if( DM.Inst.PlayerData.HeartGauge < 0.99f )
                DM.Inst.PlayerData.HeartGauge -= 0.6f;
            else
                DM.Inst.PlayerData.HeartGauge = 0.0f;

            //-- 하트타임 종료시 하트게이지 UI 갱신.
            m_GameUIMgr.UpdateHeartUI();

            //-- 하트타임  UI 갱신. (비활성화 호출 시점에는 아직 하트타임 진행중이므로 활성화 메소드 우선 호출.)
            m_GameUIMgr.SetHeartTimeUI( m_IsHeartTime );

            m_IsHeartTime = false;
            m_HeartTimeFriend = null;

            // Both flags go back to false so the next heart time waits for its own two signals.
            m_HeartTimeEndDeleCalled = false;
            m_SendHeartScoreCBCalled = false;
        }
    }

    private void KakaoHeartMsgCallBack( bool success, KakaoUtil.StatusCode statusCode )
    {
    }

    /// <summary>
    /// Subtracts the heart score added by HeartTimeScoreUpdateDele, zeroes the stored amount, and
    /// sets the gauge to a fixed 100.
    /// </summary>
    private void SendingHeartFailDele()
    {
        // 서버 전송에 실패하면 하트 게이지는 복원시키고, 하트 스코어는 되돌린다.

        DM.Inst.PlayerData.HeartGauge = 100.0f;
        m_GameUIMgr.UpdateHeartUI();

        DM.Inst.PlayerData.Score -= m_RevertHeartScore;
        m_RevertHeartScore = 0;
        m_GameUIMgr.UpdateScoreUI();        
    }

    /// <summary>
    /// Sets both completion flags, so UpdateScene finishes heart time on the next frame without
    /// waiting for a server reply.
    /// </summary>
    private void StopHeartTime()
    {
        m_IsHeartTime = false;
        m_HeartTimeEndDeleCalled = true;
        m_SendHeartScoreCBCalled = true;

        //-- 배경 음악 복귀.
        GL.Inst.SoundMgr.StopSound( GameSceneSound.BGMHeartTime );
        GL.Inst.SoundMgr.PlaySound( PlayType.Loop, GameSceneSound.BGMGameScene );
    }

    private ChocoBoxOpenType DoOpenChocoBoxByProb()
    {
        ChocoBoxOpenType openType = ChocoBoxOpenType.Blank;
        int maxCount = (int)ChocoBoxOpenType.Max;
        // Rolls 0 to 99 and adds up each type's Probability in enum order until the roll falls
        // below the total. With weights 40, 30 and 30, a roll of 55 passes 40, falls below 70 and
        // picks the second type. If the weights add up to less than the roll, the result stays
        // Blank.
        int rnd = UnityEngine.Random.Range( 0, 100 );
        int boxProbability = 0;

        ChocoBoxData boxData = null;

        for( int i = 0; i < maxCount; ++i )
        {
            // Types with no box data are skipped and add nothing to the total.
            boxData = DM.Inst.GetChocoBoxData( (ChocoBoxOpenType)i );

            if( null == boxData )
                continue;

            boxProbability += boxData.Probability;

            if( rnd < boxProbability )
            {
                openType = (ChocoBoxOpenType)i;
                break;
            }
        }

        return openType;
    }


    private ChocoBoxOpenType DoOpenChocoRedBoxByProb()
    {
        ChocoBoxOpenType openType = ChocoBoxOpenType.Blank;
        int rnd = UnityEngine.Random.Range( 0, 100 );
        int boxProbability = 0;

        ChocoBoxData boxData = null;

        // The same weighted pick, limited to the red box range. The roll is still out of 100
        // whatever these weights add up to.
        for( int i =(int)ChocoBoxOpenType.RedBoxGetCash3; i <= (int)ChocoBoxOpenType.RedBoxGetCashShake3; ++i )
        {
            boxData = DM.Inst.GetChocoBoxData( (ChocoBoxOpenType)i );

            if( null == boxData )
                continue;

            boxProbability += boxData.Probability;

            if( rnd < boxProbability )
            {
                openType = (ChocoBoxOpenType)i;
                break;
            }
        }

        return openType;
    }
    #endregion 각종 효과 연출.


    #region 기타.
    public string GetPhoneNumber()
    {
        string phoneNumber = string.Empty;
        string country = string.Empty;

        if( phoneNumber.Length < 3 )
            return phoneNumber;

        country = phoneNumber.Substring( 0, 3 );

        if( country == "+82" )
        {
            phoneNumber = "0" + phoneNumber.Substring( 3, phoneNumber.Length - 3 );
        }

        return phoneNumber;
    }

    /// <summary>
    /// 폭탄 도움말 표시 후 폭탄 드롭.
    /// </summary>
    public void BombLevelShow()
    {
            
            // If popups are open, they are all closed and FirstBomb stays set. Otherwise FirstBomb
            // is cleared and the bomb help is shown after 0.2 seconds, with FirstBombAdd running
            // when it is destroyed.
            if( GL.Inst.PopupMgr.HasPopup() == true )
            {
                GL.Inst.PopupMgr.DestroyAllPopup();
            }
            else
            {    
                DM.Inst.ConfigData.FirstBomb = false;
                HelpPopup helpPopup = GL.Inst.PopupMgr.ShowPopup( PopupType.Help, 0.2f ) as HelpPopup;
                helpPopup.HelpType = HelpPopup.Type.Bomb;
                helpPopup.SetDestroyDelegate( FirstBombAdd );
            }
        
        
    }
    private void FirstBombAdd()
    {
        // The first bomb gets a fixed 60-second timer instead of the random 45 to 60 used after
        // reloads.
        DM.Inst.PlayerData.BombDeltaTime = 60.0f;
        m_BombSet = true;
        GameMgr.DropCoin(CoinType.Bomb, CoinGenerator.DropType.Dozer);
    }
    

    public void localPushMsg( string msg1, string msg2, float time )
    {
    }
    #endregion 기타.

    /// <summary>
    /// 레벨업 보상 함수
    /// </summary>
    private void LevelUpRewardItem()
    {

        // 보상은 10레벨마다 로테이션한다.
        int level = 0;
        // The reward repeats every 10 levels and is chosen from the level before the increase. For
        // example, level 13 gives 13 % 10 = 3, and level 20 gives case 0.
        level = DM.Inst.PlayerData.Level % 10;

        switch( level )
        {
            case 1 :
                // 사이드 오픈.
                GameMgr.SpecialEvtSideWall();
                  break;
            case 2 :
                // 내림막대 높이기.
                GameMgr.DropBasicCoinShower( 10, true );
                break;
            case 3 :
                // 꼭지 하나 없애기.
                GameMgr.SpecialEvtLongPush();
                break;
            case 4 :
                // 내림막대 높이기.
                GameMgr.DropBasicCoinShower( 10, true );
                break;
            case 5 :
                // 찬스 코인 소나리.
                GameMgr.DropRandomSpecialCoinShower( 3, true );
                break;
            case 6 :
                // 내림막대 높이기.
                GameMgr.DropBasicCoinShower( 10, true );
                break;
            case 7 :
                // 사이드 오픈.
                GameMgr.SpecialEvtSideWall();
                break;
            case 8 :
                // 내림막대 높이기.
                GameMgr.DropBasicCoinShower( 10, true );
                break;
            case 9 :
                // 상자 10개 증정 및 상자 이펙트.
                DM.Inst.PlayerData.ChocoBox += 10;
                // Adds ten boxes and then opens one right away, so the player keeps nine, plus any
                // boxes already held.
                OpenChocoBox( 0 );
                break;
            case 0 :
                // 내림막대 높이기.
                GameMgr.DropBasicCoinShower( 10, true );
                break;
        }

        // Runs after every case, since the switch covers every remainder from 0 to 9.
        m_GameUIMgr.LevelUpRewardIcon();
    }

    
    #endregion 멤버 함수
}
