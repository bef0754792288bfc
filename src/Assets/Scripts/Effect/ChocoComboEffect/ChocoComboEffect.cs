/*
 * Shows a combo picture whose texture is chosen by m_EffectType's enum name. After EffectBase's
 * delay the picture lives 2 seconds, and then the object goes to the effect manager for
 * destruction.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/ChocoComboEffect")]
public class ChocoComboEffect : EffectBase
{
    private const string TEXTURE_RES_PATH   = "Textures/Effect/ChocoCombo/";
    private const float  LIFE_DURATION      = 2f;

    public ComboType m_EffectType;
    protected GameObject m_BGSpriteObj;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        m_BGSpriteObj = m_AnimBtnObj.transform.FindChild("BGSprite").gameObject;
    }

    protected override void LoadTextures()
    {
        // The enum name is appended to the folder path, so each ComboType needs a texture with
        // exactly that name under Resources.
        Texture2D effectTexture = Resources.Load(TEXTURE_RES_PATH + m_EffectType.ToString()) as Texture2D;
        m_BGSpriteObj.renderer.material.mainTexture = effectTexture;
    }

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        if (m_LifeDeltaTime > LIFE_DURATION)
        {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.ChocoComboEffect);
        }
    }
}
