/*
 * Sends an unregister request for m_KakaoID and reports the outcome through m_CallBack. It follows
 * the same steps as the other protocols: MakeSendingPacket returns the encrypted JSON body,
 * ProcessResponse or ProcessWWWError produces an UnregisterCBData, and every path calls m_CallBack
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

// =============================================================================
// Protocol : WWW Unregister
// Date     : 2016. 02. 
// =============================================================================
[AddComponentMenu("Project/Network/WWW/Protocol/" + "WWWUnregister")]
public class WWWUnregister : WWWProtocolBase {
	// Request 단위에 따른 인자들.
	public long	m_KakaoID;
	// Request 성공 시 콜백 함수.
	public System.Action<UnregisterCBData> m_CallBack;
	
// ---------------------------------------------------------------------
// 상속받은 클래스에서 구현할 인터페이스 메서드들.	
// ---------------------------------------------------------------------
	// www 프로토콜.
	protected override byte[] MakeSendingPacket() {	
		m_HeaderID = WWWHeaderID.UNREGISTER;
	
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );

		// The body holds only the protocol ID and this one account ID.
		dataDict.Add( "kakaoid", m_KakaoID );
		
		byte[] uni_buff = JsonUtil.JsonObjectToByteArray(dataDict);
		uni_buff = m_NetworkMgr.EncryptData(uni_buff);
			
		return uni_buff;
	}

	protected override void ProcessResponse( WWW www ) {
		byte[] uni_buff = www.bytes;
		uni_buff = m_NetworkMgr.DecryptData(uni_buff);
		
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject(uni_buff);
		// A reply that does not parse goes through ProcessServerError with a default-constructed
		// result.
		if( dataDict == null ) {
			ProcessServerError();
			return;
		}

		UnregisterCBData cbData = new UnregisterCBData();
	
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		if( cbData.Result.Code == ResultCode.SERVER_ERROR ) {
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}

		// Any code other than SERVER_ERROR, including nonzero ones, reaches the caller as it is,
		// with no message set.
		m_CallBack(cbData);
	}
		
	protected override void ProcessWWWError( WWW www ) {
		UnregisterCBData cbData = new UnregisterCBData();

		// Transfer failures are converted by the network manager without any decryption or JSON
		// parsing.
		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	/// <summary>
	/// CommonCBData is a value type, so calling this with no argument passes a zeroed result.
	/// </summary>
	private void ProcessServerError( CommonCBData commonCBData=new CommonCBData() ) {
		UnregisterCBData cbData = new UnregisterCBData();
		
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
// ---------------------------------------------------------------------
}
