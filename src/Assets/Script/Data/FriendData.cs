/*
 * Describes one friend, either filled in by setters or copied from a PlayerData. Profile, score
 * and rank values sit in plain fields. Reset timers and update times go through
 * UnityMemoryProtector as index/buffer pairs. LoadProfileImage fills the cached texture the first
 * time and reuses it on later calls.
 */
using UnityEngine;
using System;
using Util;

public class FriendData
{
	/// <summary>
	/// Plain fields; the protected index/buffer pairs below hold the timer and timestamp values.
	/// </summary>
	private long    m_ID;
    private string  m_NickName;
	private bool   m_MessageBlockedKakao;
    private string  m_ProfileImgUrl;
    private Texture2D m_ProfileImg;
	private int     m_Level;
	private int     m_Score;
	private int     m_LastScore;
	private int     m_HeartScore;    
    private int     m_ScoreRank;
	private int     m_LastScoreRank;
	private int     m_HeartRank;
    private bool    m_MessageBlocked;
    private bool    m_Unregisterd;
    
    private int m_HeartResetTimeIndex;
    private byte[] m_HeartResetTimeBuffer;
    private int m_GiftResetTimeIndex;
    private byte[] m_GiftResetTimeBuffer;
    private int m_InviteResetTimeIndex;
    private byte[] m_InviteResetTimeBuffer;
    private int m_GiftUpdatedTimeIndex;
    private byte[] m_GiftUpdatedTimeBuffer;
    private int m_InviteUpdatedTimeIndex;
    private byte[] m_InviteUpdatedTimeBuffer;

    /// <summary>
    /// Setting every protected property here writes its buffer, so the getters have data before
    /// their first read.
    /// </summary>
    public FriendData()
    {
        m_ID = 0;
        m_NickName = string.Empty;
        m_MessageBlockedKakao = false;
        m_ProfileImgUrl = string.Empty;
        m_ProfileImg = null;
        m_Level = 0;
        m_Score = 0;
        m_LastScore = 0;
        m_HeartScore = 0;
        m_ScoreRank = 0;
        m_LastScoreRank = 0;
        m_HeartRank = 0;
        m_MessageBlocked = false;
        m_Unregisterd = false;
        HeartResetSec = 0f;
        GiftResetSec = 0f;
        InviteResetSec = 0f;
        GiftUpdatedTime = 0;
        InviteUpdatedTime = 0;
    }

    /// <summary>
    /// Runs the default constructor first, then copies profile and score data only; HeartScore, all
    /// ranks, Unregisterd and every timer stay at their zero defaults.
    /// </summary>
    public FriendData(PlayerData pData) : this()
    {
        m_ID = pData.ID;
        m_NickName = pData.NickName;
        m_MessageBlockedKakao = pData.MsgBlockedKakao;
        m_ProfileImgUrl = pData.PictureUrl;
        m_ProfileImg = pData.Picture;
        m_Level = pData.Level;
        m_Score = pData.Score;
        m_LastScore = pData.LastScore;
        m_MessageBlocked = pData.MsgBlocked; 
    }

    public long ID
    {
        get { return m_ID; }
        set { m_ID = value; }
    }

    public string NickName
    {
        get { return m_NickName; }
        set { m_NickName = value; }
    }

    public bool MsgBlockedKakao
    {
        get { return m_MessageBlockedKakao; }
        set { m_MessageBlockedKakao = value; }
    }

    public string PictureUrl
    {
        get { return m_ProfileImgUrl; }
        set { m_ProfileImgUrl = value; }
    }

    public Texture2D Picture
    {
        get { return m_ProfileImg; }
        set { m_ProfileImg = value; }
    }

    public int Level
    {
        get { return m_Level; }
        set { m_Level = value; }
    }

    public int Score
    {
        get { return m_Score; }
        set { m_Score = value; }
    }

    public int LastScore
    {
        get { return m_LastScore; }
        set { m_LastScore = value; }
    }

    public int HeartScore
    {
        get { return m_HeartScore; }
        set { m_HeartScore = value; }
    }

