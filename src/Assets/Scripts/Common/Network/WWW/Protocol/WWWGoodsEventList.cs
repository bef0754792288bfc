/*
 * Requests the goods events for one market and player, then rebuilds the goods event table through
 * DM.Inst. MakeSendingPacket sends the protocol ID, m_MarketID as a byte and m_KakaoID.
 * ProcessResponse follows the shared decrypt, parse and error split. On success,
 * ExtractGoodsEventList converts each entry, including two binary-encoded dates, before m_CallBack
 * runs. All outcomes invoke m_CallBack once, and the callback data carries only a result.
 */
using System;
using System.Collections.Generic;	// List
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWGoodsEventList")]
public class WWWGoodsEventList : WWWProtocolBase
{
	/// <summary>
	/// Both fields must be set before sending; this class takes the player ID directly rather than
	/// from a PlayerData, as the friend and gift protocols do.
	/// </summary>
	public MarketType m_MarketID;
	public long m_KakaoID;

	public Action<GoodsEventListCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.GOODS_EVENTLIST;


		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
		// The byte cast matches the one in the event info request, so both send the same market
		// value.
		dataDict.Add( "mid", (byte) m_MarketID );
		dataDict.Add( "kakaoid", m_KakaoID );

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

		GoodsEventListCBData cbData = new GoodsEventListCBData();
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		ExtractGoodsEventList( dataDict );

		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		GoodsEventListCBData cbData = new GoodsEventListCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	private void ProcessServerError( CommonCBData commonCBData )
	{
		GoodsEventListCBData cbData = new GoodsEventListCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}

	private void ExtractGoodsEventList( Dictionary<string, object> dataDict )
	{
		// The table is cleared before the list is read, so every entry added afterward comes from
		// this reply.
		DM.Inst.ClearGoodsEventData();
		List<object> eventData = JsonUtil.GetListValue( dataDict, "goodseventlist" );
		int dataCount = eventData.Count;
		Dictionary<string, object> eachDataDict = null;
		GoodsEventData eventInfo = null;

		for( int i = 0; i < dataCount; ++i )
		{
			eachDataDict = (Dictionary<string, object>) eventData[ i ];
			eventInfo = new GoodsEventData();
			eventInfo.Type = (GoodsEventType) ( int) JsonUtil.GetLongValue( eachDataDict, "goodseventid" );
			eventInfo.Title = JsonUtil.GetStringValue( eachDataDict, "title" );
			eventInfo.Description = JsonUtil.GetStringValue( eachDataDict, "description" );
			// itemtype is cast to CoinType, the same enum the common info coin table uses.
			eventInfo.DropCoinType = (CoinType) ( int) JsonUtil.GetLongValue( eachDataDict, "itemtype" );
			eventInfo.CountForItemDrop = JsonUtil.GetIntValue( eachDataDict, "chococount" );
			eventInfo.MyItemCount = JsonUtil.GetIntValue( eachDataDict, "itemcount" );
			eventInfo.ItemMaxCount = JsonUtil.GetIntValue( eachDataDict, "itemmaxcount" );
			eventInfo.GoodsLeftCount = JsonUtil.GetIntValue( eachDataDict, "goodsleftcount" );
			// itemstate takes the same long-to-int-to-enum path, so an undefined number still
			// yields a GoodsItemState value.
			eventInfo.MyItemState = (GoodsItemState) ( int) JsonUtil.GetLongValue( eachDataDict, "itemstate" );
			eventInfo.InfoUrl = JsonUtil.GetStringValue( eachDataDict, "eventurl" );
			eventInfo.IsEventDoing = JsonUtil.GetBoolValue( eachDataDict, "iseventdoing" );
			// Start and end dates are decoded with DateTime.FromBinary, so the server must send
			// the 64-bit ToBinary form; a Unix-seconds value such as 1,000,000,000 would decode to
			// a moment on the first day of year 1.
			eventInfo.StartDateTime = DateTime.FromBinary( JsonUtil.GetLongValue( eachDataDict, "startdatetime" ) );
			eventInfo.EndDateTime = DateTime.FromBinary( JsonUtil.GetLongValue( eachDataDict, "enddatetime" ) );

			DM.Inst.AddGoodsEventData( eventInfo );
		}
	}
}
