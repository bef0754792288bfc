/// <summary>
/// Holds one theme shop entry. Its five integer values are stored as byte buffer plus index pairs,
/// which setters fill through UnityMemoryProtector.Encrypt and getters read back through Decrypt
/// into a local temporary. Title and description are plain strings. Both constructors run every
/// setter, so each buffer is filled before its first read.
/// </summary>
public class ThemeShopItemData 
{
	private int m_ItemTypeIndex;
	private byte[] m_ItemTypeBuffer;

	private int m_PaymentCountIndex;
	private byte[] m_PaymentCountBuffer;

	private int m_ChocoPaymentCountIndex;
	private byte[] m_ChocoPaymentCountBuffer;

	private int m_SetLvlIndex;
	private byte[] m_SetLvlBuffer;

	private int m_SetThemeIndex;
	private byte[] m_SetThemeBuffer;

	/// <summary>
	/// Unlike the numeric values, these strings are stored directly with no Encrypt or Decrypt
	/// step.
	/// </summary>
	private string m_Title;
	private string m_Description;

	/// <summary>
	/// The defaults are -1 for every number and empty strings for title and description.
	/// </summary>
	public ThemeShopItemData() : this(-1, -1, -1, -1, -1,string.Empty, string.Empty)
	{
	}

	/// <summary>
	/// The second argument is the choco payment count and the third the regular payment count,
	/// which is the reverse of the order in which the properties are declared.
	/// </summary>
	public ThemeShopItemData(int itemType, int chocoPaymentCnt, int paymentCnt, int setLevel, int setThemeItem,string title, string description)
	{
		this.ItemType = itemType;
		this.ChocoPaymentCount = chocoPaymentCnt;
		this.PaymentCount = paymentCnt;
		this.SetLvl = setLevel;
		this.SetTheme = setThemeItem;
		this.Title = title;
		this.Description = description;
	}
	
	public int ItemType
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_ItemTypeBuffer, m_ItemTypeIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_ItemTypeBuffer, ref m_ItemTypeIndex );
		}
	}
	
	public int ChocoPaymentCount
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_ChocoPaymentCountBuffer, m_ChocoPaymentCountIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_ChocoPaymentCountBuffer, ref m_ChocoPaymentCountIndex );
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

	public int SetLvl
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_SetLvlBuffer, m_SetLvlIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_SetLvlBuffer, ref m_SetLvlIndex );
		}
	}

	public int SetTheme
	{
		get
		{
			int tmp = 0;
			UnityMemoryProtector.Decrypt( ref tmp, m_SetThemeBuffer, m_SetThemeIndex );
			return tmp;
		}
		set
		{
			UnityMemoryProtector.Encrypt( value , ref m_SetThemeBuffer, ref m_SetThemeIndex );
		}
	}

	public string Title
	{
		get
		{
			return m_Title;
		}
		set
		{
			m_Title = value;
		}
	}

	public string Description
	{
		get
		{
			return m_Description;
		}
		set
		{
			m_Description = value;
		}
	}
}
