// =============================================================================
// Common result of every network protocol and its result codes.
// Code: 0 = success, 1..98 = protocol specific, 99 = server/network error.
// =============================================================================
public struct CommonCBData
{
	public int		Code;
	public string	Message;
}

public static class ResultCode
{
	public const int	SERVER_ERROR	= 99;
}

public enum ServerMessageCode
{
	SUCCESS			= 0,
	SERVER_ERROR	= 99,
}

public enum ErrorCode
{
	NoError			= 0,
}
