/*
 * Plays a short effect that begins collapsed to zero scale. After more than 1.5 seconds, it asks
 * the effect manager to destroy its game object and then invokes the optional end callback.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/LevelUp/ChocoFullEffect")]
public class ChocoFullEffect : EffectBase
{
    //=======================================================================================
    // 定数・列挙型
    //=======================================================================================
    private const float LIFE_DURATION = 1.5f;               // エフェクトの再生持続時間[s]

    //=======================================================================================
    // メンバ変数

    public System.Action m_EffectEndDele;

    //=======================================================================================
    // Start()

    protected override void Start()
    {
        base.Start();
        // Applied after base.Start so that the object begins at zero size.
        m_AnimBtnObj.transform.localScale = Vector3.zero;
    }

    //=======================================================================================
    // Update()

    protected override void Update()
    {
        base.Update();
    }

    //=======================================================================================
    // ライフタイム更新処理

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        // Only time strictly past LIFE_DURATION ends the effect. Nothing clears the callback here,
        // so it also runs on every later UpdateLifeTime call.
        if (m_LifeDeltaTime > LIFE_DURATION) {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.ChocoFullEffect);
            if (m_EffectEndDele != null) {
                m_EffectEndDele();
            }
        }
    }
}
