/*
 * Declares the network layer the game calls. Every request method returns void and hands its
 * outcome to a callback typed for that request, so results arrive later rather than as return
 * values. The requests cover config and version checks, login and account, player and event info,
 * friends, gifts and invites, shop and ranking, in-game data and goods events, and store purchase
 * checks for Google and Apple. Many identify the player by a kakaoID or pass a PlayerData.
 */
using System;
using System.Collections.Generic;

// 네트워크 매니저 인터페이스.
public interface INetworkManager
{
	void DestroySelf();
	/// <summary>
	/// These two bool queries are the only direct answers; every other member except DestroySelf
	/// reports through its callback.
	/// </summary>
	bool IsNetworkAvailable();
	bool IsDummyNetwork();

	/// <summary>
	/// The only member that takes a server URL; the other requests name no address.
	/// </summary>
	void LoadServerConfig(string configServerUrl, Action<LoadServerConfigCBData> callBack);
	void VersionCheck(MarketType mID, string clientVersion, Action<VersionCheckCBData> callBack);
	void Login(MarketType mID, long kakaoID, string token, string phoneNumber, Action<LoginCBData> callBack);
	void Notice(MarketType mID, Action<NoticeCBData> callBack);
	void Logout(long kakaoID, Action<LogoutCBData> callBack);
	void Unregister(long kakaoID, Action<UnregisterCBData> callBack);

	void CommonInfo(Action<CommonInfoCBData> callBack);
	void MyInfo(PlayerData pData, Action<MyInfoCBData> callBack);
	void SaveMyInfo(PlayerData pData, Action<SaveMyInfoCBData> callBack);
	void SaveUpdateMyInfo(PlayerData pData, Action<SaveUpdateMyInfoCBData> callBack);
	void EventInfo(MarketType mID, Action<EventInfoCBData> callBack);
	void GoodsEventList(MarketType mID, long kakaoID, Action<GoodsEventListCBData> callBack);

	void FriendList(PlayerData pData, Action<FriendListCBData> callBack);
	void HeartFriendList(PlayerData pData, Action<HeartFriendListCBData> callBack);
	void InviteList(PlayerData pData, Action<InviteListCBData> callBack);
	void GiftMessageList(PlayerData pData, Action<GiftMessageListCBData> callBack);
	void ShopItemList(ShopItemType itemType, Action<ShopItemListCBData> callBack);
	void ThemeShopItemList(Action<ThemeShopItemListCBData> callBack);
	void SendGiftMessage(long senderID, long receiverID, GiftMessageType msgType, Action<SendGiftCBData> callBack);
	void SendInviteMessage(long senderID, long receiverID, Action<SendInviteCBData> callBack);
	void ReceiveGiftMessage(long kakaoID, long[] messageIDs, Action<ReceiveGiftCBData> callBack);
	void BuyShopItem(long kakaoID, ShopItemType itemType, int packageID, Action<BuyShopItemCBData> callBack);
	void BuyThemeShopItem(long kakaoID, ThemeType themeType, int themeItemType, Action<BuyThemeShopItemCBData> callBack);
	void WholeRankingList(long kakaoID, Action<WholeRankingListCBData> callBack);

	void InGameData(long kakaoID, Action<InGameDataCBData> callBack);
	/// <summary>
	/// The in-game data goes as raw bytes, whereas the MyInfo saves pass a whole PlayerData.
	/// </summary>
	void SaveInGameData(long kakaoID, byte[] gameData, Action<SaveInGameDataCBData> callBack);
	void SendHeartScore(long kakaoID, int heartScore, long[] friendKakaoIDs, Action<SendHeartScoreCBData> callBack);
	/// <summary>
	/// Ranking passes the friends as a dictionary keyed by long ids, not a single kakaoID.
	/// </summary>
	void InGameRanking(Dictionary<long, FriendData> rankDict, Action<InGameRankingCBData> callBack);
	/// <summary>
	/// Each goods-event call takes the current GoodsEventData alongside the kakaoID.
	/// </summary>
	void GoodsItemDrop(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemDropCBData> callBack);
	void GoodsItemGain(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemGainCBData> callBack);
	void GoodsItemExchange(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemExchangeCBData> callBack);
	void GoodsItemInfo(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemInfoCBData> callBack);
	void GoodsSendGift(long kakaoID, long friendKakaoID, GoodsEventData currGoodsEventData, Action<GoodsSendGiftCBData> callBack);

	/// <summary>
	/// The Google purchase passes its receipt as a string-keyed dictionary, while the Apple one
	/// below passes the StoreKitTransaction plus an AppleSandBoxType.
	/// </summary>
	void BuyGoogleInAppItem(MarketType marketType, long kakaoID, Dictionary<string, object> receiptDict, Action<BuyGoogleInAppItemCBData> callBack);
	void BuyAppleInAppItem(MarketType marketType, long kakaoID, AppleSandBoxType sandBoxType, StoreKitTransaction transactionData, Action<BuyAppleInAppItemCBData> callBack);
}
