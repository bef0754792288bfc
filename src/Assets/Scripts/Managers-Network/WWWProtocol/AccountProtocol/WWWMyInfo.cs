/*
 * Fetches the player's saved profile and writes it straight into the shared m_PlayerData object
 * rather than into the callback data. MakeSendingPacket sends m_PlayerData.ID as the account id,
 * encrypted by m_NetworkMgr. ProcessResponse decrypts and parses the reply and routes an
 * unparsable one or SERVER_ERROR through ProcessServerError; otherwise it calls ExtractPlayerData
 * before m_CallBack, so m_PlayerData already holds the new values when the callback runs.
 * m_PlayerData must be set before the packet is built, because both directions use it.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWMyInfo")]
public class WWWMyInfo : WWWProtocolBase
{
	/// <summary>
	/// Held by reference; ExtractPlayerData overwrites its fields, collections and theme lists in
	/// place.
	/// </summary>
	public PlayerData				m_PlayerData;
    
	public System.Action<MyInfoCBData>	m_CallBack	= null;
    
    //------------------------------------------------------------
	
	#region WWWProtocolBase
	
	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.MYINFO;
		
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		
		dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
		dataDict.Add("kakaoid", m_PlayerData.ID);
		
		byte[] byteData = JsonUtil.JsonObjectToByteArray(dataDict);
		byteData = m_NetworkMgr.EncryptData(byteData);
		
		return byteData;
	}
	
	protected override void ProcessResponse(WWW www)
	{
		byte[] byteData = www.bytes;
		byteData = m_NetworkMgr.DecryptData(byteData);
		
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject(byteData);
		
		if(dataDict == null)
		{
			ProcessServerError(new CommonCBData());
			return;
		}

		MyInfoCBData cbData = new MyInfoCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		
		// 서버 처리 실패
		if(cbData.Result.Code == ResultCode.SERVER_ERROR)
		{
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		// This runs before the callback so that handlers see the refreshed player data. On the
		// error paths m_PlayerData is left untouched.
		ExtractPlayerData(dataDict);

		m_CallBack(cbData);
	}
	
	protected override void ProcessWWWError(WWW www)
	{
		MyInfoCBData cbData = new MyInfoCBData();
		
		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	#endregion
    
    //------------------------------------------------------------
	
	private void ProcessServerError(CommonCBData commonCBData)
	{
		MyInfoCBData cbData = new MyInfoCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
    
    private void ExtractPlayerData(Dictionary<string, object> dataDict)
    {
		m_PlayerData.LastLogoutTime = JsonUtil.GetLongValue(dataDict, "logouttime");
		m_PlayerData.Level = JsonUtil.GetIntValue(dataDict, "level");
		m_PlayerData.Exp = JsonUtil.GetIntValue(dataDict, "exp");
		m_PlayerData.Score = JsonUtil.GetIntValue(dataDict, "score");
		m_PlayerData.LastScore = JsonUtil.GetIntValue(dataDict, "lastscore");
		m_PlayerData.TotalScore = JsonUtil.GetIntValue(dataDict, "totalscore");
		m_PlayerData.Coin = JsonUtil.GetIntValue(dataDict, "choco");
		m_PlayerData.Cacao = JsonUtil.GetIntValue(dataDict, "cacao");
		m_PlayerData.Shake = JsonUtil.GetIntValue(dataDict, "shake");
		m_PlayerData.ChocoBox = JsonUtil.GetIntValue(dataDict, "chocobox");
		m_PlayerData.ShakeGiftCount = JsonUtil.GetIntValue(dataDict, "shakegiftcount");
		m_PlayerData.ChocoBoxGiftCount = JsonUtil.GetIntValue(dataDict, "chocoboxgiftcount");
		m_PlayerData.HeartGauge = JsonUtil.GetFloatValue(dataDict, "heartgauge");
		m_PlayerData.MsgBlocked = JsonUtil.GetBoolValue(dataDict, "messageblocked");
		m_PlayerData.ReviewRewarded = JsonUtil.GetBoolValue(dataDict, "reviewrewarded");
		m_PlayerData.BannerRewarded = JsonUtil.GetBoolValue(dataDict, "bannerrewarded");
		
		// The heart counters are not part of the reply and are zeroed locally on every refresh.
		m_PlayerData.HeartScore = 0;
		m_PlayerData.HeartDeltaTime = 0f;
		m_PlayerData.HeartPlayTime = 0f;
		
		m_PlayerData.ClearCollection();
		
		// Each element is cast to Dictionary<string, object>, so the list must hold JSON objects
		// with type, item and count. The numeric ids arrive as long and are narrowed to int before
		// the enum cast.
		List<object> collectionListObj = JsonUtil.GetListValue(dataDict, "collectionlist");
		int collectionCount = collectionListObj.Count;
		Dictionary<string, object> setDict = null;
		
		CollectionType collectionType = CollectionType.None;
		CollectionItemType itemType = CollectionItemType.None;
		int itemCount = 0;
		
		for(int i = 0; i < collectionCount; i ++)
		{
			setDict = (Dictionary<string, object>) collectionListObj[i];

			collectionType = (CollectionType)(int) JsonUtil.GetLongValue(setDict, "type");
			itemType = (CollectionItemType)(int) JsonUtil.GetLongValue(setDict, "item");
			itemCount = JsonUtil.GetIntValue(setDict, "count");
			
			m_PlayerData.SetCollection(collectionType, itemType, itemCount);
		}
		
		List<object> themeListObj = JsonUtil.GetListValue(dataDict, "themelist");
		int themeCount = themeListObj.Count;
		setDict = null;
		
		ThemeType themeType = ThemeType.None;
		List<object> themeList = null;
		int usedItem = -1;

		// For each theme listed, ClearThemeList is called before AddThemeItem, and
		// SetUsedThemeItem comes last. Themes absent from themelist get none of these calls.
		for(int i = 0; i < themeCount; i ++)
		{
			setDict = (Dictionary<string, object>) themeListObj[i];

			themeType = (ThemeType) (int) JsonUtil.GetLongValue(setDict, "type");
			themeList = JsonUtil.GetListValue(setDict, "myitemlist");
			
			m_PlayerData.ClearThemeList(themeType);
			
			for(int j = 0; j < themeList.Count; j ++)
			{
				// Item ids come back as boxed long, so they are unboxed to long before narrowing
				// to int. A direct (int) cast of the boxed value would throw InvalidCastException.
				m_PlayerData.AddThemeItem(themeType, (int) (long) themeList[j]);
			}
			
			usedItem = JsonUtil.GetIntValue(setDict, "useditem");

			m_PlayerData.SetUsedThemeItem(themeType, usedItem);
		}
    }
}
