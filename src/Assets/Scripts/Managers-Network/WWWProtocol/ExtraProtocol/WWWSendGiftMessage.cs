/*
 * Sends a gift of type m_GiftMessageType from m_KakaoID to m_FriendKakaoID and passes a
 * SendGiftCBData to m_CallBack. The request is JSON from JsonUtil, encrypted by m_NetworkMgr, and
 * the reply is decrypted and parsed. Unparsable replies and SERVER_ERROR go through
 * ProcessServerError, codes 1 to 4 get fixed refusal messages, and any other code reads a
 * follow-up value that depends on the gift type.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWSendGiftMessage")]
public class WWWSendGiftMessage : WWWProtocolBase
{
	public long					m_KakaoID;
	public long					m_FriendKakaoID;
	public GiftMessageType		m_GiftMessageType;
	
	public System.Action<SendGiftCBData>	m_CallBack	= null;
	
	//------------------------------------------------------------
	
	#region WWWProtocolBase
	
	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.SEND_GIFTMESSAGE;
		
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		
		dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
		dataDict.Add("kakaoid", m_KakaoID);
		dataDict.Add("friendkakaoid", m_FriendKakaoID);
		// The gift type goes out as a short.
		dataDict.Add("gifttype", (short) m_GiftMessageType);
		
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
		
		SendGiftCBData cbData = new SendGiftCBData();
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
		else if(cbData.Result.Code == 3)
		{
			cbData.Result.Message = "일일 전송가능 수량을 초과하였습니다.";
		}
		else if(cbData.Result.Code == 4)
		{
			cbData.Result.Message = "친구가 선물 수신을 차단한 상태입니다.";
		}
		else
		{
			// On success, only ChocoDaily reads remaintime, and only ShakeItem or ChocoBox read
			// remaincount. Any other type leaves both fields at their defaults.
			if(m_GiftMessageType == GiftMessageType.ChocoDaily)
			{
				cbData.GiftResetTime = JsonUtil.GetFloatValue(dataDict, "remaintime");
			}
			
			if(m_GiftMessageType == GiftMessageType.ShakeItem || m_GiftMessageType == GiftMessageType.ChocoBox)
			{
				cbData.GiftLeftCount = JsonUtil.GetIntValue(dataDict, "remaincount");
			}
		}

		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		SendGiftCBData cbData = new SendGiftCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	#endregion
	
	//------------------------------------------------------------
	
	private void ProcessServerError(CommonCBData commonCBData)
	{
		SendGiftCBData cbData = new SendGiftCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
}
