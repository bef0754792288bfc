/*
 * Shows the heart-time effect with its particles hidden until the delay ends. The object goes to
 * the effect manager once the life count passes the player's HeartPlayTime.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/HeartTime/HeartTimeEffect")]
public class HeartTimeEffect : EffectBase
{
    private const float APPER_DURATION      = 0.6f;
    private readonly float LIFE_DURATION    = DM.Inst.PlayerData.HeartPlayTime;

    private GameObject m_ParticleObj;

    protected override void Start()
    {
        base.Start();

        // Starting the life count at the delay makes the delay part of HeartPlayTime. With a
        // HeartPlayTime of 10 and a 2 second delay, the life phase runs 8 seconds.
        m_LifeDeltaTime = m_DelayDuration;

        m_ParticleObj.SetActiveRecursively(false);
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        m_ParticleObj = m_AnimBtnObj.transform.FindChild("Particles").gameObject;
    }

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        if (m_LifeDeltaTime > LIFE_DURATION)
        {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.HeartTimeEffect);
        }
        else
        {
            // particle show
            if (m_ParticleObj.active == false)
            {
                m_ParticleObj.SetActiveRecursively(true);
            }
        }
    }
}
