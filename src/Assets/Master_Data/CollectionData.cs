/*
 * Holds one collection master record together with one CollectionItemData per item type. The
 * numeric and enum values are each kept through UnityMemoryProtector as a byte buffer and index:
 * Encrypt writes them in each setter and Decrypt reads them in each getter. The constructor sets
 * defaults and then builds the item table, whose entries point back to this record. GetItemData
 * looks an entry up by its CollectionItemType.
 */
using UnityEngine;

// ---------------------------------------------------------
// コレクションマスタデータ
public class CollectionData {
    // メンバ変数
    private string      	m_CollectionName;
    /// <summary>
    /// Name and Description live in plain string fields, unlike the other values, so reading them
    /// costs no decrypt.
    /// </summary>
    private string      	m_Description;
    private int         	m_TypeIndex;
    private byte[]    		m_TypeBuffer;
    private int         	m_LevelMinIndex;
    private byte[]    		m_LevelMinBuffer;
    private int         	m_LevelMaxIndex;
    private byte[]    		m_LevelMaxBuffer;
    private int         	m_ThemeCastleIndex;
    private byte[]    		m_ThemeCastleBuffer;
    private int         	m_ActionTypeIndex;
    private byte[]    		m_ActionTypeBuffer;
    private int         	m_N1ValueIndex;
    private byte[]    		m_N1ValueBuffer;
    private int         	m_N2ValueIndex;
    private byte[]    		m_N2ValueBuffer;
    private int         	m_N3ValueIndex;
    private byte[]    		m_N3ValueBuffer;
    private int         	m_ProbabilityIndex;
    private byte[]    		m_ProbabilityBuffer;
    private int         	m_SkillTypeIndex;
    private byte[]    		m_SkillTypeBuffer;
    private byte[]    		m_SkillTypeFlagBuffer;
    /// <summary>
    /// Indexed by the int value of CollectionItemType, with one slot for each value from 0 up to,
    /// but not including, CollectionItemType.Max.
    /// </summary>
    private CollectionItemData[]	m_ItemData;
    
    // コンストラクタ
    public CollectionData() {
		// ThemeCastle and ActionType are stored as ints like the other enums. N1Value to N3Value
		// default to -1, and LevelMin, LevelMax and Probability default to 0.
		Name = string.Empty;
		Description = string.Empty;
		Type = CollectionType.None;
		LevelMin = 0;
		LevelMax = 0;
		ThemeCastle = ThemeCastleType.None;
		ActionType = CollectionActionType.None;
		N1Value = -1;
		N2Value = -1;
		N3Value = -1;
		Probability = 0;
		// Runs last, after the defaults, and gives m_ItemData a fresh table.
		CreateItemDataInst();
    }
    
    // ---------------------------------------------------------
    // プロパティ
public string Name {
		get {
			return m_CollectionName;
		}
		set {
			m_CollectionName = value;
		}
	}
public string Description {
		get {
			return m_Description;
		}
		set {
			m_Description = value;
		}
	}
public CollectionType Type {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_TypeBuffer, m_TypeIndex );
			return (CollectionType) decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( (int) value, ref m_TypeBuffer, ref m_TypeIndex );
		}
	}
public int LevelMin {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_LevelMinBuffer, m_LevelMinIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_LevelMinBuffer, ref m_LevelMinIndex );
		}
	}
public int LevelMax {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_LevelMaxBuffer, m_LevelMaxIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_LevelMaxBuffer, ref m_LevelMaxIndex );
		}
	}
public ThemeCastleType ThemeCastle {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_ThemeCastleBuffer, m_ThemeCastleIndex );
			return (ThemeCastleType) decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( (int) value, ref m_ThemeCastleBuffer, ref m_ThemeCastleIndex );
		}
	}
public CollectionSkillType SkillType {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_SkillTypeBuffer, m_SkillTypeIndex );
			return (CollectionSkillType) decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( (int) value, ref m_SkillTypeBuffer, ref m_SkillTypeIndex );
		}
	}
public CollectionActionType ActionType {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_ActionTypeBuffer, m_ActionTypeIndex );
			return (CollectionActionType) decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( (int) value, ref m_ActionTypeBuffer, ref m_ActionTypeIndex );
		}
	}
public int N1Value {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_N1ValueBuffer, m_N1ValueIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_N1ValueBuffer, ref m_N1ValueIndex );
		}
	}
public int N2Value {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_N2ValueBuffer, m_N2ValueIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_N2ValueBuffer, ref m_N2ValueIndex );
		}
	}
public int N3Value {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_N3ValueBuffer, m_N3ValueIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_N3ValueBuffer, ref m_N3ValueIndex );
		}
	}
public int Probability {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_ProbabilityBuffer, m_ProbabilityIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_ProbabilityBuffer, ref m_ProbabilityIndex );
		}
	}

    // ---------------------------------------------------------
    // メソッド

    public CollectionItemData GetItemData( CollectionItemType type )
    {
        // Indexes the table directly, so a type whose int is negative or not below
        // CollectionItemType.Max throws IndexOutOfRangeException. A valid type always returns the
        // same instance that the constructor created.
        return m_ItemData[(int)type];
    }

    private void CreateItemDataInst()
    {
        // Using Max as the count gives each enum value below it exactly one slot. If Max were 3,
        // slots 0, 1 and 2 would hold items of types 0, 1 and 2.
        int count = (int) CollectionItemType.Max;
        m_ItemData = new CollectionItemData[count];
        for (int i = 0; i < count; i++) {
            m_ItemData[i] = new CollectionItemData();
            // Each item gets a back-reference to this record and a Type equal to its slot, so
            // GetItemData(t).Type equals t. This overwrites the None set by the item's own
            // constructor.
            m_ItemData[i].CollectionData = this;
            m_ItemData[i].Type = (CollectionItemType) i;
        }
    }
}
