// =============================================================================
// Types of the master data. Values are the server ids; the code casts and
// iterates them (CoinEventHndr ranges, loops up to Max, Random ranges).
// =============================================================================

// 0..3 초코, 4..5 초코 상자, 6..14 스페셜 코인 (CoinEventHndr 범위)
public enum CoinType
{
	None		= -1,
	Basic		= 0,
	Basicx2,
	Basicx5,
	Basicx10,
	Box,
	Box1,
	LongPush,
	Shake,
	Wall,
	Coin25Exp,
	Coin50Exp,
	Coin75Exp,
	Coin100Exp,
	Special,
	Shower,
	Bomb,
}

// 0..8 기본 컬렉션, 9..11 테마 컬렉션
public enum CollectionType
{
	None		= -1,
	HeartChoco	= 0,
	Chocochip,
	Donut,
	Milk,
	Waffle,
	TeddyCupcake,
	Pudding,
	EasterEgg,
	Cake,
	ThemeXmas,
	ThemeCookie,
	Mine,
	Pizza,
	Crepe,
	Sandwich,
	Max,
}

public enum CollectionItemType
{
	None		= -1,
	A			= 0,
	B,
	C,
	Max,
}

public enum CollectionSkillType
{
	None		= 0,
	CoinRegen,
	CoinboxMax,
	BigDropCoinShower,
	LongPush,
	LongPushCoinShower,
	WallTime,
	CoinShower,
	CollExp,
	BigCoinCollection,
	HeartTime,
	BoxSideDrop,
	BombTime,
}

public enum CollectionActionType
{
	None		= 0,
	BasicCoin,
	BasicCoinX2,
	BasicCoinX5,
	BasicCoinX10,
	BasicCoinXRandom,
	ChocoBox,
	Exp,
	HeartGauge,
	SpecialCoinRandom,
	Shake,
}

// 일반 상자 : Blank..TotalEvent, 빨간 상자 : RedBoxGetCash3..RedBoxGetCashShake3 (연속)
public enum ChocoBoxOpenType
{
	None		= 0,
	Blank,
	CollectionSet,
	GetExp25,
	GetExp50,
	GetExp100,
	CenterDropChoco,
	GetChoco100,
	GetChoco200,
	GetChoco300,
	GetCash1,
	GetCash3,
	GetCash5,
	GetCashShake,
	TotalEvent,
	RedBoxGetCash3,
	RedBoxGetCash5,
	RedBoxGetCash10,
	RedBoxGetCashShake3,
	ChocoFreeBox,
	Max,
}

public enum ComboType
{
	None		= 0,
	Double,
	Triple,
	Quadruple,
	Excellent,
}

public enum AdLatteType
{
	None		= 0,
}
