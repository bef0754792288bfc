/*
 * Holds one combo master record, a combo type, a bonus coin type and a bonus score. Each is kept
 * through UnityMemoryProtector as a byte buffer and index that the setter fills via Encrypt and
 * the getter reads via Decrypt.
 */
using UnityEngine;

// ---------------------------------------------------------
// コンボマスタデータ
public class ComboData {
    // メンバ変数
    private int         	m_TypeIndex;
    private byte[]    		m_TypeBuffer;
    private int         	m_BonusCoinTypeIndex;
    private byte[]    		m_BonusCoinTypeBuffer;
    private int         	m_BonusScoreIndex;
    private byte[]    		m_BonusScoreBuffer;
    
    // コンストラクタ
    public ComboData() {
		// Sets all three values so that each buffer and index pair is filled before any read.
		Type = ComboType.None;
		BonusCoinType = CoinType.None;
		BonusScore = 0;
    }
    
    // ---------------------------------------------------------
    // プロパティ
public ComboType Type {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_TypeBuffer, m_TypeIndex );
			return (ComboType) decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( (int) value, ref m_TypeBuffer, ref m_TypeIndex );
		}
	}
public CoinType BonusCoinType {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_BonusCoinTypeBuffer, m_BonusCoinTypeIndex );
			// BonusCoinType uses the same CoinType enum as CoinData.Type. It is stored as its int
			// and cast back without any check on defined members.
			return (CoinType) decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( (int) value, ref m_BonusCoinTypeBuffer, ref m_BonusCoinTypeIndex );
		}
	}
public int BonusScore {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_BonusScoreBuffer, m_BonusScoreIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_BonusScoreBuffer, ref m_BonusScoreIndex );
		}
	}
}
