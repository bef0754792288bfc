/*
 * Sends a login request and reports the outcome through m_CallBack. MakeSendingPacket packs the
 * market, m_KakaoID, token and phone number into a dictionary, serializes it to JSON with JsonUtil
 * and encrypts it through m_NetworkMgr. ProcessResponse decrypts and parses the reply. An
 * unparsable reply or a SERVER_ERROR code goes through ProcessServerError, while any other code
 * fills a LoginCBData, so each path ends in one m_CallBack call.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWLogin")]
public class WWWLogin : WWWProtocolBase
{
	public MarketType					m_MarketID;
	public long							m_KakaoID;
	public string						m_Token;
	public string						m_PhoneNumber;
	
	public System.Action<LoginCBData>	m_CallBack	= null;
	
	//------------------------------------------------------------
	
	#region WWWProtocolBase
	
	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.LOGIN;
		
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		
		dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
		// The market enum is sent as a single byte.
		dataDict.Add("mid", (byte) m_MarketID);
		dataDict.Add("kakaoid", m_KakaoID);
		dataDict.Add("token", m_Token);
		dataDict.Add("phonenumber", m_PhoneNumber);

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

		LoginCBData cbData = new LoginCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		
		// 서버 처리 실패
		if(cbData.Result.Code == ResultCode.SERVER_ERROR)
		{
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}

		// Codes 1 and 2 are refusals that get a local message: 1 means access is restricted and 2
		// means the user has withdrawn. Only the withdrawal case reads remaintime.
		if(cbData.Result.Code == 1)
		{
			cbData.Result.Message = "게임 접속이 제한된 사용자입니다.";
		}
		else if(cbData.Result.Code == 2)
		{
			cbData.Result.Message = "게임에서 탈퇴한 사용자입니다.";
			cbData.RemainTime = JsonUtil.GetFloatValue(dataDict, "remaintime");
		}
		else
		{
			cbData.LoginTime = JsonUtil.GetLongValue(dataDict, "logintime");
			cbData.LogoutTime = JsonUtil.GetLongValue(dataDict, "logouttime");
			cbData.FirstLogin = JsonUtil.GetBoolValue(dataDict, "firstlogin");
			cbData.ScoreReset = JsonUtil.GetBoolValue(dataDict, "scorereset");
			cbData.TodayFirst = JsonUtil.GetBoolValue(dataDict, "todayfirst");
			cbData.DayCount = JsonUtil.GetIntValue(dataDict, "daycount");
			// The value is read as long, narrowed to int, then cast to the enum, so an unlisted
			// number gives an undefined RewardGiftType rather than an exception.
			cbData.GiftType = (RewardGiftType) (int) JsonUtil.GetLongValue(dataDict, "gifttype");
			cbData.GiftCount = JsonUtil.GetIntValue(dataDict, "giftcount");
			// float.MaxValue is passed as the fallback, so a reply without listresettime yields
			// that value.
			cbData.ListResetTime = JsonUtil.GetFloatValue(dataDict, "listresettime", float.MaxValue);
		}

		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		LoginCBData cbData = new LoginCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	#endregion
	
	//------------------------------------------------------------

	private void ProcessServerError(CommonCBData commonCBData)
	{
		// Failures also come back as a LoginCBData, with only Result filled in by the network
		// manager.
		LoginCBData cbData = new LoginCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
}
