// =============================================================================
// Types sent to and read from the game server.
// =============================================================================
public enum MarketType
{
	Google		= 0,
	Apple		= 1,
}

public enum AppleSandBoxType
{
	Real		= 0,
	SandBox		= 1,
}

public enum SeasonType
{
	Normal		= 0,
	Christmas	= 1,
}

// NoticeCBData.Notice.Type
public enum NoticeType
{
	Type_String	= 0,
	Type_Image	= 1,
}
