/*
 * Plain data classes that network protocols hand to their callbacks, one class per request. Each
 * carries a CommonCBData Result, whose Code 0 marks success, plus that protocol's own fields; most
 * have nothing but Result. Callers such as the Cocoa shop popup check Result.Code and on failure
 * show Result.Message.
 */
using System.Collections.Generic;

// =============================================================================
// Results handed to the callbacks of the network protocols.
// =============================================================================

#region Connect
public class LoadServerConfigCBData
{
	/// <summary>
	/// Check Code before reading the other fields.
	/// </summary>
	public CommonCBData	Result;
	public int			ServerState;
	public string		ServerUrl;
	public float		RequestTimeout;
	public int			NoticeType;
	public string		NoticeImageUrl;
	public string		NoticeText;
}

public class VersionCheckCBData
{
	public CommonCBData	Result;
	public string		MarketURL;
	/// <summary>
	/// Normal or Christmas, from the NetworkTypes enum.
	/// </summary>
	public SeasonType	SeasonType;
}

public class LoginCBData
{
	public CommonCBData		Result;
	public long				LoginTime;
	public long				LogoutTime;
	public bool				FirstLogin;
	public bool				ScoreReset;
	public bool				TodayFirst;
	public int				DayCount;
	/// <summary>
	/// Kind and amount of the login gift, read together with GiftCount.
	/// </summary>
	public RewardGiftType	GiftType;
	public int				GiftCount;
	public float			ListResetTime;
	public float			RemainTime;
}

public class NoticeCBData
{
	/// <summary>
	/// One notice entry; Type holds a NoticeType value, 0 for text and 1 for an image.
	/// </summary>
	public struct Notice
	{
		public int		Type;
		public string	Message;
	}

	public CommonCBData	Result;
	/// <summary>
	/// Entries in the order the protocol supplies them.
	/// </summary>
	public List<Notice>	NoticeList;
}

public class LogoutCBData
{
	public CommonCBData	Result;
}

public class UnregisterCBData
{
	public CommonCBData	Result;
}
#endregion

#region MyInfo
public class CommonInfoCBData
{
	/// <summary>
	/// Classes that hold only Result report nothing but success or failure.
	/// </summary>
	public CommonCBData	Result;
}

public class MyInfoCBData
{
	public CommonCBData	Result;
}

public class SaveMyInfoCBData
{
	public CommonCBData	Result;
	/// <summary>
	/// Set alongside the saved data, like the flag of the same name in LoginCBData.
	/// </summary>
	public bool			ScoreReset;
}

public class SaveUpdateMyInfoCBData
{
	public CommonCBData	Result;
	public bool			ScoreReset;
}

public class EventInfoCBData
{
	public CommonCBData	Result;
}

public class GoodsEventListCBData
{
	public CommonCBData	Result;
}
#endregion

#region Friends
public class FriendListCBData
{
	public CommonCBData	Result;
	public float		ListResetTime;
	public float		ListElapsedTime;
	public long			ServerTime;
}

public class HeartFriendListCBData
{
	public CommonCBData	Result;
}

public class InviteListCBData
{
	public CommonCBData	Result;
}

public class GiftMessageListCBData
{
	public CommonCBData	Result;
}

public class ShopItemListCBData
{
	public CommonCBData	Result;
}

public class ThemeShopItemListCBData
{
	public CommonCBData	Result;
}

public class SendGiftCBData
{
	public CommonCBData	Result;
	public float		GiftResetTime;
	/// <summary>
	/// Gifts still allowed before GiftResetTime runs out.
	/// </summary>
	public int			GiftLeftCount;
}

public class SendInviteCBData
{
	public CommonCBData		Result;
	/// <summary>
	/// Reward kind and amount for the invite, in the same shape as the login gift.
	/// </summary>
	public RewardGiftType	GiftType;
	public int				GiftCount;
	public float			InviteResetTime;
	public int				InviteCount;
}

public class ReceiveGiftCBData
{
	public CommonCBData	Result;
}

public class BuyShopItemCBData
{
	public CommonCBData	Result;
}

public class BuyThemeShopItemCBData
{
	public CommonCBData	Result;
}

public class WholeRankingListCBData
{
	/// <summary>
	/// One row of the whole ranking, keyed by Kakao ID.
	/// </summary>
	public struct RankingData
	{
		public long		KakaoID;
		public string	NickName;
		public int		Level;
		public int		TotalScore;
		public int		Exp;
		public int		Ranking;
	}

	public CommonCBData			Result;
	/// <summary>
	/// The player's own score and rank, kept apart from RankingList.
	/// </summary>
	public int					MyTotalScore;
	public int					MyRanking;
	public List<RankingData>	RankingList;
}
#endregion

#region InGame
public class InGameDataCBData
{
	public CommonCBData	Result;
	/// <summary>
	/// Saved in-game state as raw bytes, with no format imposed here.
	/// </summary>
	public byte[]		GameData;
}

public class SaveInGameDataCBData
{
	public CommonCBData	Result;
}

public class SendHeartScoreCBData
{
	public CommonCBData	Result;
}

public class InGameRankingCBData
{
	public CommonCBData	Result;
}

public class GoodsItemDropCBData
{
	public CommonCBData	Result;
	/// <summary>
	/// Whether the request produced an item drop.
	/// </summary>
	public bool			IsItemDrop;
}

public class GoodsItemGainCBData
{
	public CommonCBData	Result;
}

public class GoodsItemExchangeCBData
{
	public CommonCBData	Result;
}

public class GoodsItemInfoCBData
{
	public CommonCBData	Result;
}

public class GoodsSendGiftCBData
{
	public CommonCBData	Result;
}
#endregion

#region InApp
public class BuyGoogleInAppItemCBData
{
	public CommonCBData	Result;
	/// <summary>
	/// The store product the purchase result refers to.
	/// </summary>
	public string		ProductID;
}

public class BuyAppleInAppItemCBData
{
	public CommonCBData	Result;
	/// <summary>
	/// Same shape as the Google result, kept as a separate type per market.
	/// </summary>
	public string		ProductID;
}
#endregion
