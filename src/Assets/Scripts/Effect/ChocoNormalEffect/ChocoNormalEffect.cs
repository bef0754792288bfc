/*
 * Makes the three child planes Plane00 to Plane02 fade along with AnimBtn. Every life frame, each
 * plane takes the alpha of AnimBtn's material while keeping its own colour. After 1 second of life
 * the object goes to the effect manager.
 */
using UnityEngine;

[AddComponentMenu("Project/Effect/ChocoNormalEffect")]
public class ChocoNormalEffect : EffectBase
{
    private const float LIFE_DURATION = 1f;
    private const int   PLANE_COUNT = 3;

    private GameObject[] m_PlaneObj;
    /// <summary>
    /// Caches each plane's starting colour so that only alpha is replaced. Color is a struct, so
    /// the changed copy must be written back to the material.
    /// </summary>
    private Color[] m_PlaneColor;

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

        m_PlaneObj = new GameObject[PLANE_COUNT];
        m_PlaneColor = new Color[PLANE_COUNT];

        for (int i = 0; i < PLANE_COUNT; i++)
        {
            // The format {0:00} pads the index, so 0 gives Plane00.
            m_PlaneObj[i] = m_AnimBtnObj.transform.FindChild(string.Format("Plane{0:00}", i)).gameObject;
            m_PlaneColor[i] = m_PlaneObj[i].renderer.material.color;
            m_PlaneColor[i].a = m_AnimBtnObj.renderer.material.color.a;
            m_PlaneObj[i].renderer.material.color = m_PlaneColor[i];
        }
    }

    protected override void UpdateLifeTime()
    {
        m_LifeDeltaTime += Time.deltaTime;

        if (m_LifeDeltaTime > LIFE_DURATION)
        {
            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.ChocoNormalEffect);
        }
        else
        {
            UpdatePlaneAlpha();
        }
    }

    private void UpdatePlaneAlpha()
    {
        for (int i = 0; i < PLANE_COUNT; i++)
        {
            m_PlaneColor[i].a = m_AnimBtnObj.renderer.material.color.a;
            m_PlaneObj[i].renderer.material.color = m_PlaneColor[i];
        }
    }
}
