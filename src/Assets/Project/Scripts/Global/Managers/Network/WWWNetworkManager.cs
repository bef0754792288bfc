/*
 * Sends each server request by adding a new protocol component to a shared "Protocols" GameObject,
 * copying the current server URL and timeout into it, and calling its SendRequest. Results come
 * back through the typed callback handed to each request method. Each protocol also gets a
 * reference back to this manager through m_NetworkMgr, beside the public encryption, decryption
 * and error-result helpers defined here. Start must run before any request method, because it
 * creates the container, and it resets the URL and timeout, so values set through the properties
 * before Start are overwritten.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// WWW 네트워크 매니저.
[AddComponentMenu("Project/Global/Managers/Network/WWWNetworkManager")]
public class WWWNetworkManager : MonoBehaviour, INetworkManager
{
    // 프로토콜 컨테이너
    private GameObject					m_ProtocolObj;
    // 서버 URL
    private string						WWW_URL;
    // 요청 시간
    private float						WWW_REQ_TIMEOUT;

    // 시작.
    void Start()
    {
        // Every request method calls AddComponent on this container, so a request made before
        // Start has run dereferences a null m_ProtocolObj and throws.
        m_ProtocolObj = new GameObject( "Protocols" );
        // The container becomes a sibling of this manager's GameObject rather than a child; if
        // this object has no parent, transform.parent is null and the container sits at the scene
        // root.
        m_ProtocolObj.transform.parent = transform.parent;

        // Stays empty until ServerUrl is assigned. Every request method except LoadServerConfig
        // copies this value into its protocol.
        WWW_URL = string.Empty;
        // Default request timeout, copied into each protocol's m_RequestTimeout when the request
        // is created.
        WWW_REQ_TIMEOUT = 60;
    }

    // 갱신.
    void Update()
    {

    }
    #region 프로퍼티
    /// <summary>
    /// Read when each request is created, so a change here affects only requests started
    /// afterwards, not ones already sent.
    /// </summary>
    public string ServerUrl
    {
		get
        {
            return WWW_URL;
        }
        set
        {
            WWW_URL = value;
        }
    }
    /// <summary>
    /// Like ServerUrl, the value is copied into each protocol at creation, so requests already in
    /// flight keep the timeout they started with.
    /// </summary>
    public float RequestTimeout
    {
		get
		{
			return WWW_REQ_TIMEOUT;
		}
		set
		{
			WWW_REQ_TIMEOUT = value;
		}
	}
    #endregion // 프로퍼티

    // 네트워크 보안 암호화
    public byte[] EncryptData( byte[] bytes )
    {
		byte[] encryptedData = null;
        // MProtect reports success through its result code, and encryptedData is meaningful only
        // when that code is NETWORK_SECURITY_NO_ERROR.
        NetworkSecurityResType ret = MProtect.NetworkEncrypt( bytes, out encryptedData );
        if( ret == NetworkSecurityResType.NETWORK_SECURITY_NO_ERROR )
        {
            return encryptedData;
        }
        else
        {
			GL.Inst.DebugLogError( "WWWNetworkManager::EncryptDataFailed: " + ret.ToString() );
            // On failure the input array itself is returned, so the caller gets unencrypted bytes
            // back and the failure shows up in the error log.
            return bytes;
        }
    }

    // 네트워크 보안 복호화
    public byte[] DecryptData( byte[] bytes )
    {
		byte[] decryptedData = null;
		NetworkSecurityResType ret = MProtect.NetworkDecrypt( bytes, out decryptedData );
		if( ret == NetworkSecurityResType.NETWORK_SECURITY_NO_ERROR )
        {
			return decryptedData;
        }
        else
        {
			GL.Inst.DebugLogError( "WWWNetworkManager::DecryptDataFailed: " + ret.ToString() );
			// Unlike EncryptData, a failure yields null rather than the input, so callers must
			// check for null before using the result.
			return null;
        }
    }

    public CommonCBData ProcessWWWError( WWW www )
    {
        GL.Inst.DebugLog( "WWWNetworkManager::WWWErrorMessage: " + www.error );
		// Declared without new, so C# treats it as unassigned until every field is set; the two
		// assignments below satisfy that before the return.
		CommonCBData cbData;
        cbData.Code = ResultCode.SERVER_ERROR;
        cbData.Message = NTMSG.ERROR_NETWORK;
        return cbData;
    }

    /// <summary>
    /// cbData is a struct received by value, so the caller's own copy is unchanged and only the
    /// returned value carries the replaced code and message.
    /// </summary>
    public CommonCBData ProcessServerError( CommonCBData cbData )
    {
		// Logs the server's original message before the next lines overwrite it with the generic
		// ERROR_SERVER text.
		GL.Inst.DebugLog( "WWWNetworkManager::ServerErrorMessage: " + cbData.Message );
		cbData.Code = ResultCode.SERVER_ERROR;
        cbData.Message = NTMSG.ERROR_SERVER;

        return cbData;
    }

    public void DestroySelf()
    {
        // Removes only this component at the end of the frame. The GameObject and the Protocols
        // container with its protocol components are left in place.
        Destroy( this );
    }

    public bool IsNetworkAvailable()
    {
        // Network reachability is taken from the Kakao manager instead of being checked here.
        return GL.Inst.KakaoMgr.IsNetworkAvailable();
    }

	public bool IsDummyNetwork()
	{
		// This implementation always reports a real network connection.
		return false;
	}

#region 프로토콜
    #region LoadServerConfig
    /// <summary>
    /// This is the only request that takes its URL from the caller and does not use WWW_URL or the
    /// timeout, so it can run before ServerUrl is set.
    /// </summary>
    public void LoadServerConfig(string configServerUrl, Action<LoadServerConfigCBData> callBack)
    {
		// AddComponent runs the new component's Awake at once but its Start only before its next
		// frame update, so SendRequest below runs before that Start. Each call adds a separate
		// component, so requests of the same type can coexist on the container.
		WWWLoadServerConfig protocol = m_ProtocolObj.AddComponent<WWWLoadServerConfig>();
		protocol.m_NetworkMgr = this;
        protocol.m_ConfigServerUrl = configServerUrl;
		protocol.m_CallBack = callBack;
		// Called last so that every field assigned above is already set on the protocol when the
		// request starts.
		protocol.SendRequest();
	}
	#endregion // LoadServerConfig

	#region VersionCheck
	/// <summary>
	/// Sends the market type and client version string alongside the shared URL and timeout.
	/// </summary>
	public void VersionCheck(MarketType mID, string clientVersion, Action<VersionCheckCBData> callBack)
	{
		WWWVersionCheck protocol = m_ProtocolObj.AddComponent<WWWVersionCheck>();
        protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_MarketID = mID;
	    protocol.m_Version = clientVersion;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // VersionCheck

	#region Login
	/// <summary>
	/// The Kakao ID, token and phone number are passed to the protocol unchanged.
	/// </summary>
	public void Login( MarketType mID, long kakaoID, string token, string phoneNumber , Action<LoginCBData> callBack )
    {
		WWWLogin protocol = m_ProtocolObj.AddComponent<WWWLogin>();
        protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_MarketID = mID;
        protocol.m_KakaoID = kakaoID;
        protocol.m_Token = token;
        protocol.m_PhoneNumber = phoneNumber;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // Login

	#region Notice
	public void Notice(MarketType mID, Action<NoticeCBData> callBack)
    {
		WWWNotice protocol = m_ProtocolObj.AddComponent<WWWNotice>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_MarketID = mID;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // Notice

	#region Logout
	/// <summary>
	/// Logout and Unregister share one shape: the Kakao ID plus a callback.
	/// </summary>
	public void Logout(long kakaoID, Action<LogoutCBData> callBack)
    {
		WWWLogout protocol = m_ProtocolObj.AddComponent<WWWLogout>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_KakaoID = kakaoID;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // Logout

    #region Unregister
    public void Unregister(long kakaoID, Action<UnregisterCBData> callBack)
    {
        WWWUnregister protocol = m_ProtocolObj.AddComponent<WWWUnregister>();
        protocol.m_NetworkMgr = this;
        protocol.m_URL = WWW_URL;
        protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = kakaoID;
        protocol.m_CallBack = callBack;
        protocol.SendRequest();
    }
    #endregion // Unregister

    #region CommonInfo
    /// <summary>
    /// Needs nothing beyond the shared URL and timeout.
    /// </summary>
    public void CommonInfo(Action<CommonInfoCBData> callBack)
    {
		WWWCommonInfo protocol = m_ProtocolObj.AddComponent<WWWCommonInfo>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // CommonInfo

	#region MyInfo
	/// <summary>
	/// The MyInfo, SaveMyInfo and SaveUpdateMyInfo requests and the three list requests that follow
	/// all hand pData to the protocol unchanged.
	/// </summary>
	public void MyInfo(PlayerData pData, Action<MyInfoCBData> callBack)
    {
		WWWMyInfo protocol = m_ProtocolObj.AddComponent<WWWMyInfo>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_PlayerData = pData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // MyInfo

	#region SaveMyInfo
	public void SaveMyInfo(PlayerData pData, Action<SaveMyInfoCBData> callBack)
    {
		WWWSaveMyInfo protocol = m_ProtocolObj.AddComponent<WWWSaveMyInfo>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_PlayerData = pData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // SaveMyInfo

	#region SaveUpdateMyInfo
	public void SaveUpdateMyInfo(PlayerData pData, Action<SaveUpdateMyInfoCBData> callBack)
    {
		WWWSaveUpdateMyInfo protocol = m_ProtocolObj.AddComponent<WWWSaveUpdateMyInfo>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_PlayerData = pData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // SaveUpdateMyInfo

	#region EventInfo
	/// <summary>
	/// EventInfo filters by market only, while GoodsEventList below sends both the market and the
	/// Kakao ID.
	/// </summary>
	public void EventInfo(MarketType mID, Action<EventInfoCBData> callBack)
    {
		WWWEventInfo protocol = m_ProtocolObj.AddComponent<WWWEventInfo>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_MarketID = mID;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // EventInfo

	#region GoodsEventList
	public void GoodsEventList(MarketType mID,long kakaoID, Action<GoodsEventListCBData> callBack)
    {
		WWWGoodsEventList protocol = m_ProtocolObj.AddComponent<WWWGoodsEventList>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_MarketID = mID;
		protocol.m_KakaoID = kakaoID;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // GoodsEventList

	#region FriendList
	public void FriendList(PlayerData pData, Action<FriendListCBData> callBack)
    {
		WWWFriendList protocol = m_ProtocolObj.AddComponent<WWWFriendList>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_PlayerData = pData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // FriendList

	#region HeartFriendList
	public void HeartFriendList(PlayerData pData, Action<HeartFriendListCBData> callBack)
    {
		WWWHeartFriendList protocol = m_ProtocolObj.AddComponent<WWWHeartFriendList>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_PlayerData = pData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // HeartFriendList

	#region InviteList
	public void InviteList(PlayerData pData, Action<InviteListCBData> callBack)
    {
		WWWInviteList protocol = m_ProtocolObj.AddComponent<WWWInviteList>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_PlayerData = pData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // InviteList

	#region GiftMessageList
	public void GiftMessageList(PlayerData pData, Action<GiftMessageListCBData> callBack)
    {
		WWWGiftMessageList protocol = m_ProtocolObj.AddComponent<WWWGiftMessageList>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_PlayerData = pData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // GiftMessageList

	#region ShopItemList
	/// <summary>
	/// Sends itemType as given, while the theme shop list request below takes no item type.
	/// </summary>
	public void ShopItemList( ShopItemType itemType, Action<ShopItemListCBData> callBack )
    {
		WWWShopItemList protocol = m_ProtocolObj.AddComponent<WWWShopItemList>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_ItemType = itemType;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // ShopItemList

	#region ThemeShopItemList
	public void ThemeShopItemList( Action<ThemeShopItemListCBData> callBack )
    {
		WWWThemeShopItemList protocol = m_ProtocolObj.AddComponent<WWWThemeShopItemList>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // ThemeShopItemList

	#region SendGiftMessage
	/// <summary>
	/// The sender's ID goes into m_KakaoID and the receiver's ID into m_FriendKakaoID;
	/// SendInviteMessage below uses the same mapping.
	/// </summary>
	public void SendGiftMessage(long senderID, long receiverID, GiftMessageType msgType,  Action<SendGiftCBData> callBack)
    {
		WWWSendGiftMessage protocol = m_ProtocolObj.AddComponent<WWWSendGiftMessage>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = senderID;
        protocol.m_FriendKakaoID = receiverID;
        protocol.m_GiftMessageType = msgType;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // SendGiftMessage

	#region SendInviteMessage
	public void SendInviteMessage(long senderID, long receiverID, Action<SendInviteCBData> callBack)
    {
		WWWSendInviteMessage protocol = m_ProtocolObj.AddComponent<WWWSendInviteMessage>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = senderID;
        protocol.m_FriendKakaoID = receiverID;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // SendInviteMessage

	#region ReceiveGiftMessage
	/// <summary>
	/// The protocol holds the same array object as the caller, so changing messageIDs after this
	/// call also changes what the protocol sees.
	/// </summary>
	public void ReceiveGiftMessage(long kakaoID, long[] messageIDs, Action<ReceiveGiftCBData> callBack)
    {
		WWWReceiveGiftMessage protocol = m_ProtocolObj.AddComponent<WWWReceiveGiftMessage>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = kakaoID;
        protocol.m_MessageIDs = messageIDs;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // ReceiveGiftMessage

	#region BuyShopItem
	/// <summary>
	/// Sends the Kakao ID, the shop item type and the package ID together.
	/// </summary>
	public void BuyShopItem(long kakaoID, ShopItemType itemType, int packageID, Action<BuyShopItemCBData> callBack)
    {
		WWWBuyShopItem protocol = m_ProtocolObj.AddComponent<WWWBuyShopItem>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = kakaoID;
        protocol.m_ItemType = itemType;
        protocol.m_PackageID = packageID;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // BuyShopItem

	#region BuyThemeShopItem
	/// <summary>
	/// The theme is an enum, while the item inside that theme is a plain int.
	/// </summary>
	public void BuyThemeShopItem( long kakaoID, ThemeType themeType, int themeItemType, Action<BuyThemeShopItemCBData> callBack )
    {
		WWWBuyThemeShopItem protocol = m_ProtocolObj.AddComponent<WWWBuyThemeShopItem>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = kakaoID;
        protocol.m_ThemeType = themeType;
        protocol.m_ThemeItemType = themeItemType;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // BuyThemeShopItem

	#region WholeRankingList
	public void WholeRankingList(long kakaoID, Action<WholeRankingListCBData> callBack)
    {
		WWWWholeRankingList protocol = m_ProtocolObj.AddComponent<WWWWholeRankingList>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = kakaoID;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion

	#region InGameData
	public void InGameData(long kakaoID, Action<InGameDataCBData> callBack)
    {
		WWWInGameData protocol = m_ProtocolObj.AddComponent<WWWInGameData>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = kakaoID;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // InGameData

	#region SaveInGameData
	/// <summary>
	/// As with the message ID array, gameData is shared with the caller rather than copied.
	/// </summary>
	public void SaveInGameData(long kakaoID, byte[] gameData, Action<SaveInGameDataCBData> callBack)
    {
		WWWSaveInGameData protocol = m_ProtocolObj.AddComponent<WWWSaveInGameData>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = kakaoID;
        protocol.m_GameData = gameData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // SaveInGameData

	#region SendHeartScore
	/// <summary>
	/// The heart score and the friend ID array are sent together with the sender's Kakao ID.
	/// </summary>
	public void SendHeartScore(long kakaoID, int heartScore, long[] friendKakaoIDs, Action<SendHeartScoreCBData> callBack)
    {
		WWWSendHeartScore protocol = m_ProtocolObj.AddComponent<WWWSendHeartScore>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_KakaoID = kakaoID;
        protocol.m_HeartScore = heartScore;
        protocol.m_FriendKakaoIDs = friendKakaoIDs;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // SendHeartScore

	#region InGameRanking
	/// <summary>
	/// The only request keyed by a dictionary of friends instead of a Kakao ID. The protocol holds
	/// the caller's dictionary itself.
	/// </summary>
	public void InGameRanking(Dictionary<long, FriendData> rankDict, Action<InGameRankingCBData> callBack)
    {
		WWWInGameRanking protocol = m_ProtocolObj.AddComponent<WWWInGameRanking>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_RankDict = rankDict;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // InGameRanking

	#region GoodsItemDrop
	/// <summary>
	/// The four goods item requests share one shape, the Kakao ID plus the current GoodsEventData;
	/// GoodsSendGift below adds the friend's ID.
	/// </summary>
	public void GoodsItemDrop(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemDropCBData> callBack)
    {
		WWWGoodsItemDrop protocol = m_ProtocolObj.AddComponent<WWWGoodsItemDrop>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_KakaoID = kakaoID;
		protocol.m_GoodsEventData = currGoodsEventData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // GoodsItemDrop

	#region GoodsItemGain
	public void GoodsItemGain(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemGainCBData> callBack)
    {
		WWWGoodsItemGain protocol = m_ProtocolObj.AddComponent<WWWGoodsItemGain>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_KakaoID = kakaoID;
		protocol.m_GoodsEventData = currGoodsEventData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // GoodsItemGain

	#region GoodsItemExchange
	public void GoodsItemExchange(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemExchangeCBData> callBack)
    {
		WWWGoodsItemExchange protocol = m_ProtocolObj.AddComponent<WWWGoodsItemExchange>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_KakaoID = kakaoID;
		protocol.m_GoodsEventData = currGoodsEventData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // GoodsItemExchange

	#region GoodsItemInfo
	public void GoodsItemInfo(long kakaoID, GoodsEventData currGoodsEventData, Action<GoodsItemInfoCBData> callBack)
    {
		WWWGoodsItemInfo protocol = m_ProtocolObj.AddComponent<WWWGoodsItemInfo>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_KakaoID = kakaoID;
		protocol.m_GoodsEventData = currGoodsEventData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // GoodsItemInfo

	#region GoodsSendGift
	public void GoodsSendGift(long kakaoID, long friendKakaoID, GoodsEventData currGoodsEventData, Action<GoodsSendGiftCBData> callBack)
    {
		WWWGoodsSendGift protocol = m_ProtocolObj.AddComponent<WWWGoodsSendGift>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
		protocol.m_KakaoID = kakaoID;
		protocol.m_FriendKakaoID = friendKakaoID;
		protocol.m_GoodsEventData = currGoodsEventData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // GoodsSendGift
    
	#region BuyGoogleInAppItem
	/// <summary>
	/// The receipt dictionary is passed by reference along with the market type and Kakao ID.
	/// </summary>
	public void BuyGoogleInAppItem(MarketType marketType, long kakaoID, Dictionary<string, object> receiptDict, Action<BuyGoogleInAppItemCBData> callBack)
    {
		WWWBuyGoogleInAppItem protocol = m_ProtocolObj.AddComponent<WWWBuyGoogleInAppItem>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_MarketID = marketType;
		protocol.m_KakaoID = kakaoID;
        protocol.m_ReceiptDict = receiptDict;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // BuyGoogleInAppItem

	#region BuyAppleInAppItem
	/// <summary>
	/// The Apple purchase adds the sandbox type and the StoreKit transaction; both are passed to
	/// the protocol unchanged.
	/// </summary>
	public void BuyAppleInAppItem(MarketType marketType, long kakaoID, AppleSandBoxType sandBoxType, StoreKitTransaction transactionData, Action<BuyAppleInAppItemCBData> callBack )
    {
		WWWBuyAppleInAppItem protocol = m_ProtocolObj.AddComponent<WWWBuyAppleInAppItem>();
		protocol.m_NetworkMgr = this;
		protocol.m_URL = WWW_URL;
		protocol.m_RequestTimeout = WWW_REQ_TIMEOUT;
        protocol.m_MarketID = marketType;
		protocol.m_KakaoID = kakaoID;
        protocol.m_SandBoxType = sandBoxType;
        protocol.m_TransactionData = transactionData;
		protocol.m_CallBack = callBack;
		protocol.SendRequest();
	}
	#endregion // BuyAppleInAppItem
	#endregion // 프로토콜
}
