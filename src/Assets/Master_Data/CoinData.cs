/*
 * Holds one coin master record whose eight values are all kept through UnityMemoryProtector rather
 * than as plain fields. Every setter passes its value to Encrypt, which fills that property's own
 * byte buffer and index by ref, and every getter passes the pair back to Decrypt. The CoinType is
 * stored as its int, and HeartGauge goes through the float overloads.
 */
using UnityEngine;

// ---------------------------------------------------------
// コインマスタデータ
public class CoinData {
    // メンバ変数
    private int         	m_TypeIndex;
    private byte[]    		m_TypeBuffer;
    private int         	m_RegenCntIndex;
    private byte[]    		m_RegenCntBuffer;
    private int         	m_ExpIndex;
    private byte[]    		m_ExpBuffer;
    private int         	m_ScoreIndex;
    private byte[]    		m_ScoreBuffer;
    private int         	m_HeartGaugeIndex;
    private byte[]    		m_HeartGaugeBuffer;
    private int         	m_ProbabilityIndex;
    private byte[]    		m_ProbabilityBuffer;
    private int         	m_N1ValueIndex;
    private byte[]    		m_N1ValueBuffer;
    private int         	m_N2ValueIndex;
    private byte[]    		m_N2ValueBuffer;
    
    // コンストラクタ
    public CoinData() {
		// Every property is set here so that every buffer and index pair is filled before any
		// getter runs. N1Value and N2Value default to -1, and the other numbers default to 0.
		Type = CoinType.None;
		RegenCount = 0;
		Exp = 0;
		Score = 0;
		HeartGauge = 0f;
		Probability = 0;
		N1Value = -1;
		N2Value = -1;
    }
    
    // ---------------------------------------------------------
    // プロパティ
public CoinType Type {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_TypeBuffer, m_TypeIndex );
			// Casting the decrypted int back to CoinType does not check that it names a defined
			// member.
			return (CoinType) decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( (int) value, ref m_TypeBuffer, ref m_TypeIndex );
		}
	}
public int RegenCount {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_RegenCntBuffer, m_RegenCntIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_RegenCntBuffer, ref m_RegenCntIndex );
		}
	}
public int Exp {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_ExpBuffer, m_ExpIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_ExpBuffer, ref m_ExpIndex );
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
			// Starts at 0f because a ref argument must be assigned before the call, and the float
			// overload of Decrypt writes the stored value into it.
			float decrypted = 0f;
			UnityMemoryProtector.Decrypt( ref decrypted, m_HeartGaugeBuffer, m_HeartGaugeIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_HeartGaugeBuffer, ref m_HeartGaugeIndex );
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
}
