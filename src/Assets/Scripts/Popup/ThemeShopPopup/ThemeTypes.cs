// =============================================================================
// Theme types. The names are the texture folders of the themes
// (Textures/Theme/{ThemeType}/{ThemeCastleType|ThemeCoinType}); a value is the
// ThemeShopItemData.ItemType of the theme item.
// =============================================================================
public enum ThemeType
{
	None		= -1,
	Castle		= 0,
	Coin,
	Max,
}

public enum ThemeCastleType
{
	None		= -1,
	Basic		= 0,	// Choco Castle
	Christmas,
	Cookie,
	Mine,				// Candy Mine
	Max,
}

public enum ThemeCoinType
{
	Basic		= 0,
	Christmas,
	Christmas2,
	Cookie,
	Mine,
	Max,
}

public enum ThemeCashType
{
	Cacao,
	Choco,
}
