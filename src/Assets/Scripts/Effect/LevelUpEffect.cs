/*
 * Runs a four-second effect in phases driven by two timers that advance together each frame. For
 * the first 0.4 seconds the particles and light stay idle. After that the star particles start,
 * the light sprite begins to blink and rotate, and the background swaps between two loaded
 * textures every 0.1 seconds. From 3.6 seconds the code calls Stop on playing particles and fires
 * the end callback once, and past 4 seconds it asks the effect manager to destroy the object.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/LevelUp/LevelUpEffect")]
public class LevelUpEffect : EffectBase
{
    //=======================================================================================
    // 定数・列挙型
    //=======================================================================================
    private const string TEXTURE_RES_PATH = "Textures/Effect/LevelUp/";
    private const float LIFE_DURATION = 4.0f;               // エフェクトの再生持続時間[s]
    private const float APPER_DURATION = 0.4f;              // アパーションの出現時間[s]
    private const float DISAPPER_DURATION = 0.4f;           // アパーションの消失時間[s]
    private const float LIGHT_ANGULAR_VELOCITY = 0.1f;      // ライトのスプライトの角速度[rev/s]
    private const float LIGHT_HIDE_DURATION = 0.05f;        // ライトのスプライトの点滅非表示持続時間[s]
    private const float LIGHT_SHOW_DURATION = 0.1f;         // ライトのスプライトの点滅表示持続時間[s]
    private const float LEVELUP_BLINK_INTERVAL = 0.1f;      // leveup文字の点滅間隔[s]

    //=======================================================================================
    // メンバ変数

    public System.Action m_EffectEndDele;
    private GameObject m_LightSpriteObj;                    // ライトのスプライトのゲームオブジェクト
    private GameObject m_StarParticleObj;                   // 星のパーティクルのゲームオブジェクト
    private GameObject m_BGSpriteObj;                       // 背景のスプライトのゲームオブジェクト
    private Texture2D[] m_BGTextures;                       // 背景のマテリアルテクスチャ

    private ParticleSystem m_StarParticle;                  // 星のパーティクル
    private LinearRotate m_LightRotator;                    // ライトのスプライトの回転コンポーネント
    private BlinkByScale m_LightBlinker;                    // ライトのスプライトの点滅コンポーネント

    private float m_DeltaTime;                              // ライフタイムの更新処理情報
    /// <summary>
    /// Carries the time since the last background swap. Each swap subtracts one interval from it
    /// instead of resetting it to zero.
    /// </summary>
    private float m_BlinkDeltaTime;                         // 点滅時間計測用
    private int m_BGIndex;                                  // 背景マテリアルテクスチャの配列インデックス

    //=======================================================================================
    // Start()

    protected override void Start()
    {
        base.Start();
        m_AnimBtnObj.transform.localScale = Vector3.zero;

        m_DeltaTime = 0f;
        m_BlinkDeltaTime = 0f;
        m_BGIndex = 0;

        // m_LightSpriteObj must already be set by FindGameObjects at this point, or AddComponent
        // throws NullReferenceException. The rotator and blinker are only configured here, and
        // UpdateEffectState switches them on once the appear time passes.
        m_LightRotator = m_LightSpriteObj.AddComponent<LinearRotate>();
        m_LightRotator.m_Velocity = LIGHT_ANGULAR_VELOCITY;
        m_LightRotator.m_Axis = - Vector3.forward;

        m_LightBlinker = m_LightSpriteObj.AddComponent<BlinkByScale>();
        m_LightBlinker.m_HideDuration = LIGHT_HIDE_DURATION;
        m_LightBlinker.m_ShowDuration = LIGHT_SHOW_DURATION;
    }

    //=======================================================================================
    // Update()

    protected override void Update()
    {
        base.Update();
    }

    //=======================================================================================
    // ゲームオブジェクト検出処理

    protected override void FindGameObjects()
    {
        base.FindGameObjects();
        // FindChild returns null for a missing child, so a prefab without LightSprite,
        // StarParticle or BGSprite makes .gameObject throw.
        m_LightSpriteObj = m_AnimBtnObj.transform.FindChild("LightSprite").gameObject;
        m_StarParticleObj = m_AnimBtnObj.transform.FindChild("StarParticle").gameObject;
        m_BGSpriteObj = m_AnimBtnObj.transform.FindChild("BGSprite").gameObject;

        m_StarParticle = m_StarParticleObj.GetComponent<ParticleSystem>();
    }

    //=======================================================================================
    // テクスチャ読込処理

    protected override void LoadTextures()
    {
        m_BGTextures = new Texture2D[2];
        // Resources.Load with the as cast yields null if the asset is missing or is not a texture.
        // Index 0 is shown first to match m_BGIndex starting at 0.
        m_BGTextures[0] = Resources.Load(TEXTURE_RES_PATH + "LevelUp_N") as Texture2D;
        m_BGTextures[1] = Resources.Load(TEXTURE_RES_PATH + "LevelUp_O") as Texture2D;

        m_BGSpriteObj.renderer.material.mainTexture = m_BGTextures[0];
    }

    //=======================================================================================
    // ライフタイム更新処理

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        if (m_LifeDeltaTime > LIFE_DURATION) {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.LevelUpEffect);
        }
        else {
            UpdateEffectState();
        }
    }

    private void UpdateEffectState()
    {
        m_DeltaTime += Time.deltaTime;

        // After 0.4 seconds, on any frame where the particles are not playing, this starts them
        // and switches on the blinker and rotator together.
        if (m_DeltaTime > APPER_DURATION) {
            if (! m_StarParticle.isPlaying) {
                m_StarParticle.Play();
                m_LightBlinker.Blink = true;
                m_LightRotator.Rotate = true;
            }
        }

        if (m_StarParticle.isPlaying) {
            m_BlinkDeltaTime += Time.deltaTime;
            // Subtracting the interval keeps leftover time. With 0.0 carried and a deltaTime of
            // 0.12, the total of 0.12 passes 0.1, the texture swaps, and 0.02 carries into the
            // next frame. At most one swap happens per frame.
            if (m_BlinkDeltaTime > LEVELUP_BLINK_INTERVAL) {
                m_BlinkDeltaTime -= LEVELUP_BLINK_INTERVAL;
                m_BGIndex = (m_BGIndex == 0) ? 1 : 0;
                m_BGSpriteObj.renderer.material.mainTexture = m_BGTextures[m_BGIndex];
            }
        }

        // The threshold is 4.0 minus 0.4, which is 3.6 seconds. Nulling the callback after calling
        // it keeps it from firing again on later frames.
        if (m_DeltaTime > LIFE_DURATION - DISAPPER_DURATION) {
            if (m_StarParticle.isPlaying) {
                m_StarParticle.Stop();
            }
            if (m_EffectEndDele != null) {
                m_EffectEndDele();
                m_EffectEndDele = null;
            }
        }
    }
}
