// =============================================================================
// Missions: a Mission value is the mission id of PlayerData.SetMission and the
// index of GameScene.m_MissionStr (0..13). Bomb missions have no text and lie
// past MissionType.Max, so they are not counted.
// =============================================================================
public enum Mission
{
	LevelUp					= 0,
	ChocoChipUse			= 1,
	ChocoGet				= 2,
	ChocoRemove				= 3,
	SpecialCoinGet			= 4,
	SpecialCoinRemove		= 5,
	CollectionItemGet		= 6,
	CollectionItemRemove	= 7,
	CollectionSetComplete	= 8,
	BigCoinGet				= 9,	// 초코 상자
	BigCoinRemove			= 10,
	ShakeUse				= 11,
	AdView					= 12,
	Combo					= 13,

	BombDeTime				= 14,
	BombExplosion			= 15,
}

public enum MissionType
{
	Max						= (int) Mission.Combo + 1,
}

// 스킬 번호 (PlayerData.SetSkill) : 스킬을 주는 컬렉션의 번호.
public enum SkillType
{
	BigCoinx2CoinSpecialReward		= 2,	// Donut
	CocoaDropIncrease				= 6,	// Pudding
	CocoaExpRateIncrease			= 7,	// EasterEgg
	BigCoinCrownDropProbability		= 8,	// Cake
	ChestPriceIncrease				= 11,	// ThemeCookie
	SpecialCoin0CoinDropIncrease	= 14,	// Crepe
}
