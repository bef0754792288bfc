/*
 * Shows a two-second effect whose background texture is chosen by m_EffectType. Once the elapsed
 * time passes the limit, it asks the effect manager to destroy its game object.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/SpecialChocoEffect")]
public class SpecialChocoEffect : EffectBase
{
    //=======================================================================================
    // 定数・列挙型
    //=======================================================================================
    private const string TEXTURE_RES_PATH = "Textures/Effect/SpecialChoco/";
    private const float LIFE_DURATION = 2.0f;               // エフェクトの再生持続時間[s]

    //=======================================================================================
    // メンバ変数

    public SpecialChocoType m_EffectType;

    protected GameObject m_BGSpriteObj;                     // 背景のスプライトのゲームオブジェクト

    //=======================================================================================
    // Start()

    protected override void Start()
    {
        base.Start();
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
    }

    //=======================================================================================
    // テクスチャ読込処理

    protected override void LoadTextures()
    {
        // m_EffectType must hold the wanted type before this runs, because the path is
        // TEXTURE_RES_PATH plus the enum member's name. A member named Star would load
        // Textures/Effect/SpecialChoco/Star, so renaming a member changes which asset loads. A
        // missing asset leaves null as the texture.
        Texture2D bgTexture = Resources.Load(TEXTURE_RES_PATH + m_EffectType.ToString()) as Texture2D;
        m_BGSpriteObj.renderer.material.mainTexture = bgTexture;
    }

    //=======================================================================================
    // ライフタイム更新処理

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        // Destruction is requested once the elapsed time is strictly above 2.0 seconds, and no
        // callback runs.
        if (m_LifeDeltaTime > LIFE_DURATION) {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.SpecialChocoEffect);
        }
    }
}
