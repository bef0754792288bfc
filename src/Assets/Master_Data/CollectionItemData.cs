/*
 * Holds one item of a collection master record: a plain name, a back-reference to the owning
 * CollectionData, and four values each kept through UnityMemoryProtector as a byte buffer and
 * index. CollectionData creates these items and sets their owner and type right after constructing
 * them.
 */
using UnityEngine;

// ---------------------------------------------------------
// コレクションアイテムマスタデータ
public class CollectionItemData {
    // メンバ変数
    private CollectionData		m_CollectionData;
    private string      	m_ItemName;
    private int         	m_TypeIndex;
    private byte[]    		m_TypeBuffer;
    private int         	m_ProbabilityIndex;
    private byte[]    		m_ProbabilityBuffer;
    private int         	m_ScoreIndex;
    private byte[]    		m_ScoreBuffer;
    private int         	m_HeartGaugeIndex;
    private byte[]    		m_HeartGaugeBuffer;
    
    // コンストラクタ
    public CollectionItemData() {
		Name = string.Empty;
		// None is only a starting value here, since CollectionData replaces it with the item's
		// slot index.
		Type = CollectionItemType.None;
		Probability = 0;
		Score = 0;
		HeartGauge = 0f;
    }
    
    // ---------------------------------------------------------
    // プロパティ
public CollectionData CollectionData {
		// A plain reference to the owning record. It stays null until the owner assigns it, as
		// CollectionData does when it builds its item table.
		get {
			return m_CollectionData;
		}
		set {
			m_CollectionData = value;
		}
	}
public string Name {
		get {
			return m_ItemName;
		}
		set {
			m_ItemName = value;
		}
	}
public CollectionItemType Type {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_TypeBuffer, m_TypeIndex );
			return (CollectionItemType) decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( (int) value, ref m_TypeBuffer, ref m_TypeIndex );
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
public int Score {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_ScoreBuffer, m_ScoreIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_ScoreBuffer, ref m_ScoreIndex );
		}
	}
public float HeartGauge {
		get {
			// Seeded with 0f because a ref argument must be assigned before the call.
			float decrypted = 0f;
			UnityMemoryProtector.Decrypt( ref decrypted, m_HeartGaugeBuffer, m_HeartGaugeIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_HeartGaugeBuffer, ref m_HeartGaugeIndex );
		}
	}
}
