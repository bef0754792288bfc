/*
 * Holds one AdLatte master record, made of two strings and two counts, with none of them kept as a
 * plain field. Each setter hands its value to UnityMemoryProtector.Encrypt, which fills that
 * property's own byte buffer and index by ref. Each getter hands the same pair back to Decrypt, so
 * every read decrypts again.
 */
using UnityEngine;

// ---------------------------------------------------------
// AdLatteマスタデータ
public class AdLatteData {
    // メンバ変数
    private int         	m_InAppItemIDIndex;
    private byte[]    		m_InAppItemIDBuffer;
    private int         	m_PurchaseIDIndex;
    private byte[]    		m_PurchaseIDBuffer;
    private int         	m_PaymentCntIndex;
    private byte[]    		m_PaymentCntBuffer;
    private int         	m_ItemCntIndex;
    private byte[]    		m_ItemCntBuffer;
    
    // コンストラクタ
    public AdLatteData()
		: this( string.Empty, string.Empty, -1, -1 )
	{
    }
    
    // コンストラクタ
    public AdLatteData( string inAppItemID, string purchaseID, int paymentCnt, int itemCnt ) {
		// Assigning through the properties rather than the fields is what fills each buffer and
		// index pair. The parameterless constructor passes empty strings and -1 for both counts.
		InAppItemID = inAppItemID;
		this.purchaseID = purchaseID;
		ItemCount = itemCnt;
		PaymentCount = paymentCnt;
    }
    
    // ---------------------------------------------------------
    // プロパティ
public string InAppItemID {
		get {
			// Seeded with string.Empty because C# requires a ref argument to be assigned before
			// the call.
			string decrypted = string.Empty;
			UnityMemoryProtector.Decrypt( ref decrypted, m_InAppItemIDBuffer, m_InAppItemIDIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_InAppItemIDBuffer, ref m_InAppItemIDIndex );
		}
	}
public string purchaseID {
		get {
			string decrypted = string.Empty;
			UnityMemoryProtector.Decrypt( ref decrypted, m_PurchaseIDBuffer, m_PurchaseIDIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_PurchaseIDBuffer, ref m_PurchaseIDIndex );
		}
	}
public int ItemCount {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_ItemCntBuffer, m_ItemCntIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_ItemCntBuffer, ref m_ItemCntIndex );
		}
	}
public int PaymentCount {
		get {
			int decrypted = 0;
			UnityMemoryProtector.Decrypt( ref decrypted, m_PaymentCntBuffer, m_PaymentCntIndex );
			return decrypted;
		}
		set {
			UnityMemoryProtector.Encrypt( value, ref m_PaymentCntBuffer, ref m_PaymentCntIndex );
		}
	}
}
