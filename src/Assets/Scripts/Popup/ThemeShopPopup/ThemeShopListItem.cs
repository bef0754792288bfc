/*
 * Shows one theme shop entry. On Start it caches its child objects, loads a thumbnail texture for
 * the entry's theme and item type, then fills in the thumbnail and title and sets the in-use and
 * sale tags from player data. The theme type and item data are public fields that must be set
 * before Start runs. The two public state setters depend on the tag objects that Start caches.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/ThemeShopPopup/ThemeShopListItem")]
public class ThemeShopListItem : MonoBehaviour {
	#region CONST_VAR
	/// <summary>
	/// Formatted with the theme type and the item type's enum name. For example, Castle and a
	/// castle item give Textures/Popup/ThemeShop/Castle/ followed by that item's enum name.
	/// </summary>
	private const string TEXTURE_RES_PATH = "Textures/Popup/ThemeShop/{0}/{1}";
	#endregion
	
	#region PUBLIC_VAR
	public ThemeType m_ThemeType;
	/// <summary>
	/// Its ItemType is an integer-like value, cast to a per-theme enum when the texture path is
	/// built.
	/// </summary>
	public ThemeShopItemData m_ItemData;
	#endregion
	
	#region UI_VAR
	private GameObject m_ThumbnailObj;
	private GameObject m_TitleTextObj;
	private GameObject m_SaleTagObj;
	private GameObject m_InUseTagObj;

	private SimpleSprite	m_ThumbnailSprite;
	private SpriteText		m_TitleText;
	#endregion
	
	#region PRIVATE_VAR
	private Texture2D m_ThumbnailTex;
	#endregion
	
	#region INHERITED_FUNC
	void Start () {
		FindGameObjects();
		LoadTextures();
		SetListItemUI();
	
	}
	
	void Update () {
	
	}
	#endregion
	
	#region PUBLIC_FUNC

	public void SetSaleState(bool isSale)
	{
		m_SaleTagObj.SetActiveRecursively(isSale);
	}

	public void SetUseState(bool isUse)
	{
		m_InUseTagObj.SetActiveRecursively(isUse);
	}

	#endregion

	#region PRIVATE_FUNC
	void FindGameObjects()
	{
		// Child names must match the prefab exactly. FindChild yields null for a missing child, so
		// reading .gameObject would then throw.
		m_ThumbnailObj		= gameObject.transform.FindChild("Thumbnail").gameObject;			
		m_TitleTextObj		= gameObject.transform.FindChild("TitleText").gameObject;
		m_SaleTagObj		= gameObject.transform.FindChild("SaleTag").gameObject;
		m_InUseTagObj		= gameObject.transform.FindChild("UseTag").gameObject;

		m_ThumbnailSprite	= m_ThumbnailObj.GetComponent<SimpleSprite>();
		m_TitleText			= m_TitleTextObj.GetComponent<SpriteText>();
	}

	void LoadTextures()
	{
		string texPath = string.Empty;

		switch(m_ThemeType)
		{
		case ThemeType.Castle:
			// Casting to the theme's own enum makes Format write the member name, not the number,
			// so each theme's textures are named after its own enum.
			texPath = string.Format(TEXTURE_RES_PATH,m_ThemeType,(ThemeCastleType)m_ItemData.ItemType);
			break;
		case ThemeType.Coin:
			texPath = string.Format(TEXTURE_RES_PATH,m_ThemeType,(ThemeCoinType)m_ItemData.ItemType);
			break;
		}

		m_ThumbnailTex = Resources.Load(texPath) as Texture2D;
	}

	void SetListItemUI()
	{
		GL.Inst.FitSpriteToImage(m_ThumbnailSprite,m_ThumbnailTex);
		m_TitleText.Text = m_ItemData.Title;

		// The entry counts as in use only when its type equals the item the player has selected
		// for this theme.
		bool isUse = (DM.Inst.PlayerData.GetUsedThemeItem(m_ThemeType) == m_ItemData.ItemType);

		if(isUse)
		{
			m_InUseTagObj.SetActiveRecursively(true);
		}else{
			m_InUseTagObj.SetActiveRecursively(false);
		}

		// Items the player already owns never show the sale tag.
		if(DM.Inst.PlayerData.HasThemeItem(m_ThemeType,m_ItemData.ItemType))
		{
			m_SaleTagObj.SetActiveRecursively(false);
		}else{
			int discountRate = 0;
			bool isSale = GL.Inst.EventMgr.CheckThemeDiscount(m_ThemeType,m_ItemData.ItemType,ref discountRate);
			m_SaleTagObj.SetActiveRecursively(false);
		}
	}
	#endregion
}