    public int ScoreRank
    {
        get { return m_ScoreRank; }
        set { m_ScoreRank = value; }
    }

    public int LastScoreRank
    {
        get { return m_LastScoreRank; }
        set { m_LastScoreRank = value; }
    }

    public int HeartRank
    {
        get { return m_HeartRank; }
        set { m_HeartRank = value; }
    }

    /// <summary>
    /// Blocked if either flag is set. The setter changes only m_MessageBlocked, so setting false
    /// still reads true when MsgBlockedKakao is true.
    /// </summary>
    public bool MsgBlocked
    {
        get { return m_MessageBlockedKakao || m_MessageBlocked; }
        set { m_MessageBlocked = value; }
    }

    public bool Unregisterd
    {
        get { return m_Unregisterd; }
        set { m_Unregisterd = value; }
    }
  
    public float HeartResetSec
    {
        get
        {
            float value = 0f;
            UnityMemoryProtector.Decrypt(ref value, m_HeartResetTimeBuffer, m_HeartResetTimeIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_HeartResetTimeBuffer, ref m_HeartResetTimeIndex); }
    }
    public float GiftResetSec
    {
        get
        {
            float value = 0f;
            UnityMemoryProtector.Decrypt(ref value, m_GiftResetTimeBuffer, m_GiftResetTimeIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_GiftResetTimeBuffer, ref m_GiftResetTimeIndex); }
    }
    public float InviteResetSec
    {
        get
        {
            float value = 0f;
            UnityMemoryProtector.Decrypt(ref value, m_InviteResetTimeBuffer, m_InviteResetTimeIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_InviteResetTimeBuffer, ref m_InviteResetTimeIndex); }
    }
    /// <summary>
    /// The Int64 is stored as its decimal string and parsed on read, e.g. 1234567 is written as
    /// "1234567" and parsed back; the constructor's 0 keeps the first read parseable.
    /// </summary>
    public Int64 GiftUpdatedTime
    {
        get
        {
            string value = string.Empty;
            UnityMemoryProtector.Decrypt(ref value, m_GiftUpdatedTimeBuffer, m_GiftUpdatedTimeIndex);
            return Int64.Parse(value);
        }
        set { UnityMemoryProtector.Encrypt(value.ToString(), ref m_GiftUpdatedTimeBuffer, ref m_GiftUpdatedTimeIndex); }
    }
    public Int64 InviteUpdatedTime
    {
        get
        {
            string value = string.Empty;
            UnityMemoryProtector.Decrypt(ref value, m_InviteUpdatedTimeBuffer, m_InviteUpdatedTimeIndex);
            return Int64.Parse(value);
        }
        set { UnityMemoryProtector.Encrypt(value.ToString(), ref m_InviteUpdatedTimeBuffer, ref m_InviteUpdatedTimeIndex); }
    }  

    /// <summary>
    /// Reuses the cached texture if one exists and then ignores www and resize; otherwise it builds
    /// the texture once from www and assigns it to the sprite's material.
    /// </summary>
    public void LoadProfileImage(SimpleSprite imageSprite, WWW www, bool resize)
    {
        if (m_ProfileImg != null)
        {
            imageSprite.renderer.material.mainTexture = m_ProfileImg;
            return;
        }

        if (resize)
        {
            // Target size is the sprite size times GL.Inst.UISizeToPixelRatio, truncated: width 80
            // with ratio 1.5 gives 120 pixels.
            int width = (int)(imageSprite.width * GL.Inst.UISizeToPixelRatio);
            int height = (int)(imageSprite.height * GL.Inst.UISizeToPixelRatio);
            // An RGB24 texture with no mipmaps is made at that size, and the downloaded bytes are
            // loaded into it.
            m_ProfileImg = new Texture2D(width, height, TextureFormat.RGB24, false);
            m_ProfileImg.LoadImage(www.bytes);
        }
        else
        {
            // Without resize, the texture from www is used as it arrives and becomes the cached
            // texture.
            m_ProfileImg = www.texture;
        }

        imageSprite.renderer.material.mainTexture = m_ProfileImg;
    }
}
