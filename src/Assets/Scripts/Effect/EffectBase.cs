/*
 * Runs derived effects in two phases. Start finds the child objects before loading textures, so
 * subclass texture code can use what was found. Update counts up to m_DelayDuration, sets AnimBtn
 * to DISABLED, and from then on runs the subclass lifetime every frame.
 */
using UnityEngine;

public abstract class EffectBase : MonoBehaviour
{
    public float m_DelayDuration;

    protected GameObject m_AnimBtnObj;
    protected UIButton   m_AnimBtn;

    protected float      m_DelayDeltaTime;
    protected float      m_LifeDeltaTime;
    protected bool       m_IsStarted;

    protected virtual void Start()
    {
        FindGameObjects();
        LoadTextures();

        m_DelayDeltaTime = 0f;
        m_LifeDeltaTime = 0f;
        m_IsStarted = false;
    }

    protected virtual void Update()
    {
        // The two checks are separate, so the frame that ends the delay also runs UpdateLifeTime.
        // With a 0.5 delay and 0.2 second frames, life starts on the third frame, at 0.6.
        if (m_IsStarted == false)
        {
            UpdateDelayTime();
        }

        if (m_IsStarted)
        {
            UpdateLifeTime();
        }
    }

    protected virtual void FindGameObjects()
    {
        m_AnimBtnObj    = gameObject.transform.FindChild("AnimBtn").gameObject;
        m_AnimBtn       = m_AnimBtnObj.GetComponent<UIButton>();
    }

    protected virtual void LoadTextures()
    {
    }

    protected virtual void UpdateDelayTime()
    {
        m_DelayDeltaTime += Time.deltaTime;
        if (m_DelayDeltaTime > m_DelayDuration)
        {
            m_AnimBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            m_IsStarted = true;
        }
    }

    protected virtual void UpdateLifeTime()
    {
    }
}
