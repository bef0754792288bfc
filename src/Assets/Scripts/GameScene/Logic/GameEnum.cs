// =============================================================================
// Mission and skill ids as this folder names them.
// EventMissionType values are Mission ids, GameEnum.Skill values SkillType ids.
// =============================================================================
public enum EventMissionType
{
	DropCoin				= (int) Mission.ChocoChipUse,
	DropChocolateBox		= (int) Mission.CollectionItemGet,
	Non_DropChocolateBox	= (int) Mission.CollectionItemRemove,
	CompleteCollection		= (int) Mission.CollectionSetComplete,
}

public static class GameEnum
{
	public static class Skill
	{
		public const int SPECIAL_DROP	= (int) SkillType.CocoaDropIncrease;
		public const int GAIN_DUM_EXP	= (int) SkillType.CocoaExpRateIncrease;
	}
}
