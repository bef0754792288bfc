// =============================================================================
// Effect types. EffectType names are the prefabs Prefabs/Effect/{EffectType}
// (EffectManager makes 13 lists, 0..12); the others name their textures.
// =============================================================================
public enum EffectType
{
	ExpEffect		= 0,
	ChocoNormalEffect,
	SpecialChocoEffect,
	ChocoComboEffect,
	SpecialCoinEffect,
	CollectionEffect,
	CollectionCompleteEffect,
	LevelUpEffect,
	CacaoPlusEffect,
	ChocoFullEffect,
	ChocoBoxOpenEffect,
	HeartTimeStartEffect,
	HeartTimeEffect,
}

public enum SpecialCoinType
{
	Wall,
	LongPush,
	Shake,
	CoinShower,
	ChocoBox,
	HeartTime,
	Mission,
	Special,
}

public enum SpecialChocoType
{
	Choco01,
	Choco02,
	Choco05,
	Choco10,
	ChocoBox,
}

public enum ExpCoinType
{
	Coin25Exp,
	Coin50Exp,
	Coin75Exp,
	Coin100Exp,
}
