/*
 * Holds one goods event's details: its text, info link, start and end times, gift payload, and the
 * counts, coin type, item state and running flag that go with it. Text, link, times and gift
 * fields are plain backing fields behind simple properties. Every enum, int and bool field is
 * instead kept only as a byte buffer and index pair. Each setter hands its value to
 * UnityMemoryProtector.Encrypt, and each getter reads it back through
 * UnityMemoryProtector.Decrypt.
 */
using System;

public class GoodsEventData
{
    /// <summary>
    /// The text and date fields have no buffer pair, so they stay directly readable in memory,
    /// unlike the fields from m_TypeIndex onward.
    /// </summary>
    private string m_Title;
    private string m_Description;

    private string m_InfoUrl;
    private DateTime m_StartDateTime;
    private DateTime m_EndDateTime;

    /// <summary>
    /// The gift data starts as null, so callers must allow for a missing gift.
    /// </summary>
    private byte[] m_GiftData;
    private string m_GiftDescription;

    /// <summary>
    /// Each Index and Buffer pair belongs to exactly one property and must only be touched through
    /// that property's getter and setter.
    /// </summary>
    private int m_TypeIndex;
    private byte[] m_TypeBuffer;    // GoodsEventType

    private int m_DropCoinTypeIndex;
    private byte[] m_DropCoinTypeBuffer;    // CoinType

    private int m_CountForItemDropIndex;
    private byte[] m_CountForItemDropBuffer;

    private int m_MyItemCountIndex;
    private byte[] m_MyItemCountBuffer;

    private int m_ItemMaxCountIndex;
    private byte[] m_ItemMaxCountBuffer;

    private int m_GoodsLeftCountIndex;
    private byte[] m_GoodsLeftCountBuffer;

    private int m_MyItemStateIndex;
    private byte[] m_MyItemStateBuffer; // GoodsItemState

    private int m_IsEventDoingIndex;
    private byte[] m_IsEventDoingBuffer;

    /// <summary>
    /// Fields without a buffer pair get plain defaults. DateTime.MinValue marks start and end times
    /// that have not been set.
    /// </summary>
    public GoodsEventData()
    {
        m_Title = string.Empty;
        m_Description = string.Empty;

        m_InfoUrl = string.Empty;
        m_StartDateTime = DateTime.MinValue;
        m_EndDateTime = DateTime.MinValue;

        m_GiftData = null;
        m_GiftDescription = string.Empty;

        // These assignments go through the property setters, so each buffer and index pair is
        // filled by Encrypt before any getter first calls Decrypt.
        Type = GoodsEventType.None;

        DropCoinType = CoinType.None;

        CountForItemDrop = 0;

        MyItemCount = 0;
        ItemMaxCount = 0;
        GoodsLeftCount = 0;

        MyItemState = GoodsItemState.None;

        IsEventDoing = false;
    }

    public string Title            { get { return m_Title;                 } set { m_Title = value;              } }

    public string Description      { get { return m_Description;           } set { m_Description = value;        } }

    public string InfoUrl          { get { return m_InfoUrl;               } set { m_InfoUrl = value;            } }

    public DateTime StartDateTime  { get { return m_StartDateTime;         } set { m_StartDateTime = value;      } }
    public DateTime EndDateTime    { get { return m_EndDateTime;           } set { m_EndDateTime = value;        } }

    /// <summary>
    /// The getter returns the same array reference the field holds, so a caller who edits the
    /// returned bytes changes this object's gift data.
    /// </summary>
    public byte[] GiftData         { get { return m_GiftData;              } set { m_GiftData = value;           } }
    public string GiftDescription  { get { return m_GiftDescription;       } set { m_GiftDescription = value;    } }

    /// <summary>
    /// The enum is stored as its int value and cast back on read. A stored int that matches no
    /// named member still casts without error.
    /// </summary>
    public GoodsEventType Type     // GoodsEventType
    {
        get
        {
            // The value starts at 0 and Decrypt fills it through ref. The same pattern repeats in
            // every protected getter below.
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_TypeBuffer, m_TypeIndex);

            return (GoodsEventType)value;
        }
        // Both the buffer and the index are passed by ref, so Encrypt can replace the array and
        // position on each set.
        set
        {
            UnityMemoryProtector.Encrypt((int)value, ref m_TypeBuffer, ref m_TypeIndex);
        }
    }

    public CoinType DropCoinType     // CoinType
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_DropCoinTypeBuffer, m_DropCoinTypeIndex);

            return (CoinType)value;
        }
        set
        {
            UnityMemoryProtector.Encrypt((int)value, ref m_DropCoinTypeBuffer, ref m_DropCoinTypeIndex);
        }
    }

    public int CountForItemDrop
    { 
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_CountForItemDropBuffer, m_CountForItemDropIndex);

            return value;
        }
        set
        {
            UnityMemoryProtector.Encrypt(value, ref m_CountForItemDropBuffer, ref m_CountForItemDropIndex);
        }
    }

    public int MyItemCount
    { 
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_MyItemCountBuffer, m_MyItemCountIndex);

            return value;
        }
        set
        {
            UnityMemoryProtector.Encrypt(value, ref m_MyItemCountBuffer, ref m_MyItemCountIndex);
        }
    }

    public int ItemMaxCount
    { 
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_ItemMaxCountBuffer, m_ItemMaxCountIndex);

            return value;
        }
        set
        {
            UnityMemoryProtector.Encrypt(value, ref m_ItemMaxCountBuffer, ref m_ItemMaxCountIndex);
        }
    }

    public int GoodsLeftCount
    { 
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_GoodsLeftCountBuffer, m_GoodsLeftCountIndex);

            return value;
        }
        set
        {
            UnityMemoryProtector.Encrypt(value, ref m_GoodsLeftCountBuffer, ref m_GoodsLeftCountIndex);
        }
    }

    public GoodsItemState MyItemState     // GoodsItemState
    {
        get
        {
            int value = 0;
            UnityMemoryProtector.Decrypt(ref value, m_MyItemStateBuffer, m_MyItemStateIndex);

            return (GoodsItemState)value;
        }
        set
        {
            UnityMemoryProtector.Encrypt((int)value, ref m_MyItemStateBuffer, ref m_MyItemStateIndex);
        }
    }

    /// <summary>
    /// Uses the same ref pattern with bool overloads. The local starts as false before Decrypt
    /// writes to it.
    /// </summary>
    public bool IsEventDoing
    { 
        get
        {
            bool value = false;
            UnityMemoryProtector.Decrypt(ref value, m_IsEventDoingBuffer, m_IsEventDoingIndex);

            return value;
        }
        set
        {
            UnityMemoryProtector.Encrypt(value, ref m_IsEventDoingBuffer, ref m_IsEventDoingIndex);
        }
    }
}
