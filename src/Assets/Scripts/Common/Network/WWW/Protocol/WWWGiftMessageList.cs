/*
 * Fetches the player's gift message box and replaces the contents of m_PlayerData.GiftMessageDict
 * with the server's list. The request carries the protocol ID and m_PlayerData.ID. ProcessResponse
 * decrypts and parses the reply and sends a null parse or SERVER_ERROR to ProcessServerError.
 * Otherwise it runs ExtractMessageList before invoking m_CallBack. The callback data holds only
 * the result; the messages themselves are read from GiftMessageDict.
 */
using System;
using System.Collections.Generic;	// List
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWGiftMessageList")]
public class WWWGiftMessageList : WWWProtocolBase
{
	public PlayerData m_PlayerData;

	public Action<GiftMessageListCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.GIFTMESSAGE_LIST;


		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
		// m_PlayerData must be assigned before sending, since its ID is the only player data in
		// the request.
		dataDict.Add( "kakaoid", m_PlayerData.ID );

		byte[] sendingPacket = JsonUtil.JsonObjectToByteArray( dataDict );
		sendingPacket = m_NetworkMgr.EncryptData( sendingPacket );

		return sendingPacket;
	}

	protected override void ProcessResponse( WWW www )
	{
		byte[] receivedBytes = www.bytes;
		receivedBytes = m_NetworkMgr.DecryptData( receivedBytes );
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject( receivedBytes );

		if( dataDict == null )
		{
			ProcessServerError( new CommonCBData() );
			return;
		}

		GiftMessageListCBData cbData = new GiftMessageListCBData();
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		List<object> messageList = JsonUtil.GetListValue( dataDict, "messagelist" );
		ExtractMessageList( messageList );

		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		GiftMessageListCBData cbData = new GiftMessageListCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	private void ProcessServerError( CommonCBData commonCBData )
	{
		GiftMessageListCBData cbData = new GiftMessageListCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}

	private void ExtractMessageList( List<object> messageList )
	{
		// The dictionary is cleared first, so after a successful reply it holds only the messages
		// in messagelist, and an empty list leaves it empty.
		m_PlayerData.GiftMessageDict.Clear();
		Dictionary<string, object> eachDataDict = null;
		GiftMessageData giftMessage = null;
		int listCount = messageList.Count;

		for( int i = 0; i < listCount; ++i )
		{
			eachDataDict = (Dictionary<string, object>) messageList[ i ];
			giftMessage = new GiftMessageData();
			giftMessage.MessageID = JsonUtil.GetLongValue( eachDataDict, "messageid" );
			giftMessage.SenderID = JsonUtil.GetLongValue( eachDataDict, "kakaoid" );
			// gifttype is read as a short and cast directly to GiftMessageType, unlike the
			// long-to-int casts used by the other protocols.
			giftMessage.GiftType = (GiftMessageType) JsonUtil.GetShortValue( eachDataDict, "gifttype" );
			giftMessage.GiftCount = JsonUtil.GetIntValue( eachDataDict, "giftcount" );
			giftMessage.HeartScore = JsonUtil.GetIntValue( eachDataDict, "heartscore" );
			giftMessage.ExpireTime = JsonUtil.GetFloatValue( eachDataDict, "expiretime" );

			// Messages are keyed by messageid; a repeated ID in one reply makes Dictionary.Add
			// throw ArgumentException, which keeps the earlier messages of this reply and skips
			// the callback.
			m_PlayerData.GiftMessageDict.Add( giftMessage.MessageID, giftMessage );
		}
	}
}
