/*
 * Shows a 2.5-second effect that starts at zero scale, with a background texture chosen by
 * m_EffectType and a light sprite that begins to blink and rotate after 0.4 seconds. A single
 * timer, m_LifeDeltaTime, drives both the light's start and the destroy request to the effect
 * manager.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/SpecialCoinEffect")]
public class SpecialCoinEffect : EffectBase
{
    //=======================================================================================
    // 定数・列挙型
    //=======================================================================================
    private const string TEXTURE_RES_PATH = "Textures/Effect/SpecialCoin/";
    private const float LIFE_DURATION = 2.5f;               // エフェクトの再生持続時間[s]
    private const float APPER_DURATION = 0.4f;              // アパーションの出現時間[s]
    private const float LIGHT_ANGULAR_VELOCITY = 0.1f;      // ライトのスプライトの角速度[rev/s]
    private const float BLINK_INTERVAL = 0.1f;              // 背景およびライトのスプライトの点滅間隔[s]

    //=======================================================================================
    // メンバ変数

    public SpecialCoinType m_EffectType;

    protected GameObject m_BGSpriteObj;                     // 背景のスプライトのゲームオブジェクト
    protected GameObject m_LightSpriteObj;                  // ライトのスプライトのゲームオブジェクト

    private LinearRotate m_LightRotator;                    // ライトのスプライトの回転コンポーネント
    private BlinkByScale m_LightBlinker;                    // ライトのスプライトの点滅コンポーネント

    //=======================================================================================
    // Start()

    protected override void Start()
    {
        base.Start();
        m_AnimBtnObj.transform.localScale = Vector3.zero;

        // m_LightSpriteObj comes from FindGameObjects, which must run first or AddComponent throws
        // NullReferenceException. The blinker hides for 0.05 seconds and shows for BLINK_INTERVAL,
        // 0.1 seconds, and UpdateLifeTime switches both components on later.
        m_LightRotator = m_LightSpriteObj.AddComponent<LinearRotate>();
        m_LightRotator.m_Velocity = LIGHT_ANGULAR_VELOCITY;
        m_LightRotator.m_Axis = - Vector3.forward;

        m_LightBlinker = m_LightSpriteObj.AddComponent<BlinkByScale>();
        m_LightBlinker.m_HideDuration = 0.05f;
        m_LightBlinker.m_ShowDuration = BLINK_INTERVAL;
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
        m_BGSpriteObj = m_AnimBtnObj.transform.FindChild("BGSprite").gameObject;
        m_LightSpriteObj = m_AnimBtnObj.transform.FindChild("LightSprite").gameObject;
    }

    //=======================================================================================
    // テクスチャ読込処理

    protected override void LoadTextures()
    {
        // The enum member name of m_EffectType becomes the file name under TEXTURE_RES_PATH, so it
        // must be set before this runs. A missing asset makes the as cast yield null, which is
        // then set as the main texture.
        Texture2D bgTexture = Resources.Load(TEXTURE_RES_PATH + m_EffectType.ToString()) as Texture2D;
        m_BGSpriteObj.renderer.material.mainTexture = bgTexture;
    }

    //=======================================================================================
    // ライフタイム更新処理

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        if (m_LifeDeltaTime > APPER_DURATION) {
            // Checking Blink makes the switch-on happen only on the first frame past 0.4 seconds,
            // not on every frame.
            if (! m_LightBlinker.Blink) {
                m_LightBlinker.Blink = true;
                m_LightRotator.Rotate = true;
            }
        }
        // This check is independent of the one above, so a single long frame that crosses both 0.4
        // and 2.5 seconds both enables the light and requests destruction.
        if (m_LifeDeltaTime > LIFE_DURATION) {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.SpecialCoinEffect);
        }
    }
}
