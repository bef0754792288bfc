/*
 * Sends the store ID and the client version string to the server and reports whether an update is
 * needed, along with the current season type. MakeSendingPacket returns an encrypted JSON body.
 * ProcessResponse or ProcessWWWError then builds a VersionCheckCBData and hands it to m_CallBack
 * once on each path.
 */
using UnityEngine;
using System.Collections.Generic;

// =============================================================================
// Protocol : WWW Version Check
// Date     : 2016. 02. 16.
// =============================================================================
[AddComponentMenu("Project/Network/WWW/Protocol/" + "WWWVersionCheck")]
public class WWWVersionCheck : WWWProtocolBase {
	// Request 단위에 따른 인자들.
	public MarketType		m_MarketID;	// int형으로 줘도 된다.
	public string			m_Version;
	
	// Request 성공 시 콜백 함수.
	public System.Action<VersionCheckCBData> m_CallBack;
	
// ---------------------------------------------------------------------
// 상속받은 클래스에서 구현할 인터페이스 메서드들.	
// ---------------------------------------------------------------------
	// www 프로토콜.
	protected override byte[] MakeSendingPacket() {	
		m_HeaderID = WWWHeaderID.VERSION_CHECK;
	
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
	
		// The enum is sent as its byte value under "mid", so market IDs must fit in the range 0 to
		// 255.
		dataDict.Add( "mid", (byte) m_MarketID );
		dataDict.Add( "version", m_Version );
	
		byte[] uni_buff = JsonUtil.JsonObjectToByteArray(dataDict);
		uni_buff = m_NetworkMgr.EncryptData(uni_buff);
			
		return uni_buff;
	}

	protected override void ProcessResponse( WWW www ) {
		byte[] uni_buff = www.bytes;
		uni_buff = m_NetworkMgr.DecryptData(uni_buff);
		
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject(uni_buff);
		// A reply that does not parse is treated as a server error with a default result.
		if( dataDict == null ) {
			ProcessServerError();
			return;
		}

		VersionCheckCBData cbData = new VersionCheckCBData();
	
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		if( cbData.Result.Code == ResultCode.SERVER_ERROR ) {
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		} 
		
		// Codes 1 and 2 both mean a newer version exists. Each sets the same update prompt and
		// reads the store link from "marketurl". Any other non-error code leaves MarketURL unset.
		if( cbData.Result.Code == 1 ) {
			// 새 버전을 다운받을 수 있는 스토어 정보 전달.
			cbData.Result.Message = "새로운 버전이 나왔습니다.\n원활한 게임 플레이를 위해 새 버전으로\n업데이트 해주세요.";
			cbData.MarketURL = JsonUtil.GetStringValue(dataDict, "marketurl");
		
		} else if( cbData.Result.Code == 2 ) {
			// 새 버전을 다운받을 수 있는 스토어 정보 전달.
			cbData.Result.Message = "새로운 버전이 나왔습니다.\n원활한 게임 플레이를 위해 새 버전으로\n업데이트 해주세요.";
			cbData.MarketURL = JsonUtil.GetStringValue(dataDict, "marketurl");
		}

		// The season type is read for every non-error reply, including the update cases; its long
		// value is cast to the enum.
		cbData.SeasonType = (SeasonType) JsonUtil.GetLongValue(dataDict, "seasontype");

		m_CallBack(cbData);
	}
		
	protected override void ProcessWWWError( WWW www ) {
		VersionCheckCBData cbData = new VersionCheckCBData();

		// Transfer failures skip decryption, so MarketURL and SeasonType stay at their defaults.
		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	/// <summary>
	/// CommonCBData is a value type, so the parameterless call passes a zeroed result; SERVER_ERROR
	/// replies pass a copy that holds the server's message.
	/// </summary>
	private void ProcessServerError( CommonCBData commonCBData=new CommonCBData() ) {
		VersionCheckCBData cbData = new VersionCheckCBData();
		
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
// ---------------------------------------------------------------------
}
