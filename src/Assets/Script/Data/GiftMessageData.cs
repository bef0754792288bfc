/*
 * Holds one gift message: its ID, sender, gift type, count, heart score and expiry time. Each
 * value is passed through UnityMemoryProtector.Encrypt into its own index/buffer pair and read
 * back with Decrypt. Both IDs are stored as decimal strings and parsed back to Int64.
 */
using System;
using Util;

public class GiftMessageData
{

    private int m_MsgIDIndex;
    private byte[] m_MsgIDBuffer;
    private int m_SenderIDIndex;
    private byte[] m_SenderIDBuffer;
    private int m_GiftTypeIndex;
    private byte[] m_GiftTypeBuffer;
    private int m_GiftCountIndex;
    private byte[] m_GiftCountBuffer;
    private int m_HeartScoreIndex;
    private byte[] m_HeartScoreBuffer;
    private int m_ExpireTimeIndex;
    private byte[] m_ExpireTimeBuffer;

    /// <summary>
    /// MessageID starts at -1 and the other values at zero or None; writing them all gives every
    /// buffer data before it is first read.
    /// </summary>
    public GiftMessageData()
    {
        MessageID = -1;
        SenderID = 0;
        GiftType = GiftMessageType.None;
        GiftCount = 0;
        HeartScore = 0;
        ExpireTime = 0f;
    }

    /// <summary>
    /// Stored as text and parsed on each read, e.g. -1 becomes "-1" and then -1 again.
    /// </summary>
    public Int64 MessageID
    {
        get
        {
            string value = string.Empty;
            UnityMemoryProtector.Decrypt(ref value, m_MsgIDBuffer, m_MsgIDIndex);
            return Int64.Parse(value);
        }
        set { UnityMemoryProtector.Encrypt(value.ToString(), ref m_MsgIDBuffer, ref m_MsgIDIndex); }
    }
    public Int64 SenderID
    {
        get
        {
            string value = string.Empty;
            UnityMemoryProtector.Decrypt(ref value, m_SenderIDBuffer, m_SenderIDIndex);
            return Int64.Parse(value);
        }
        set { UnityMemoryProtector.Encrypt(value.ToString(), ref m_SenderIDBuffer, ref m_SenderIDIndex); }
    }
    public GiftMessageType GiftType
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_GiftTypeBuffer, m_GiftTypeIndex);
            return (GiftMessageType)value;
        }
        set { UnityMemoryProtector.Encrypt((int)value, ref m_GiftTypeBuffer, ref m_GiftTypeIndex); }
    }
    public int GiftCount
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_GiftCountBuffer, m_GiftCountIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_GiftCountBuffer, ref m_GiftCountIndex); }
    }
    public int HeartScore
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_HeartScoreBuffer, m_HeartScoreIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_HeartScoreBuffer, ref m_HeartScoreIndex); }
    }
    /// <summary>
    /// Stored with the float overloads; the getter starts from 0f before decoding.
    /// </summary>
    public float ExpireTime
    {
        get
        {
            float value = 0f;
            UnityMemoryProtector.Decrypt(ref value, m_ExpireTimeBuffer, m_ExpireTimeIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_ExpireTimeBuffer, ref m_ExpireTimeIndex); }
    }
}
