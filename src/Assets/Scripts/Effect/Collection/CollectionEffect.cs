/*
 * Shows a collected item over twinkle particles. The item texture comes from
 * Textures/Popup/Collection/{CollectionType}/{ItemType}. The particles start in Start, before the
 * delay ends, and stop after 1.5 seconds of life, and at 2.5 seconds the object goes to the effect
 * manager.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/CollectionEffect")]
public class CollectionEffect : EffectBase
{
    private const string TEXTURE_RES_PATH   = "Textures/Popup/Collection/{0}/{1}";
    private const float  LIFE_DURATION      = 2.5f;
    private const float  PARTICLE_DURATION  = 1.5f;

    public CollectionType       m_CollectionType;
    public CollectionItemType   m_ItemType;

    protected GameObject    m_ItemAnimBtnObj;
    protected GameObject    m_ItemSpriteObj;
    protected GameObject    m_ParticleObj;
    protected UIButton      m_ItemAnimBtn;
    protected ParticleSystem m_Particle;

    protected override void Start()
    {
        base.Start ();

        // These calls leave the item button DISABLED from Start onward. AnimBtn only reaches
        // DISABLED when the delay ends.
        m_ItemAnimBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        m_ItemAnimBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        m_Particle.Play();
    }

    protected override void Update()
    {
        base.Update ();
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        m_ItemAnimBtnObj = m_AnimBtnObj.transform.FindChild("ItemBtn").gameObject;
        m_ItemSpriteObj  = m_AnimBtnObj.transform.FindChild("ItemBtn/BGSprite").gameObject;
        m_ParticleObj    = m_AnimBtnObj.transform.FindChild("TwinkleParticle").gameObject;

        m_ItemAnimBtn    = m_ItemAnimBtnObj.GetComponent<UIButton>();
        m_Particle       = m_ParticleObj.GetComponent<ParticleSystem>();
    }

    protected override void LoadTextures()
    {
        Texture2D itemTexture = Resources.Load(string.Format(TEXTURE_RES_PATH, m_CollectionType, m_ItemType)) as Texture2D;
        m_ItemSpriteObj.renderer.material.mainTexture = itemTexture;
    }

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        // Particle time is counted only from the start of life, so a 1 second delay gives about
        // 2.5 seconds of particles in total. The isPlaying check keeps Stop from repeating every
        // frame.
        if (m_LifeDeltaTime > PARTICLE_DURATION && m_Particle.isPlaying)
        {
            m_Particle.Stop();
        }

        if (m_LifeDeltaTime > LIFE_DURATION)
        {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.CollectionEffect);
        }
    }
}
