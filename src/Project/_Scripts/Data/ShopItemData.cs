/// <summary>
/// Holds one shop product's data and keeps each value as a byte buffer plus index pair instead of a
/// plain field. Every setter passes the value and both members by ref to
/// UnityMemoryProtector.Encrypt. Every getter calls Decrypt into a local temporary and returns it,
/// so the value is rebuilt on each read. Enum properties are converted through int in both
/// directions.
/// </summary>
public class ShopItemData 
{
	/// <summary>
	/// Each property owns one index/buffer pair; Encrypt updates both through ref, and the matching
	/// Decrypt reads them back together.
	/// </summary>
	private int m_InAppItemIDIndex;
	private byte[] m_InAppItemIDBuffer;

	private int m_ItemTypeIndex;
	private byte[] m_ItemTypeBuffer;

	private int m_PaymentTypeIndex;
	private byte[] m_PaymentTypeBuffer;

	private int m_PackageIDIndex;
	private byte[] m_PackageIDBuffer;

	private int m_ItemCountIndex;
	private byte[] m_ItemCountBuffer;

	private int m_PaymentCountIndex;
	private byte[] m_PaymentCountBuffer;

	private int m_BonusRateIndex;
	private byte[] m_BonusRateBuffer;

	/// <summary>
	/// Chaining to the full constructor runs every setter once, so no buffer is still null when a
	/// getter first calls Decrypt. The defaults are an empty id, None for both types and -1 for
	/// every number.
	/// </summary>
	public ShopItemData() : this(string.Empty, ShopItemType.None, ShopPaymentType.None, -1, -1, -1, -1)
	{
	}

	public ShopItemData(string inAppItemID, ShopItemType itemType, ShopPaymentType paymentType, int packageID, int itemCnt, int paymentCnt, int bonusRate)
	{
		this.InAppItemID = inAppItemID;
		this.ItemType = itemType;
		this.PaymentType = paymentType;
		this.PackageID = packageID;
		this.ItemCount = itemCnt;
		this.PaymentCount = paymentCnt;
		this.BonusRate = bonusRate;
	}

	public string InAppItemID
	{
		get
		{
			string tmp = string.Empty;
			UnityMemoryProtector.Decrypt( ref tmp, m_InAppItemIDBuffer, m_InAppItemIDIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_InAppItemIDBuffer, ref m_InAppItemIDIndex );
		}
	}
	
	public ShopItemType ItemType
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_ItemTypeBuffer, m_ItemTypeIndex );
			return (ShopItemType) tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( (int) value , ref m_ItemTypeBuffer, ref m_ItemTypeIndex );
		}
	}
	
	public ShopPaymentType PaymentType
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_PaymentTypeBuffer, m_PaymentTypeIndex );
			return (ShopPaymentType) tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( (int) value , ref m_PaymentTypeBuffer, ref m_PaymentTypeIndex );
		}
	}
	
	public int PackageID
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_PackageIDBuffer, m_PackageIDIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_PackageIDBuffer, ref m_PackageIDIndex );
		}
	}

	public int ItemCount
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_ItemCountBuffer, m_ItemCountIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_ItemCountBuffer, ref m_ItemCountIndex );
		}
	}

	public int PaymentCount
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_PaymentCountBuffer, m_PaymentCountIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_PaymentCountBuffer, ref m_PaymentCountIndex );
		}
	}

	public int BonusRate
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_BonusRateBuffer, m_BonusRateIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_BonusRateBuffer, ref m_BonusRateIndex );
		}
	}
}
