// =============================================================================
// Event types (server ids) and reward kinds.
// =============================================================================
public enum ChocoEventType
{
	None		= 0,
	Review,
	Invite,
	GiftMultiple,
	Christmas,
	CrossBanner,
	Open,
	Level,
}

public enum ChocoEventActionType
{
	Notice,
	LevelUp,
	Invite,
	Open,
	Level,
}

// 보상 종류는 1 부터 (GameScene : 미션 보상 타입 + 1).
public enum RewardGiftType
{
	None		= 0,
	Choco,
	Cacao,
	Shake,
}
