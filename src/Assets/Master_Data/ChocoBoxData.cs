/*
 * Holds one choco box master record, an open type and a probability, each kept through
 * UnityMemoryProtector as a byte buffer and index instead of a plain field.
 */
using UnityEngine;

// ---------------------------------------------------------
// チョコボックスマスタデータ
public class ChocoBoxData {
    // メンバ変数
    private int         	m_TypeIndex;
    private byte[]    		m_TypeBuffer;
    private int         	m_ProbabilityIndex;
    private byte[]    		m_ProbabilityBuffer;
    
    // コンストラクタ
    public ChocoBoxData() {
		Type = ChocoBoxOpenType.None;
		Probability = 0;
    }
    
    // ---------------------------------------------------------
    // プロパティ
public ChocoBoxOpenType Type {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_TypeBuffer, m_TypeIndex );
			// The stored int is cast back to ChocoBoxOpenType without any check, so an int that is
			// not one of the enum's members still comes back as that enum.
			return (ChocoBoxOpenType) decrypted;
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
}
