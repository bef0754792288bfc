using UnityEngine;

// 씬 매니저. (씬은 게임 오브젝트의 컴포넌트라 OnApplicationPause/Quit 는 엔진이 직접 보낸다.)
[AddComponentMenu("Project/Global/Managers/SceneManager")]
public class SceneManager : MonoBehaviour
{
    // LoadScene 뒤 LateLoadScene 까지의 프레임 (씬 UI 들의 Start 가 두 단계로 끝난 뒤).
    private const int LATELOAD_FRAME_COUNT = 2;

    private FadableScene m_CurrScene = null;
    private SceneType m_CurrSceneType = SceneType.None;

    // 전환 대기 중인 씬.
    private SceneType m_NextSceneType = SceneType.None;
    private bool m_IsLaunching = false;
    private float m_LaunchDelayTime = 0f;

    // LateLoadScene 까지 남은 프레임 (0 이면 로드 완료).
    private int m_LateLoadFrameCount = 0;

    public FadableScene CurrScene { get { return m_CurrScene; } }
    public SceneType CurrSceneType { get { return m_CurrSceneType; } }

    // fadeOutDuration 뒤 현재 씬을 정리하고 sceneType 씬을 시작. 같은 씬은 reload 일 때만 다시 시작.
    public void LaunchScene( SceneType sceneType, float fadeOutDuration, bool reload )
    {
        if( sceneType == SceneType.None || sceneType == SceneType.ResultScene )
            return;

        if( sceneType == m_CurrSceneType && reload == false && m_IsLaunching == false )
            return;

        m_NextSceneType = sceneType;
        m_LaunchDelayTime = fadeOutDuration;
        m_IsLaunching = true;
    }

    void Update()
    {
        if( m_IsLaunching )
        {
            m_LaunchDelayTime -= Time.deltaTime;
            if( m_LaunchDelayTime <= 0f )
            {
                m_IsLaunching = false;
                ChangeScene( m_NextSceneType );
                return;
            }
        }

        if( m_CurrScene == null )
            return;

        m_CurrScene.UpdateFade();

        if( m_LateLoadFrameCount > 0 )
        {
            m_LateLoadFrameCount--;
            if( m_LateLoadFrameCount == 0 )
                m_CurrScene.LateLoadScene();
            return;
        }

        m_CurrScene.UpdateScene();
    }

    private void ChangeScene( SceneType sceneType )
    {
        if( m_CurrScene != null )
        {
            m_CurrScene.DestroyScene();
            Destroy( m_CurrScene.gameObject );
            m_CurrScene = null;
        }

        GameObject sceneObj = new GameObject( sceneType.ToString() );
        switch( sceneType )
        {
            case SceneType.LogoScene:   m_CurrScene = sceneObj.AddComponent<LogoScene>(); break;
            case SceneType.StartScene:  m_CurrScene = sceneObj.AddComponent<StartScene>(); break;
            case SceneType.FriendScene: m_CurrScene = sceneObj.AddComponent<FriendScene>(); break;
            case SceneType.GameScene:   m_CurrScene = sceneObj.AddComponent<GameScene>(); break;
        }
        m_CurrSceneType = sceneType;

        m_LateLoadFrameCount = LATELOAD_FRAME_COUNT;
        m_CurrScene.LoadScene();
    }
}
