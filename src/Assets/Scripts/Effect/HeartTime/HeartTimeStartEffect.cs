/*
 * Shows a friend's profile at the start of heart time, then plays a closing sequence that reports
 * the heart score. After the delay, the healing effect appears at 0.6 seconds. Once the life count
 * passes HeartPlayTime, the closing phase sets AnimBtn back to NORMAL and shows BGBtn. From 1
 * second it calls m_ScoreDele and counts the score up on screen, and about 5.5 seconds into
 * closing it calls m_EndDele and hands the object to the effect manager.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Project/Effect/HeartTime/HeartTimeStartEffect")]
public class HeartTimeStartEffect : EffectBase
{
    private const float APPER_DURATION          = 0.6f;
    private const float DISAPPER_STEP1_DURATION = 1f;
    private const float DISAPPER_STEP2_DURATION = 3f;
    private const float DISAPPER_STEP3_DURATION = 5.5f;
    private const float HEART_SCORE_DURATION    = 0.5f;

    /// <summary>
    /// Read from player data when the component instance is created, not when Start runs.
    /// </summary>
    private readonly float LIFE_DURATION        = DM.Inst.PlayerData.HeartPlayTime;

    public System.Action m_ScoreDele;
    public System.Action m_EndDele;
    public FriendData    m_FriendData;
    private GameObject   m_HealingEffectObj;
    private GameObject   m_ImageObj;
    private GameObject   m_NickNameObj;
    private GameObject   m_ScoreTextObj;
    private GameObject   m_BGBtnObj;
    private SimpleSprite m_ImageSprite;
    private SpriteText   m_NickNameText;
    private SpriteText   m_ScoreText;
    private float        m_DeltaTime;
    private float        m_DisapperDeltaTime;
    private float        m_HeartScoreDeltaTime;
    private int          m_HeartScoreForUI;
    
    protected override void Start()
    {
        base.Start();

        m_HealingEffectObj.SetActiveRecursively(false);
        m_ScoreTextObj.SetActiveRecursively(false);
        m_BGBtnObj.SetActiveRecursively(false);

        // The life count starts at the delay, so the delay counts toward HeartPlayTime, while
        // m_DeltaTime starts at zero.
        m_LifeDeltaTime             = m_DelayDuration;
        m_DeltaTime                 = 0f;
        m_DisapperDeltaTime         = 0f;
        m_HeartScoreDeltaTime       = 0f;

        SetProfileUI();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();
        
        m_BGBtnObj          = gameObject.transform.FindChild("BGBtn").gameObject;
        m_HealingEffectObj  = m_AnimBtnObj.transform.FindChild("HealingEffect").gameObject;
        m_ImageObj          = m_AnimBtnObj.transform.FindChild("FriendProfile/ImageArea").gameObject;
        m_NickNameObj       = m_AnimBtnObj.transform.FindChild("FriendProfile/NickName").gameObject;
        m_ScoreTextObj      = m_AnimBtnObj.transform.FindChild("FriendProfile/ScoreText").gameObject;

        m_ImageSprite       = m_ImageObj.GetComponent<SimpleSprite>();
        m_NickNameText      = m_NickNameObj.GetComponent<SpriteText>();
        m_ScoreText         = m_ScoreTextObj.GetComponent<SpriteText>();
    }

    protected override void LoadTextures()
    {
    }

    protected override void UpdateLifeTime()
    {
        // Returns before any timer advances, so open popups lengthen the effect. The delay phase
        // in EffectBase is not paused.
        if (GL.Inst.PopupMgr.HasPopup())
        {
            return;
        }

        m_LifeDeltaTime += Time.deltaTime;

        if (m_LifeDeltaTime > LIFE_DURATION + DISAPPER_STEP3_DURATION)
        {
            if (m_EndDele != null)
            {
                m_EndDele();
                m_EndDele = null;
            }

            GL.Inst.EffectMgr.DestroyEffect(gameObject, EffectType.HeartTimeStartEffect);
        }
        else
        {
            UpdateEffectState();
        }
    }

    private void UpdateEffectState()
    {
        m_DeltaTime += Time.deltaTime;

        // healinging effect show
        if (m_DeltaTime > APPER_DURATION && m_HealingEffectObj.active == false)
        {
            m_HealingEffectObj.SetActiveRecursively(true);
        }

        // healinging effect disappear
        if (m_DeltaTime > (LIFE_DURATION - m_DelayDuration))
        {
            UpdateDisappear();
        }
    }

    private void UpdateDisappear()
    {
        m_DisapperDeltaTime += Time.deltaTime;

        if (m_DisapperDeltaTime < DISAPPER_STEP1_DURATION)
        {
            // The DISABLED check makes the switch to NORMAL and the showing of BGBtn happen once,
            // on the first closing frame.
            if (m_AnimBtn.controlState == UIButton.CONTROL_STATE.DISABLED)
            {
                m_AnimBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                m_BGBtnObj.SetActiveRecursively(true);
            }
        }
        else if (m_DisapperDeltaTime < DISAPPER_STEP2_DURATION)
        {
            UpdateHeartScore();
        }
        else if (m_DisapperDeltaTime < DISAPPER_STEP3_DURATION)
        {
            
        }
    }

    private void UpdateHeartScore()
    {
        if (m_ScoreDele != null)
        {
            // The score is read before m_ScoreDele runs, so the display shows the value from
            // before the callback. Clearing the delegate keeps this block to one frame, and
            // without a delegate the score text stays hidden.
            m_HeartScoreForUI = DM.Inst.PlayerData.HeartScore;
            m_ScoreDele();
            m_ScoreDele = null;

            m_ScoreTextObj.SetActiveRecursively(true);
            m_HealingEffectObj.SetActiveRecursively(false);
        }

        m_HeartScoreDeltaTime += Time.deltaTime;

        // Add 하트 point
        if (m_HeartScoreDeltaTime < HEART_SCORE_DURATION)
        {
            // Counts up linearly over 0.5 seconds: a score of 300 at 0.2 seconds shows 120,
            // truncated by the int cast, and the full 300 shows from 0.5 seconds on.
            int stepScore = (int)((m_HeartScoreForUI * m_HeartScoreDeltaTime) / HEART_SCORE_DURATION);
            m_ScoreText.Text = stepScore.ToString();
        }
        else
        {
            m_ScoreText.Text = m_HeartScoreForUI.ToString();
        }
    }

    private void SetProfileUI()
    {
        // m_FriendData must be assigned before Start, which reads it here.
        m_NickNameText.Text = m_FriendData.NickName;
        SetProfileImage();
    }

    private void SetProfileImage()
    {
        // A cached Picture is used directly. Otherwise a non-empty PictureUrl is downloaded, and
        // an empty URL leaves the image unchanged.
        if (m_FriendData.Picture == null)
        {
            if (m_FriendData.PictureUrl == null || m_FriendData.PictureUrl.Length == 0)
            {
                return;
            }

            StartCoroutine(LoadProfileImage());
        }
        else
        {
            if (m_ImageSprite.renderer.material.mainTexture != m_FriendData.Picture)
            {
                m_ImageSprite.renderer.material.mainTexture = m_FriendData.Picture;
            }
        }
    }

    private IEnumerator LoadProfileImage()
    {
        WWW www = new WWW(m_FriendData.PictureUrl);
        yield return www;

        // A failed download leaves the profile image unchanged.
        if (www.isDone && www.error == null)
        {
            m_FriendData.LoadProfileImage(m_ImageSprite, www, true);
        }
    }
}
