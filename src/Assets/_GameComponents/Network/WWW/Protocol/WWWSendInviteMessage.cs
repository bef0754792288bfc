/*
 * Asks the server to record an invite from m_KakaoID to m_FriendKakaoID and hands the parsed
 * result to m_CallBack. MakeSendingPacket builds an encrypted JSON body. ProcessResponse and
 * ProcessWWWError turn a reply or a transfer failure into a SendInviteCBData, and every path
 * through them calls m_CallBack exactly once.
 */
using UnityEngine;
using System.Collections.Generic;

// =============================================================================
// Protocol : WWW Send Invite Message
// Date     : 2016. 02. 
// =============================================================================
[AddComponentMenu("Project/Network/WWW/Protocol/" + "WWWSendInviteMessage")]
public class WWWSendInviteMessage : WWWProtocolBase {
	// Request 단위에 따른 인자들.
	public long	m_KakaoID;
	public long	m_FriendKakaoID;
	// Request 성공 시 콜백 함수.
	public System.Action<SendInviteCBData> m_CallBack;
	
// ---------------------------------------------------------------------
// 상속받은 클래스에서 구현할 인터페이스 메서드들.	
// ---------------------------------------------------------------------
	// www 프로토콜.
	protected override byte[] MakeSendingPacket() {	
		// The header ID is set first because it is also written into the body under
		// PROTOCOLID_KEYSTRING.
		m_HeaderID = WWWHeaderID.SEND_INVITEMESSAGE;
	
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
	
		dataDict.Add( "kakaoid", m_KakaoID );
		dataDict.Add( "friendkakaoid", m_FriendKakaoID );
		
		byte[] uni_buff = JsonUtil.JsonObjectToByteArray(dataDict);
		// The body is serialized before it is encrypted; ProcessResponse undoes these steps in
		// reverse order, decrypting first and then parsing.
		uni_buff = m_NetworkMgr.EncryptData(uni_buff);
			
		return uni_buff;
	}

	protected override void ProcessResponse( WWW www ) {
		byte[] uni_buff = www.bytes;
		uni_buff = m_NetworkMgr.DecryptData(uni_buff);
		
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject(uni_buff);
		// A reply that does not parse into a dictionary is reported as a server error carrying a
		// default result.
		if( dataDict == null ) {
			ProcessServerError();
			return;
		}

		SendInviteCBData cbData = new SendInviteCBData();
	
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		if( cbData.Result.Code == ResultCode.SERVER_ERROR ) {
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}

		// 초대메시지 전송 실패 처리.
		if( cbData.Result.Code == 1 ) {
			// Codes 1 (invite interval not yet elapsed) and 2 (daily invite limit reached) only
			// set a fixed message, so the gift, reset-time and count fields keep their defaults.
			cbData.Result.Message = "초대메시지를 보내기 위한 시간이 미경과 되었습니다.";
		} else if( cbData.Result.Code == 2 ) {
			cbData.Result.Message = "일일 초대메시지 전송 수량을 초과하였습니다.";
		} else {
			// Any other non-error code, including success, reads the reward type and count, the
			// remaining time and the invite count from the reply.
			cbData.GiftType = (RewardGiftType) JsonUtil.GetShortValue(dataDict, "gifttype");
			cbData.GiftCount = JsonUtil.GetShortValue(dataDict, "giftcount");
			cbData.InviteResetTime = JsonUtil.GetFloatValue(dataDict, "remaintime");
			cbData.InviteCount = JsonUtil.GetIntValue(dataDict, "invitecount");
		}
		
		m_CallBack(cbData);
	}
		
	protected override void ProcessWWWError( WWW www ) {
		SendInviteCBData cbData = new SendInviteCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	/// <summary>
	/// The default argument new CommonCBData() compiles only because CommonCBData is a value type,
	/// so the parameterless call passes an all-default result. SERVER_ERROR replies pass a copy
	/// holding the server's code and message.
	/// </summary>
	private void ProcessServerError( CommonCBData commonCBData=new CommonCBData() ) {
		SendInviteCBData cbData = new SendInviteCBData();
		
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
// ---------------------------------------------------------------------
}
