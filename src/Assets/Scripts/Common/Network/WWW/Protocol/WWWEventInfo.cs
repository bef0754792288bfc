/*
 * Requests the event list for one market and loads it through DM.Inst before reporting to
 * m_CallBack. The request body carries the protocol ID and m_MarketID. The reply goes through the
 * same decrypt, parse and error split as the common info request, and on success ExtractEventData
 * rebuilds the event entries. Every outcome invokes m_CallBack once.
 */
using System;
using System.Collections.Generic;	// List
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWEventInfo")]
public class WWWEventInfo : WWWProtocolBase
{
	/// <summary>
	/// Must be set before the request is built; it is sent as a single byte.
	/// </summary>
	public MarketType m_MarketID;

	public Action<EventInfoCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.EVENTINFO;


		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
		// MarketType is cast to byte, so an enum value of 3 is sent as 3; in an unchecked context
		// a value above 255 keeps only its low 8 bits.
		dataDict.Add( "mid", (byte) m_MarketID );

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

		EventInfoCBData cbData = new EventInfoCBData();
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		// Only SERVER_ERROR is diverted; any other code reaches the callback after the events have
		// been loaded.
		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		ExtractEventData( dataDict );

		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		EventInfoCBData cbData = new EventInfoCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	private void ProcessServerError( CommonCBData commonCBData )
	{
		EventInfoCBData cbData = new EventInfoCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}

	private void ExtractEventData( Dictionary<string, object> dataDict )
	{
		// ClearEventData runs before the list is fetched, whereas the common info extractors fetch
		// the list first and clear afterward.
		DM.Inst.ClearEventData();
		List<object> eventData = JsonUtil.GetListValue( dataDict, "eventdata" );
		int dataCount = eventData.Count;
		Dictionary<string, object> eachDataDict = null;
		EventData eventInfo = null;

		for( int i = 0; i < dataCount; ++i )
		{
			eachDataDict = (Dictionary<string, object>) eventData[ i ];
			eventInfo = new EventData();
			// eventtype and gifttype each go long, then int, then enum; the five numeric and three
			// string slots are copied unchanged for whoever reads EventData.
			eventInfo.Type = (ChocoEventType) ( int) JsonUtil.GetLongValue( eachDataDict, "eventtype" );
			eventInfo.RewardType = (RewardGiftType) ( int) JsonUtil.GetLongValue( eachDataDict, "gifttype" );
			eventInfo.N1Value = JsonUtil.GetIntValue( eachDataDict, "n1value" );
			eventInfo.N2Value = JsonUtil.GetIntValue( eachDataDict, "n2value" );
			eventInfo.N3Value = JsonUtil.GetIntValue( eachDataDict, "n3value" );
			eventInfo.N4Value = JsonUtil.GetIntValue( eachDataDict, "n4value" );
			eventInfo.N5Value = JsonUtil.GetIntValue( eachDataDict, "n5value" );
			eventInfo.S1Value = JsonUtil.GetStringValue( eachDataDict, "s1value" );
			eventInfo.S2Value = JsonUtil.GetStringValue( eachDataDict, "s2value" );
			eventInfo.S3Value = JsonUtil.GetStringValue( eachDataDict, "s3value" );

			DM.Inst.AddEventData( eventInfo );
		}
	}
}
