/*
 * Sends m_HeartScore from m_KakaoID to the accounts in m_FriendKakaoIDs and passes a
 * SendHeartScoreCBData to m_CallBack. The request is JSON from JsonUtil, encrypted by
 * m_NetworkMgr, and the reply is decrypted and parsed. Unparsable replies and SERVER_ERROR go
 * through ProcessServerError, and codes 1 and 2 get fixed messages before the callback.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWSendHeartScore")]
public class WWWSendHeartScore : WWWProtocolBase
{
	public long						m_KakaoID;
	public int 						m_HeartScore;
	public long[]					m_FriendKakaoIDs;

	public System.Action<SendHeartScoreCBData>	m_CallBack	= null;
	
	//------------------------------------------------------------
	
	#region WWWProtocolBase
	
	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.SEND_HEARTSCORE;
		
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		
		dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
		dataDict.Add("kakaoid", m_KakaoID);
		dataDict.Add("score", m_HeartScore);
		// The array is stored in the dictionary as is, so its JSON form is whatever JsonUtil
		// produces for a long[].
		dataDict.Add("friendkakaoid", m_FriendKakaoIDs);
		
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
		
		SendHeartScoreCBData cbData = new SendHeartScoreCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		
		// 서버 처리 실패
		if(cbData.Result.Code == ResultCode.SERVER_ERROR)
		{
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		// 전송 불가
		if(cbData.Result.Code == 1)
		{
			cbData.Result.Message = "선물을 보내기 위한 시간이 미경과 되었습니다.";
		}
		else if(cbData.Result.Code == 2)
		{
			cbData.Result.Message = "지금은 존재하지 않는 사용자입니다.";
		}

		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		SendHeartScoreCBData cbData = new SendHeartScoreCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	#endregion
	
	//------------------------------------------------------------
	
	private void ProcessServerError(CommonCBData commonCBData)
	{
		SendHeartScoreCBData cbData = new SendHeartScoreCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
}
