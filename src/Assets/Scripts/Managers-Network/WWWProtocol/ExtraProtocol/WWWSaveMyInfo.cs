/*
 * Uploads a full snapshot of m_PlayerData: its scalar fields, the count for every collection index
 * pair, and every theme's item list and used item. MakeSendingPacket adds the scalars first;
 * AddCollectionList and AddThemeList then append their arrays, and the dictionary is serialized by
 * JsonUtil and encrypted by m_NetworkMgr. The reply is decrypted and parsed. Unparsable replies
 * and SERVER_ERROR go through ProcessServerError; otherwise scorereset is read into the
 * SaveMyInfoCBData passed to m_CallBack.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWSaveMyInfo")]
public class WWWSaveMyInfo : WWWProtocolBase
{
	public PlayerData				m_PlayerData;

	public System.Action<SaveMyInfoCBData>	m_CallBack	= null;
	
	//------------------------------------------------------------
	
	#region WWWProtocolBase
	
	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.SAVE_MYINFO;
		
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		
		dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
		dataDict.Add("kakaoid", m_PlayerData.ID);
		// The keys match those that WWWMyInfo reads, except that logouttime, lastscore, totalscore
		// and the two gift counts are not sent, and nickname is sent but not read back there.
		dataDict.Add("nickname", m_PlayerData.NickName);
		dataDict.Add("level", m_PlayerData.Level);
		dataDict.Add("exp", m_PlayerData.Exp);
		dataDict.Add("score", m_PlayerData.Score);
		dataDict.Add("choco", m_PlayerData.Coin);
		dataDict.Add("cacao", m_PlayerData.Cacao);
		dataDict.Add("shake", m_PlayerData.Shake);
		dataDict.Add("chocobox", m_PlayerData.ChocoBox);
		dataDict.Add("heartgauge", m_PlayerData.HeartGauge);
		dataDict.Add("messageblocked", m_PlayerData.MsgBlocked);
		dataDict.Add("reviewrewarded", m_PlayerData.ReviewRewarded);
		dataDict.Add("bannerrewarded", m_PlayerData.BannerRewarded);

		AddCollectionList(dataDict);
		AddThemeList(dataDict);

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
		
		SaveMyInfoCBData cbData = new SaveMyInfoCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		
		// 서버 처리 실패
		if(cbData.Result.Code == ResultCode.SERVER_ERROR)
		{
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		// scorereset is read only after the error checks, so a failed save leaves ScoreReset at
		// its default.
		cbData.ScoreReset = JsonUtil.GetBoolValue(dataDict, "scorereset");

		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		SaveMyInfoCBData cbData = new SaveMyInfoCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	#endregion
	
	//------------------------------------------------------------
	
	private void ProcessServerError(CommonCBData commonCBData)
	{
		SaveMyInfoCBData cbData = new SaveMyInfoCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
	
	private void AddCollectionList(Dictionary<string, object> dataDict)
	{
		// One entry is emitted for every pair of indices from 0 up to, but not including, the two
		// Max values, zero counts included. For example, 3 collection types and 4 item types would
		// give 12 entries. The indices are sent as plain ints under type and item, the keys that
		// WWWMyInfo reads back.
		int collectionCount = (int) CollectionType.Max;
		int itemCount = (int) CollectionItemType.Max;
		int itemValue = 0;
		
		List<object> collectionList = new List<object>();
		Dictionary<string, object> setDict = null;
		
		for(int i = 0; i < collectionCount; i ++)
		{
			for(int j = 0; j < itemCount; j ++)
			{
				itemValue = m_PlayerData.GetCollectionItemCount((CollectionType) i, (CollectionItemType) j);
				
				setDict = new Dictionary<string, object>();
				setDict.Add("type", i);
				setDict.Add("item", j);
				setDict.Add("count", itemValue);
				
				collectionList.Add(setDict);
			}
		}
		
		dataDict.Add("collectionlist", collectionList);
	}
	
	private void AddThemeList(Dictionary<string, object> dataDict)
	{
		int themeCount = (int) ThemeType.Max;
		int themeItem = 0;

		List<object> themeList = new List<object>();
		Dictionary<string, object> setDict = null;
		List<object> itemList = null;
		int[] itemArray = null;

		for(int i = 0; i < themeCount; i ++)
		{
			// Every theme index below ThemeType.Max is sent. A theme whose item array is empty
			// gets an empty myitemlist.
			themeItem = m_PlayerData.GetUsedThemeItem((ThemeType) i);
			itemArray = m_PlayerData.GetThemeList((ThemeType) i);
			
			itemList = new List<object>();
			
			for(int j = 0; j < itemArray.Length; j ++)
			{
				itemList.Add(itemArray[j]);
			}
			
			setDict = new Dictionary<string, object>();
			setDict.Add("type", i);
			setDict.Add("myitemlist", itemList);
			setDict.Add("useditem", themeItem);
			
			themeList.Add(setDict);
		}
		
		dataDict.Add("themelist", themeList);
	}
}
