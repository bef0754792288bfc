/*
 * Asks the server for notices for the market in m_MarketID and passes a NoticeCBData to
 * m_CallBack. The request is JSON built by JsonUtil and encrypted by m_NetworkMgr, and the reply
 * is decrypted and parsed. Unparsable replies and SERVER_ERROR go through ProcessServerError, and
 * a code of 1 additionally fills NoticeList from the noticelist array.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWNotice")]
public class WWWNotice : WWWProtocolBase
{
	public MarketType					m_MarketID;
	
	public System.Action<NoticeCBData>	m_CallBack	= null;
	
	//------------------------------------------------------------
	
	#region WWWProtocolBase
	
	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.NOTICE;
		
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		
		dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
		dataDict.Add("mid", (byte) m_MarketID);
		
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

		NoticeCBData cbData = new NoticeCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		
		// 서버 처리 실패
		if(cbData.Result.Code == ResultCode.SERVER_ERROR)
		{
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		// 긴급 공지파 정보 획득
		if(cbData.Result.Code == 1)
		{
			// Only code 1 assigns NoticeList, so callers should check the code before reading it.
			cbData.NoticeList = new List<NoticeCBData.Notice>();

			List<object> noticeListObj = JsonUtil.GetListValue(dataDict, "noticelist");
			int noticeCount = noticeListObj.Count;
			Dictionary<string, object> setDict = null;

			// notice is a struct that is reused on every pass. Each Add stores a copy, and both
			// fields are overwritten on each pass, so the entries stay distinct.
			NoticeCBData.Notice notice;
			
			for(int i = 0; i < noticeCount; i ++)
			{
				setDict = (Dictionary<string, object>) noticeListObj[i];

				notice.Type = JsonUtil.GetIntValue(setDict, "type");
				// The text of each notice is read with the same message key that is used for
				// server error text.
				notice.Message = JsonUtil.GetStringValue(setDict, RESMSG_KEYSTRING);

				cbData.NoticeList.Add(notice);
			}
		}
		
		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		NoticeCBData cbData = new NoticeCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	#endregion
	
	//------------------------------------------------------------

	private void ProcessServerError(CommonCBData commonCBData)
	{
		NoticeCBData cbData = new NoticeCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
}
