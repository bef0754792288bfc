/*
 * Uploads the scalar fields of m_PlayerData under the SAVE_UPDATEMYINFO header, without the
 * collection and theme lists. The dictionary is serialized by JsonUtil and encrypted by
 * m_NetworkMgr, and the reply is decrypted and parsed. Unparsable replies and SERVER_ERROR go
 * through ProcessServerError; otherwise scorereset is copied into the SaveUpdateMyInfoCBData
 * handed to m_CallBack.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWSaveUpdateMyInfo")]
public class WWWSaveUpdateMyInfo : WWWProtocolBase
{
    /// <summary>
    /// Only read in this class. m_PlayerData.ID supplies the account id, so it must be set before
    /// the packet is built.
    /// </summary>
    public PlayerData				m_PlayerData;

	public System.Action<SaveUpdateMyInfoCBData>	m_CallBack	= null;
	
	//------------------------------------------------------------
	
	#region WWWProtocolBase
	
	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.SAVE_UPDATEMYINFO;
		
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		
		dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
		// These are the same keys as the scalar part of WWWSaveMyInfo; collectionlist and
		// themelist are the only keys that request adds.
		dataDict.Add("kakaoid", m_PlayerData.ID);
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
			// An unparsable reply carries no code, so an empty CommonCBData lets the network
			// manager build the error result.
			ProcessServerError(new CommonCBData());
			return;
		}
		
		SaveUpdateMyInfoCBData cbData = new SaveUpdateMyInfoCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		
		// 서버 처리 실패
		if(cbData.Result.Code == ResultCode.SERVER_ERROR)
		{
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		cbData.ScoreReset = JsonUtil.GetBoolValue(dataDict, "scorereset");

		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		SaveUpdateMyInfoCBData cbData = new SaveUpdateMyInfoCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	#endregion
	
	//------------------------------------------------------------
	
	private void ProcessServerError(CommonCBData commonCBData)
	{
		SaveUpdateMyInfoCBData cbData = new SaveUpdateMyInfoCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
}
