/*
 * A timed popup effect for a completed collection. It loads a title texture and one texture per
 * CollectionItemType from paths built from m_CollectionType. It then adds a rotator and a blinker
 * to the light sprite. Each life tick adds frame time. Past 0.4 s it starts the star particles,
 * the blinking and the rotation, and disables the item button. Past 2.5 s it stops the particles,
 * and past 3 s it asks the effect manager to destroy the object.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/CollectionCompEffect")]
public class CollectionCompEffect : EffectBase
{
    private const string TEXTURE_PATH_TITLE = "Textures/Popup/Collection/{0}/title";
    private const string TEXTURE_PATH_ITEM = "Textures/Popup/Collection/{0}/{1}";
    private const float LIFE_DURATION = 3f;
    private const float APPER_DURATION = 0.4f;
    private const float DISAPPER_DURATION = 0.5f;
    private const float LIGHT_ANGULAR_VELOCITY = 0.1f;
    private const float LIGHT_HIDE_DURATION = 0.05f;
    private const float LIGHT_SHOW_DURATION = 0.1f;

    public CollectionType m_CollectionType;

    private GameObject m_LightSpriteObj;
    private GameObject m_StarParticleObj;
    private GameObject m_ItemObj;
    private UIButton m_ItemBtn;
    private ParticleSystem m_StarParticle;
    private LinearRotate m_LightRotator;
    private BlinkByScale m_LightBlinker;
    private float m_DeltaTime;

    protected override void Start()
    {
        base.Start();

        m_AnimBtnObj.transform.localScale = Vector3.zero;
        m_DeltaTime = 0f;

        // m_LightSpriteObj must already be set by FindGameObjects at this point, or AddComponent
        // fails on a null reference.
        m_LightRotator = m_LightSpriteObj.AddComponent<LinearRotate>();
        m_LightRotator.m_Velocity = LIGHT_ANGULAR_VELOCITY;
        m_LightRotator.m_Axis = -Vector3.forward;

        m_LightBlinker = m_LightSpriteObj.AddComponent<BlinkByScale>();
        m_LightBlinker.m_HideDuration = LIGHT_HIDE_DURATION;
        m_LightBlinker.m_ShowDuration = LIGHT_SHOW_DURATION;
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        m_LightSpriteObj    = m_AnimBtnObj.transform.FindChild("LightSprite").gameObject;
        m_StarParticleObj   = m_AnimBtnObj.transform.FindChild("StarParticle").gameObject;
        m_ItemObj           = m_AnimBtnObj.transform.FindChild("CollectionItem").gameObject;
        m_StarParticle      = m_StarParticleObj.GetComponent<ParticleSystem>();
        m_ItemBtn           = m_ItemObj.GetComponent<UIButton>();
    }

    protected override void LoadTextures()
    {
        GameObject titleSpriteObj;
        GameObject itemSpriteObj;
        string texturePath;

        titleSpriteObj = m_ItemObj.transform.FindChild("TitleSprite").gameObject;
        // The enum name fills the {0} slot. A type named X gives the path
        // "Textures/Popup/Collection/X/title".
        texturePath = string.Format(TEXTURE_PATH_TITLE, m_CollectionType.ToString());
        titleSpriteObj.renderer.material.mainTexture = Resources.Load(texturePath) as Texture2D;

        // 상자 오픈 당첨될 짜투리 아이템은 배경이 없으므로 Item00 ~ Item02만 Textures
        int count = (int) CollectionItemType.Max;
        for (int i = 0; i < count; i++)
        {
            // The child names are zero-padded, so i = 1 looks up "Items/Item01" and loads the
            // texture named after CollectionItemType 1.
            itemSpriteObj = m_ItemObj.transform.FindChild(string.Format("Items/Item{0:00}", i)).gameObject;
            texturePath = string.Format(TEXTURE_PATH_ITEM, m_CollectionType.ToString(), ((CollectionItemType)i).ToString());
            itemSpriteObj.renderer.material.mainTexture = Resources.Load(texturePath) as Texture2D;
        }
    }

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        // m_LifeDeltaTime grows by frame time, so destruction comes on the first frame after 3 s.
        // Until then each frame advances the appear and disappear stages.
        if (m_LifeDeltaTime > LIFE_DURATION)
        {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.CollectionCompleteEffect);
        }
        else
        {
            UpdateEffectState();
        }
    }

    private void UpdateEffectState()
    {
        m_DeltaTime += Time.deltaTime;

        // Checking Blink == false makes this block run once. Blink is set true inside it, so later
        // frames past 0.4 s skip it.
        if (m_DeltaTime > APPER_DURATION && m_LightBlinker.Blink == false)
        {
            m_StarParticle.Play();
            m_LightBlinker.Blink = true;
            m_LightRotator.Rotate = true;

            m_ItemBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
        // With LIFE_DURATION 3 and DISAPPER_DURATION 0.5, the particles stop after 2.5 s. The
        // isPlaying check stops them only once.
        if (m_DeltaTime > LIFE_DURATION - DISAPPER_DURATION && m_StarParticle.isPlaying)
        {
            m_StarParticle.Stop();
        }
    }
}
