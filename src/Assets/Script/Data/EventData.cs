/*
 * Holds one event record: an event type, a reward type, five integer parameters and three string
 * parameters. No value is kept as a plain field. Each one is passed to
 * UnityMemoryProtector.Encrypt, which fills a byte buffer and an index, and it is read back
 * through Decrypt from that same pair.
 */
using System;
using Util;

public class EventData
{
    /// <summary>
    /// Each value owns one index/buffer pair; Encrypt receives both by ref and may replace them, so
    /// a pair must never be shared between two properties.
    /// </summary>
    private int m_TypeIndex;
    private byte[] m_TypeBuffer;
    private int m_RewardTypeIndex;
    private byte[] m_RewardTypeBuffer;
    private int m_N1ValueIndex;
    private byte[] m_N1ValueBuffer;
    private int m_N2ValueIndex;
    private byte[] m_N2ValueBuffer;
    private int m_N3ValueIndex;
    private byte[] m_N3ValueBuffer;
    private int m_N4ValueIndex;
    private byte[] m_N4ValueBuffer;
    private int m_N5ValueIndex;
    private byte[] m_N5ValueBuffer;    
    private int m_S1ValueIndex;
    private byte[] m_S1ValueBuffer;
    private int m_S2ValueIndex;
    private byte[] m_S2ValueBuffer;
    private int m_S3ValueIndex;
    private byte[] m_S3ValueBuffer;

    /// <summary>
    /// Goes through every setter once so that each buffer and index pair has been written before
    /// any getter reads it; defaults are None, 0 and empty strings.
    /// </summary>
    public EventData() 
    {
        Type = ChocoEventType.None;
        RewardType = RewardGiftType.None;
        N1Value = 0;
        N2Value = 0;
        N3Value = 0;
        N4Value = 0;
        N5Value = 0;
        S1Value = string.Empty;
        S2Value = string.Empty;
        S3Value = string.Empty;
    }

    /// <summary>
    /// Enums are stored as their int value and cast back on read, so a decoded int with no matching
    /// member still comes back as that raw enum value.
    /// </summary>
    public ChocoEventType Type
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_TypeBuffer, m_TypeIndex);
            return (ChocoEventType)value;
        }
        set { UnityMemoryProtector.Encrypt((int)value, ref m_TypeBuffer, ref m_TypeIndex); }
    }
    public RewardGiftType RewardType
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_RewardTypeBuffer, m_RewardTypeIndex);
            return (RewardGiftType)value;
        }
        set { UnityMemoryProtector.Encrypt((int)value, ref m_RewardTypeBuffer, ref m_RewardTypeIndex); }
    }    
    /// <summary>
    /// Each read decodes the value again from the buffer, and each write re-encodes it; nothing is
    /// cached between calls.
    /// </summary>
    public int N1Value
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_N1ValueBuffer, m_N1ValueIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_N1ValueBuffer, ref m_N1ValueIndex); }
    }
    public int N2Value
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_N2ValueBuffer, m_N2ValueIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_N2ValueBuffer, ref m_N2ValueIndex); }
    }
    public int N3Value
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_N3ValueBuffer, m_N3ValueIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_N3ValueBuffer, ref m_N3ValueIndex); }
    }
    public int N4Value
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_N4ValueBuffer, m_N4ValueIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_N4ValueBuffer, ref m_N4ValueIndex); }
    }
    public int N5Value
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_N5ValueBuffer, m_N5ValueIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_N5ValueBuffer, ref m_N5ValueIndex); }
    }
    /// <summary>
    /// Strings take the same path through the string overloads of Encrypt and Decrypt, starting
    /// from string.Empty.
    /// </summary>
    public string S1Value
    {
        get
        {
            string value = string.Empty;
            UnityMemoryProtector.Decrypt(ref value, m_S1ValueBuffer, m_S1ValueIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_S1ValueBuffer, ref m_S1ValueIndex); }
    }
    public string S2Value
    {
        get
        {
            string value = string.Empty;
            UnityMemoryProtector.Decrypt(ref value, m_S2ValueBuffer, m_S2ValueIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_S2ValueBuffer, ref m_S2ValueIndex); }
    }
    public string S3Value
    {
        get
        {
            string value = string.Empty;
            UnityMemoryProtector.Decrypt(ref value, m_S3ValueBuffer, m_S3ValueIndex);
            return value;
        }
        set { UnityMemoryProtector.Encrypt(value, ref m_S3ValueBuffer, ref m_S3ValueIndex); }
    }
}
