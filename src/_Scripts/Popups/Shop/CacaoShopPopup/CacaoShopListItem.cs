/*
 * Shows one row of the cocoa shop list. On Start it caches its child objects and fills them from
 * m_ItemData and m_ItemIconTex, so both must be assigned before Start runs. OnEnable refreshes the
 * row after that first setup. The buy button forwards m_ItemData to m_CacaoShopPopup.BuyItem. The
 * row switches between KRW and USD price layouts by item type, and between a plain count and a
 * doubled sale count while ConfigData.InAppFirst is set.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/Shop/CacaoShopPopup/CacaoShopListItem")]
public class CacaoShopListItem : MonoBehaviour
{
    private const string CACAO_COUNT_STRING = "X{0}";

    private const string PAYMENT_COUNT_STRING_KRW = "{0}";
    /// <summary>
    /// USD prices are stored in cents and divided by 100 before formatting: a PaymentCount of 199
    /// shows "1.99".
    /// </summary>
    private const string PAYMENT_COUNT_STRING_USD = "{0:0.00}";

    private const string BONUS_COUNT_STRING = "+{0}%";

    public CacaoShopPopupBase m_CacaoShopPopup;

    public ShopItemData m_ItemData;

    public Texture2D m_ItemIconTex;

    private GameObject m_BuyButtonObj;

    private GameObject m_ItemIconObj;
    private GameObject m_ItemCountObj;

    private GameObject m_PaymentIconKRWObj;
    private GameObject m_PaymentIconUSDObj;
    private GameObject m_PaymentCountObj;

    private GameObject m_BonusObj;
    private GameObject m_BonusCountTextObj;

    private GameObject m_SaleParentObj;
    private GameObject m_SaleNormalPayTextObj;
    private GameObject m_SalePayTextObj;
    private GameObject m_SaleNormalBarObj;

    private GameObject m_EventTagObj;
	
    private SimpleSprite m_ItemIcon;
    private SpriteText m_ItemCountText;

    private SpriteText m_PaymentCountText;

    private SpriteText m_BonusCountText;

    private SpriteText m_SaleNormalPayText;
    private SpriteText m_SalePayText;

	private void Start()
	{
		FindGameObjects();
        SetListItemUI();
	}

    private void Update()
    {

    }

    /// <summary>
    /// In Unity, OnEnable runs before Start, while m_BonusObj is still null. The first enable
    /// therefore skips the refresh, and later re-enables redraw the row with current data, such as
    /// a changed InAppFirst flag.
    /// </summary>
    private void OnEnable()
    {
        if (m_BonusObj != null)
        {
            SetListItemUI();
        }
    }

    private void FindGameObjects()
    {
        m_BuyButtonObj = gameObject.transform.FindChild("Buttons/Buy").gameObject;

        m_ItemIconObj = gameObject.transform.FindChild("Cacao/Icon").gameObject;
        m_ItemCountObj = gameObject.transform.FindChild("Cacao/Count").gameObject;

        m_PaymentIconKRWObj = gameObject.transform.FindChild("Cash/IconKRW").gameObject;
        m_PaymentIconUSDObj = gameObject.transform.FindChild("Cash/IconUSD").gameObject;
        m_PaymentCountObj = gameObject.transform.FindChild("Cash/Count").gameObject;

        m_BonusObj = gameObject.transform.FindChild("Bonus").gameObject;
        m_BonusCountTextObj = gameObject.transform.FindChild("Bonus/BonusCount").gameObject;

        m_SaleParentObj = gameObject.transform.FindChild("Cacao/CountSale").gameObject;
        m_SaleNormalPayTextObj = gameObject.transform.FindChild("Cacao/CountSale/CountNormal").gameObject;
        m_SalePayTextObj = gameObject.transform.FindChild("Cacao/CountSale/CountSale").gameObject;
        m_SaleNormalBarObj = gameObject.transform.FindChild("Cacao/CountSale/NormalBar").gameObject;

        m_EventTagObj = gameObject.transform.FindChild("EventTag").gameObject;


		// The buy button uses the locking variant of the button component.
		m_BuyButtonObj.AddComponent<SimpleButtonDeleWithLock>().m_OnButtonClick = OnBuyBtnClick;
		
        m_ItemIcon = m_ItemIconObj.GetComponent<SimpleSprite>();
        m_ItemCountText = m_ItemCountObj.GetComponent<SpriteText>();

        m_PaymentCountText = m_PaymentCountObj.GetComponent<SpriteText>();

        m_BonusCountText = m_BonusCountTextObj.GetComponent<SpriteText>();

        m_SaleNormalPayText = m_SaleNormalPayTextObj.GetComponent<SpriteText>();
        m_SalePayText = m_SalePayTextObj.GetComponent<SpriteText>();
    }

    private void OnBuyBtnClick()
    {
		m_CacaoShopPopup.BuyItem(m_ItemData);
    }

    private void SetListItemUI()
    {
        m_ItemCountText.Text = string.Format(CACAO_COUNT_STRING, m_ItemData.ItemCount);

        m_SaleNormalPayText.Text = string.Format(CACAO_COUNT_STRING, m_ItemData.ItemCount);
        // The sale layout shows the normal count beside twice that count; an ItemCount of 30 shows
        // "X30" and "X60".
        m_SalePayText.Text = string.Format(CACAO_COUNT_STRING, m_ItemData.ItemCount * 2);

        // Counts above 99 have three or more digits, so the strike bar under the normal count is
        // widened 1.3 times on X.
        if (m_ItemData.ItemCount > 99)
        {
            m_SaleNormalBarObj.transform.localScale = new Vector3(1.3f, 1, 1);
        }

        m_ItemIcon.renderer.material.mainTexture = m_ItemIconTex;

        // Only CacaoUSD items use the USD icon and cent conversion; every other type shows the raw
        // PaymentCount with the KRW icon.
        if (m_ItemData.ItemType == ShopItemType.CacaoUSD)
        {
            m_PaymentIconKRWObj.SetActiveRecursively(false);
            m_PaymentIconUSDObj.SetActiveRecursively(true);
            m_PaymentCountText.Text = string.Format(PAYMENT_COUNT_STRING_USD, m_ItemData.PaymentCount / 100f);
        }
        else
        {
            m_PaymentIconKRWObj.SetActiveRecursively(true);
            m_PaymentIconUSDObj.SetActiveRecursively(false);
            m_PaymentCountText.Text = string.Format(PAYMENT_COUNT_STRING_KRW, m_ItemData.PaymentCount);
        }

        // The bonus group is hidden on every refresh.
        m_BonusObj.SetActiveRecursively(false);

		// The sale layout and event tag show only while InAppFirst is set; otherwise the plain
		// count shows.
		if (DM.Inst.ConfigData.InAppFirst)
        {
            m_EventTagObj.SetActiveRecursively(true);
            
			m_SaleParentObj.SetActiveRecursively(true);
            m_ItemCountObj.SetActiveRecursively(false);
        }
        else
        {
            m_EventTagObj.SetActiveRecursively(false);
            
			m_SaleParentObj.SetActiveRecursively(false);
            m_ItemCountObj.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Maps BonusRate to a color band: below 10 gives white, 10 up to under 20 gives yellow, 20 up
    /// to under 30 gives green, and 30 or more gives red. For example, a rate of 25 returns green.
    /// </summary>
    private Color GetBonusCountColor()
    {
        Color color = Color.white;

        if (m_ItemData.BonusRate >= 10 && m_ItemData.BonusRate < 20)
        {
            color = Color.yellow;
        }
        else if (m_ItemData.BonusRate >= 20 && m_ItemData.BonusRate < 30)
        {
            color = Color.green;
        }
        else if (m_ItemData.BonusRate >= 30)
        {
            color = Color.red;
        }

        return color;
    }
}
