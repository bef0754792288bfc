/*
 * Requests the overall ranking for the player given by m_KakaoID and hands it to the caller. The
 * ID goes into an encrypted JSON request, and the reply is decrypted and parsed. A SERVER_ERROR or
 * unparseable reply is routed to the manager's error handling. Unlike the shop protocols, the
 * results are not stored in DM: the player's total score, rank and the ranking entries all travel
 * in the callback data, and each path makes one m_CallBack call.
 */
using UnityEngine;
using System.Collections.Generic;

// =============================================================================
// Protocol : WWW Whole Ranking List
// Date     : 2016. 02. 25
// =============================================================================
[AddComponentMenu("Project/Network/WWW/Protocol/" + "WWWWholeRankingList")]
public class WWWWholeRankingList : WWWProtocolBase {
	// Request 단위에 따른 인자들.
	public long	m_KakaoID;
	// Request 성공 시 콜백 함수.
	public System.Action<WholeRankingListCBData> m_CallBack;
	
// ---------------------------------------------------------------------
// 상속받은 클래스에서 구현할 인터페이스 메서드들.	
// ---------------------------------------------------------------------
	// www 프로토콜.
	protected override byte[] MakeSendingPacket() {	
		m_HeaderID = WWWHeaderID.WHOLE_RANKING_LIST;
	
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );

		// The field is read when the packet is built, so it must be assigned before the request is
		// sent.
		dataDict.Add( "kakaoid", m_KakaoID );

		byte[] uni_buff = JsonUtil.JsonObjectToByteArray(dataDict);
		uni_buff = m_NetworkMgr.EncryptData(uni_buff);
			
		return uni_buff;
	}

	protected override void ProcessResponse( WWW www ) {
		byte[] uni_buff = www.bytes;
		uni_buff = m_NetworkMgr.DecryptData(uni_buff);
		
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject(uni_buff);
		if( dataDict == null ) {
			ProcessServerError();
			return;
		}

		WholeRankingListCBData cbData = new WholeRankingListCBData();
	
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		if( cbData.Result.Code == ResultCode.SERVER_ERROR ) {
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		cbData.MyTotalScore = JsonUtil.GetIntValue(dataDict,"mytotalscore");
		cbData.MyRanking 	= JsonUtil.GetIntValue(dataDict,"myranking");

		// A new list is made for each reply, so entries keep the order the server sent them and
		// never mix with an earlier reply.
		cbData.RankingList  = new List<WholeRankingListCBData.RankingData>();
		List<object> rankingList = JsonUtil.GetListValue(dataDict, "rankinglist");
		int iLen = rankingList.Count;
		Dictionary<string, object> itemData = null;

		for( int i = 0; i < iLen; i++ ) {
			itemData = (Dictionary<string, object>) rankingList[i];
			// RankingData is declared without new and still used, which C# allows only for a
			// struct whose every field is assigned. A field added to RankingData must therefore be
			// set here too, and Add stores a copy.
			WholeRankingListCBData.RankingData rankingData;

			rankingData.KakaoID 	= JsonUtil.GetLongValue	(itemData, "kakaoid");
			rankingData.NickName 	= JsonUtil.GetStringValue	(itemData, "nickname");
			rankingData.Level 		= JsonUtil.GetIntValue(itemData, "level");
			rankingData.TotalScore 	= JsonUtil.GetIntValue(itemData, "totalscore");
			rankingData.Exp 		= JsonUtil.GetIntValue(itemData, "exp");
			rankingData.Ranking 	= JsonUtil.GetIntValue(itemData, "ranking");

			cbData.RankingList.Add(rankingData);
		}

		m_CallBack(cbData);
	}
		
	protected override void ProcessWWWError( WWW www ) {
		WholeRankingListCBData cbData = new WholeRankingListCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	private void ProcessServerError( CommonCBData commonCBData=new CommonCBData() ) {
		WholeRankingListCBData cbData = new WholeRankingListCBData();
		
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
// ---------------------------------------------------------------------
}
