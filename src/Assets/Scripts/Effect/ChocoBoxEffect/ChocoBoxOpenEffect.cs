/*
 * Plays the box-open effect once the EffectBase delay ends. One of two background sprites is
 * shown, and from 2 seconds into the life phase the light's rotator and blinker are switched on
 * and the star particles play. At 4.2 seconds the particles stop and m_EffectEndDele receives
 * m_OpenType, and after 4.7 seconds the object goes to the effect manager for destruction.
 * ChocoFreeBox skips the particles, light and sound but still gets the sub animation.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/ChocoBox/ChocoBoxOpenEffect")]
public class ChocoBoxOpenEffect : EffectBase
{
    private const string TEXTURE_RES_PATH = "Textures/Effect/ChocoBoxOpen/{0}";
    private const float  LIFE_DURATION = 4.7f;
    private const float  APPER_DURATION = 2f;
    private const float  DISAPPER_DURATION = 0.5f;
    private const float  LIGHT_ANGULAR_VELOCITY = 0.1f;
    private const float  LIGHT_HIDE_DURATION = 0.05f;
    private const float  LIGHT_SHOW_DURATION = 0.1f;

    public ChocoBoxOpenType m_OpenType;
    public System.Action<ChocoBoxOpenType> m_EffectEndDele;

    private GameObject m_ABGSpriteAObj;
    private GameObject m_ABGSpriteBObj;
    private GameObject m_LightSpriteObj;
    private GameObject m_StarParticleObj;

    private GameObject m_SubAnimObj;
    private GameObject m_SABGSpriteObj;
    private GameObject m_SAChocoPlusBtnObj;
    private GameObject m_SACommonBtnObj;
    private Texture2D[] m_SABGTextures;

    private ParticleSystem m_StarParticle;
    private LinearRotate m_LightRotator;
    private BlinkByScale m_LightBlinker;
    private float m_DeltaTime;
    /// <summary>
    /// Decides which background each life frame shows: true shows BGSprite, false shows BGSprite1.
    /// </summary>
    public bool m_SetBoxType;

    protected override void Start()
    {
        base.Start();

        // AnimBtn starts at zero scale and the light starts hidden. base.Start has already run
        // FindGameObjects, which hides both BG sprites.
        m_AnimBtnObj.transform.localScale = Vector3.zero;
        m_LightSpriteObj.SetActiveRecursively(false);

        m_DeltaTime = 0f;

        // The rotator and blinker are added here rather than found, and UpdateEffectState depends
        // on them being present.
        m_LightRotator = m_LightSpriteObj.AddComponent<LinearRotate>();
        m_LightRotator.m_Velocity = LIGHT_ANGULAR_VELOCITY;
        m_LightRotator.m_Axis = -Vector3.forward;

        m_LightBlinker = m_LightSpriteObj.AddComponent<BlinkByScale>();
        m_LightBlinker.m_HideDuration = LIGHT_HIDE_DURATION;
        m_LightBlinker.m_ShowDuration = LIGHT_SHOW_DURATION;

        SetSubAnim();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        m_ABGSpriteAObj     = m_AnimBtnObj.transform.FindChild("BGSprite").gameObject;
        m_ABGSpriteBObj     = m_AnimBtnObj.transform.FindChild("BGSprite1").gameObject;
        m_LightSpriteObj    = m_AnimBtnObj.transform.FindChild("LightSprite").gameObject;
        m_StarParticleObj   = gameObject.transform.FindChild("StarParticle").gameObject;
        m_StarParticle      = m_StarParticleObj.GetComponent<ParticleSystem>();

        m_SubAnimObj        = gameObject.transform.FindChild("SubAnim").gameObject;
        m_SABGSpriteObj     = m_SubAnimObj.transform.FindChild("BGSprite").gameObject;
        m_SAChocoPlusBtnObj = m_SubAnimObj.transform.FindChild("ChocoPlusBtn").gameObject;
        m_SACommonBtnObj    = m_SubAnimObj.transform.FindChild("CommonBtn").gameObject;
        m_ABGSpriteAObj.SetActiveRecursively(false);
        m_ABGSpriteBObj.SetActiveRecursively(false);
    }

    protected override void LoadTextures()
    {
        // Builds the path from the enum name, for example
        // Textures/Effect/ChocoBoxOpen/ChocoFreeBox. A missing resource gives null, which clears
        // the sub-animation texture.
        Texture2D boxTexture    = Resources.Load(string.Format(TEXTURE_RES_PATH, m_OpenType)) as Texture2D;
        m_SABGSpriteObj.renderer.material.mainTexture = boxTexture;
    }

    protected override void UpdateLifeTime()
    {
        // Runs every life frame, so changing m_SetBoxType during the effect swaps the backgrounds
        // on the next frame.
        if (m_SetBoxType)
        {
            m_ABGSpriteAObj.SetActiveRecursively(true);
            m_ABGSpriteBObj.SetActiveRecursively(false);
        }
        else
        {
            m_ABGSpriteAObj.SetActiveRecursively(false);
            m_ABGSpriteBObj.SetActiveRecursively(true);
        }

        m_LifeDeltaTime += Time.deltaTime;

        if (m_LifeDeltaTime > LIFE_DURATION)
        {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.ChocoBoxOpenEffect);
        }
        else
        {
            UpdateEffectState();
        }
    }

    private GameObject SubAnimBtnObj
    {
        get
        {
            // With only a default case, every m_OpenType yields m_SACommonBtnObj.
            switch (m_OpenType)
            {
            default:            return m_SACommonBtnObj;
            }
        }
    }

    private void UpdateEffectState()
    {
        m_DeltaTime += Time.deltaTime;

        // star show
        if (m_DeltaTime > APPER_DURATION && m_LightBlinker.Blink == false)
        {
            m_LightBlinker.Blink = true;
            m_LightRotator.Rotate = true;

            if (m_OpenType != ChocoBoxOpenType.ChocoFreeBox)
            {
                m_StarParticle.Play();
                m_LightSpriteObj.SetActiveRecursively(true);

                GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GainCollection);
            }

            PlaySubAnim();
        }

        // effect end
        if (m_DeltaTime > (LIFE_DURATION - DISAPPER_DURATION))
        {
            if (m_StarParticle.isPlaying)
            {
                m_StarParticle.Stop();
            }

            if (m_EffectEndDele != null)
            {
                m_EffectEndDele(m_OpenType);
                m_EffectEndDele = null;
            }
        }
    }

    private void SetSubAnim()
    {
        // Makes the sub-animation background a child of the chosen button and scales that button
        // to zero, so the background stays invisible until the button is scaled up.
        m_SABGSpriteObj.transform.parent = SubAnimBtnObj.transform;
        SubAnimBtnObj.transform.localScale = Vector3.zero;
    }

    private void PlaySubAnim()
    {
        // Uses the same DISABLED state that EffectBase sets on AnimBtn when its delay ends.
        SubAnimBtnObj.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);

    }
}
