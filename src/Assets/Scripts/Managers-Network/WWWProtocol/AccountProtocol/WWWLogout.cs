/*
 * Sends a logout request carrying m_KakaoID and passes a LogoutCBData to m_CallBack. The request
 * is a dictionary serialized to JSON by JsonUtil and encrypted by m_NetworkMgr, and the reply is
 * decrypted and parsed the same way. An unparsable reply or SERVER_ERROR is routed through
 * ProcessServerError, and any other code is handed back with only Result.Code set.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWLogout")]
public class WWWLogout : WWWProtocolBase
{
	public long					m_KakaoID;

	public System.Action<LogoutCBData>	m_CallBack	= null;

	//------------------------------------------------------------
	
	#region WWWProtocolBase
	
	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.LOGOUT;
		
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		
		dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
		dataDict.Add("kakaoid", m_KakaoID);
		
		byte[] byteData = JsonUtil.JsonObjectToByteArray(dataDict);
		byteData = m_NetworkMgr.EncryptData(byteData);
		
		return byteData;
	}
	
	protected override void ProcessResponse(WWW www)
	{
		byte[] byteData = www.bytes;
		byteData = m_NetworkMgr.DecryptData(byteData);
		
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject(byteData);
		
		// A reply that does not parse carries no code, so an empty CommonCBData is passed on and
		// the network manager supplies the error result.
		if(dataDict == null)
		{
			ProcessServerError(new CommonCBData());
			return;
		}

		LogoutCBData cbData = new LogoutCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		
		// 서버 처리 실패
		if(cbData.Result.Code == ResultCode.SERVER_ERROR)
		{
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		// Non-error codes are not interpreted here; the caller inspects Result.Code itself.
		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		LogoutCBData cbData = new LogoutCBData();
		
		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	#endregion
	
	//------------------------------------------------------------
	
	private void ProcessServerError(CommonCBData commonCBData)
	{
		LogoutCBData cbData = new LogoutCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
}
