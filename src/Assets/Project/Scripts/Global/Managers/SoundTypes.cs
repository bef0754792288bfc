// =============================================================================
// Sound types (SoundManager). Normal chocos play GameSceneSound 1 or 2 when
// dropped and 4 or 5 when gained (CoinEventHndr).
// =============================================================================
public enum PlayType
{
	OneShot,
	Loop,
}

/// <summary>
/// None is skipped by both MakeGlobalSoundList and PlayGlobalSound, so it names no clip.
/// </summary>
public enum GlobalSound
{
	None		= 0,
	ButtonNormal,
	PopupNormal,
}

/// <summary>
/// Names serve as clip names under Sounds/GameSceneSound/. BGMGameScene and BGMHeartTime carry the
/// BGM prefix, so they are this group's music.
/// </summary>
public enum GameSceneSound
{
	BGMGameScene	= 0,
	DropChoco01		= 1,
	DropChoco02		= 2,
	DropSpecialCoin	= 3,
	GainChoco01		= 4,
	GainChoco02		= 5,
	GainChocoQuadruple,
	GainChocoExcellent,
	BGMHeartTime,
	Clock01,
	Clock02,
	ChocoShower,
	TrashChocoBasic,
	GainCollection,
	WallStart,
	WallEnd,
	ChocoLack,
	BombEnd,
	Shake,
	LongPush,
	LevelUp,
	HeartTimeStart,
	HeartTimeEnd,
	GainSpecialCoin,
}

/// <summary>
/// Both names start with BGM, so only one of them plays at a time.
/// </summary>
public enum FriendSceneSound
{
	BGMFriendScene,
	BGMFriendSceneChristmas,
}
