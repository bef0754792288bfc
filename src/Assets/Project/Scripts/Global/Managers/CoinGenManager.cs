/*
 * Adds one choco to PlayerData.Coin each time frame time adds up to CheckCoinRegenTime(). This
 * happens only while generation is on and the current scene is FriendScene or GameScene, and the
 * count stops at CheckCoinMax(). On the first such Update, GenerateOfflineCoin first credits the
 * chocos earned since LastLogoutTime. Two optional delegates let a UI hear about each added choco,
 * and, on every counting frame, the seconds left until the next one.
 */
using UnityEngine;
using System;

// 초코 생성 매니저 : 로비와 게임 씬에서 PlayerData.CheckCoinRegenTime() 초마다 초코 1개, CheckCoinMax() 까지.
[AddComponentMenu("Project/Global/Managers/CoinGenManager")]
public class CoinGenManager : MonoBehaviour
{
    private Action m_CoinGenDele = null;
    private Action<float> m_RemainTimeDele = null;

    private bool m_IsGenerating = true;
    private bool m_OfflineCoinGenerated = false;
    /// <summary>
    /// Seconds counted toward the next choco. It keeps the overshoot after each choco, takes the
    /// offline leftover, and is reset to zero while the count is at the max.
    /// </summary>
    private float m_DeltaTime = 0f;

    void Update()
    {
        if( m_IsGenerating == false || IsPlayerScene() == false )
            return;

        // 플레이어 데이터를 읽은 뒤 처음 한 번 : 지난 종료 이후의 초코.
        if( m_OfflineCoinGenerated == false )
        {
            m_OfflineCoinGenerated = true;
            GenerateOfflineCoin();
        }

        PlayerData playerData = DM.Inst.PlayerData;
        // At or above the max, nothing accrues and the partial count is dropped, so regeneration
        // restarts from zero once a choco is spent; the remaining-time delegate is not called then
        // either.
        if( playerData.Coin >= playerData.CheckCoinMax() )
        {
            m_DeltaTime = 0f;
            return;
        }

        float regenTime = playerData.CheckCoinRegenTime();
        m_DeltaTime += Time.deltaTime;
        if( m_DeltaTime >= regenTime )
        {
            // Subtracting rather than zeroing keeps the overshoot: with regenTime 300, a frame
            // that ends the count at 300.05 leaves 0.05, so the next choco is 299.95 s away. At
            // most one choco is added per frame.
            m_DeltaTime -= regenTime;
            playerData.Coin += 1;

            if( m_CoinGenDele != null )
                m_CoinGenDele();
        }

        if( m_RemainTimeDele != null )
            m_RemainTimeDele( regenTime - m_DeltaTime );
    }

    public void SetCoinGenDelegate( Action dele )
    {
        m_CoinGenDele = dele;
    }

    public void ClearCoinGenDelegate()
    {
        m_CoinGenDele = null;
    }

    public void SetRemainTimeDelegate( Action<float> dele )
    {
        m_RemainTimeDele = dele;
    }

    public void ClearRemainTimeDelegate()
    {
        m_RemainTimeDele = null;
    }

    public void StartGenerator()
    {
        m_IsGenerating = true;
    }

    public void StopGenerator()
    {
        m_IsGenerating = false;
    }

    // 마지막 로그아웃(LastLogoutTime) 이후 지난 시간만큼 생성한 초코를 더한다 (CheckCoinMax() 까지).
    public void GenerateOfflineCoin()
    {
        PlayerData playerData = DM.Inst.PlayerData;
        if( playerData.LastLogoutTime == 0L )
            return;

        double elapsedTime = ( DateTime.Now - DateTime.FromBinary( playerData.LastLogoutTime ) ).TotalSeconds;
        // The stamp moves to now before the checks below, so a second call counts only from this
        // moment, even when nothing is credited.
        playerData.LastLogoutTime = DateTime.Now.ToBinary();
        if( elapsedTime <= 0.0 )
            return;

        float regenTime = playerData.CheckCoinRegenTime();
        int coinMax = playerData.CheckCoinMax();
        if( playerData.Coin >= coinMax )
            return;

        // With 1000 s elapsed and regenTime 300, coinCount is 3 and the leftover 100 s joins the
        // running count; Math.Min caps the total at coinMax, and the leftover is still added.
        int coinCount = (int) ( elapsedTime / regenTime );
        playerData.Coin = Math.Min( coinMax, playerData.Coin + coinCount );
        m_DeltaTime += (float) ( elapsedTime - coinCount * (double) regenTime );

        if( m_CoinGenDele != null )
            m_CoinGenDele();
    }

    // 플레이어 데이터가 로드된 씬 (로비, 게임).
    private bool IsPlayerScene()
    {
        if( GL.Inst.SceneMgr == null )
            return false;

        SceneType sceneType = GL.Inst.SceneMgr.CurrSceneType;
        return sceneType == SceneType.FriendScene || sceneType == SceneType.GameScene;
    }
}
