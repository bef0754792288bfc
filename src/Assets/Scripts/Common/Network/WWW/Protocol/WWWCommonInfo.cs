/*
 * Requests the shared configuration tables from the server and loads the reply into DM.Inst, its
 * PlayerData and its ConfigData. MakeSendingPacket serializes a JSON body that holds only the
 * protocol ID, then encrypts it. ProcessResponse decrypts and parses the reply and sends a null
 * parse or a SERVER_ERROR code to ProcessServerError. Otherwise it copies the scalar settings and
 * five lists before invoking m_CallBack. Each outcome, ProcessWWWError included, invokes
 * m_CallBack once, so it must be assigned before the request runs. ExtractCollectionItemData
 * depends on ExtractCollectionData having run first.
 */
using System;
using System.Collections.Generic;	// List
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWCommonInfo")]
public class WWWCommonInfo : WWWProtocolBase
{
	/// <summary>
	/// Receives the result on every path; it is invoked with no null check, so an unassigned
	/// callback throws NullReferenceException when the reply is handled.
	/// </summary>
	public Action<CommonInfoCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		// The header ID is set before the body is built because the same value is written as the
		// protocol ID entry.
		m_HeaderID = WWWHeaderID.COMMONINFO;

		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );

		byte[] sendingPacket = JsonUtil.JsonObjectToByteArray( dataDict );
		// The body is serialized first and then encrypted; ProcessResponse undoes this in reverse
		// order, decrypting before parsing.
		sendingPacket = m_NetworkMgr.EncryptData( sendingPacket );

		return sendingPacket;
	}

	/// <summary>
	/// Handles the success path and also diverts a null parse or a SERVER_ERROR code to
	/// ProcessServerError; no table data is touched on either of those paths.
	/// </summary>
	protected override void ProcessResponse( WWW www )
	{
		byte[] receivedBytes = www.bytes;
		receivedBytes = m_NetworkMgr.DecryptData( receivedBytes );
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject( receivedBytes );

		// A reply that does not parse to a JSON object has no code or message to read, so it is
		// reported with a default CommonCBData.
		if( dataDict == null )
		{
			ProcessServerError( new CommonCBData() );
			return;
		}

		CommonInfoCBData cbData = new CommonInfoCBData();
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		// Only SERVER_ERROR stops processing; any other code falls through, the tables are loaded,
		// and that code reaches the callback in cbData.Result.
		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		// The scalar settings are stored before the lists; the off key feeds CoinRegenTime and the
		// on key feeds InGameCoinRegenTime.
		DM.Inst.PlayerData.CoinRegenTime = JsonUtil.GetFloatValue( dataDict, "chocogentimeoff" );
		DM.Inst.PlayerData.InGameCoinRegenTime = JsonUtil.GetFloatValue( dataDict, "chocogentimeon" );
		DM.Inst.PlayerData.HeartTime = JsonUtil.GetFloatValue( dataDict, "hearttime" );
		DM.Inst.ConfigData.GMKakaoID = JsonUtil.GetLongValue( dataDict, "gmkakaoid" );
		DM.Inst.ConfigData.RankRewardKakaoID = JsonUtil.GetLongValue( dataDict, "resetrewardkakaoid" );
		// ExtractCollectionData must stay ahead of ExtractCollectionItemData, because the item
		// pass looks up collections by type and skips any type not found.
		ExtractChocoBoxData( dataDict );
		ExtractCoinData( dataDict );
		ExtractCollectionData( dataDict );
		ExtractCollectionItemData( dataDict );
		ExtractComboData( dataDict );

		// The callback runs only after every extractor has finished, so the receiver sees the
		// tables from this reply.
		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		CommonInfoCBData cbData = new CommonInfoCBData();
		// Transport failures never reach the parse path; the result from
		// m_NetworkMgr.ProcessWWWError is passed on and no table data changes.
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	/// <summary>
	/// Wraps a failure result in a new CommonInfoCBData so the callback gets the same type as on
	/// success; nothing in DM.Inst is touched here.
	/// </summary>
	private void ProcessServerError( CommonCBData commonCBData )
	{
		CommonInfoCBData cbData = new CommonInfoCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}

	private void ExtractChocoBoxData( Dictionary<string, object> dataDict )
	{
		List<object> chocoBoxData = JsonUtil.GetListValue( dataDict, "chocoboxdata" );
		int dataCount = chocoBoxData.Count;

		// ClearChocoBoxData is called before the loop, even when the list is empty, so the entries
		// added next come only from this reply.
		DM.Inst.ClearChocoBoxData();
		Dictionary<string, object> eachDataDict = null;
		ChocoBoxOpenType chocoBoxType;
		ChocoBoxData data = null;

		for( int i = 0; i < dataCount; ++i )
		{
			// Each list element is cast to a JSON object dictionary; an element of another type
			// throws InvalidCastException and stops the whole reply before the callback.
			eachDataDict = (Dictionary<string, object>) chocoBoxData[ i ];
			// The number is read as long, narrowed to int, then cast to the enum; a gifttype of 2
			// becomes ChocoBoxOpenType value 2 whether or not a member with that value exists.
			chocoBoxType = (ChocoBoxOpenType) ( int) JsonUtil.GetLongValue( eachDataDict, "gifttype" );

			data = new ChocoBoxData();
			data.Type = chocoBoxType;
			data.Probability = JsonUtil.GetIntValue( eachDataDict, "probability" );

			DM.Inst.AddChocoBoxData( data );
		}
	}

	private void ExtractCoinData( Dictionary<string, object> dataDict )
	{
		List<object> chocoGainData = JsonUtil.GetListValue( dataDict, "chocogaindata" );
		int dataCount = chocoGainData.Count;

		// This follows the same clear-then-add pattern as the choco box table, one CoinData per
		// chocogaindata element.
		DM.Inst.ClearCoinData();
		Dictionary<string, object> eachDataDict = null;
		CoinType coinType;
		CoinData data = null;

		for( int i = 0; i < dataCount; ++i )
		{
			eachDataDict = (Dictionary<string, object>) chocoGainData[ i ];
			coinType = (CoinType) ( int) JsonUtil.GetLongValue( eachDataDict, "chocotype" );

			data = new CoinData();
			data.Type = coinType;
			data.RegenCount = JsonUtil.GetIntValue( eachDataDict, "regencount" );
			data.Exp = JsonUtil.GetIntValue( eachDataDict, "exp" );
			data.Score = JsonUtil.GetIntValue( eachDataDict, "score" );
			data.HeartGauge = JsonUtil.GetFloatValue( eachDataDict, "heartgauge" );
			data.Probability = JsonUtil.GetIntValue( eachDataDict, "probability" );
			data.N1Value = JsonUtil.GetIntValue( eachDataDict, "n1value" );
			data.N2Value = JsonUtil.GetIntValue( eachDataDict, "n2value" );

			DM.Inst.AddCoinData( data );			
		}
	}

	private void ExtractCollectionData( Dictionary<string, object> dataDict )
	{
		List<object> chocoCollectionData = JsonUtil.GetListValue( dataDict, "collectiondata" );
		int dataCount = chocoCollectionData.Count;

		DM.Inst.ClearCollectionData();
		Dictionary<string, object> eachDataDict = null;
		CollectionType type;
		CollectionData data = null;

		for( int i = 0; i < dataCount; ++i )
		{
			eachDataDict = (Dictionary<string, object>) chocoCollectionData[ i ];
			type = (CollectionType) ( int) JsonUtil.GetLongValue( eachDataDict, "collectiontype" );

			data = new CollectionData();
			data.Type = type;
			data.Name = JsonUtil.GetStringValue( eachDataDict, "name" );
			data.Description = JsonUtil.GetStringValue( eachDataDict, "description" );
			data.LevelMin = JsonUtil.GetIntValue( eachDataDict, "levelmin" );
			data.LevelMax = JsonUtil.GetIntValue( eachDataDict, "levelmax" );
			// themecastle and actiontype go through the same long-to-int-to-enum cast as the
			// collectiontype key.
			data.ThemeCastle = (ThemeCastleType) ( int) JsonUtil.GetLongValue( eachDataDict, "themecastle" );
			data.ActionType = (CollectionActionType) ( int) JsonUtil.GetLongValue( eachDataDict, "actiontype" );
			data.N1Value = JsonUtil.GetIntValue( eachDataDict, "n1value" );
			data.N2Value = JsonUtil.GetIntValue( eachDataDict, "n2value" );
			data.N3Value = JsonUtil.GetIntValue( eachDataDict, "n3value" );
			data.Probability = JsonUtil.GetIntValue( eachDataDict, "probability" );

			DM.Inst.AddCollectionData( data );
		}
	}

	private void ExtractCollectionItemData( Dictionary<string, object> dataDict )
	{
		List<object> collectItemData = JsonUtil.GetListValue( dataDict, "collectionitemdata" );
		int dataCount = collectItemData.Count;

		// Unlike the other extractors, this one clears nothing; it fills item entries inside
		// collections that ExtractCollectionData has already stored.
		Dictionary<string, object> eachDataDict = null;
		CollectionType collectionType;
		CollectionItemType itemType;
		CollectionData collectData = null;
		CollectionItemData itemData = null;

		for( int i = 0; i < dataCount; ++i )
		{
			eachDataDict = (Dictionary<string, object>) collectItemData[ i ];
			collectionType = (CollectionType) ( int) JsonUtil.GetLongValue( eachDataDict, "collectiontype" );
			itemType = (CollectionItemType) ( int) JsonUtil.GetLongValue( eachDataDict, "itemtype" );

			collectData = DM.Inst.GetCollectionData( collectionType );
			// An item whose collectiontype matches no stored collection is dropped without any
			// log.
			if( collectData == null )
				continue;

			// The item object comes from the collection and is filled in place, so no Add call
			// follows.
			itemData = collectData.GetItemData( itemType );
			itemData.Type = itemType;
			itemData.Name = JsonUtil.GetStringValue( eachDataDict, "name" );
			itemData.Probability = JsonUtil.GetIntValue( eachDataDict, "probability" );
			itemData.Score = JsonUtil.GetIntValue( eachDataDict, "score" );
			itemData.HeartGauge = JsonUtil.GetFloatValue( eachDataDict, "heartgauge" );
		}
	}

	private void ExtractComboData( Dictionary<string, object> dataDict )
	{
		List<object> chocoComboData = JsonUtil.GetListValue( dataDict, "combodata" );
		int dataCount = chocoComboData.Count;

		DM.Inst.ClearComboData();
		Dictionary<string, object> eachDataDict = null;
		ComboType type;
		ComboData data = null;

		for( int i = 0; i < dataCount; ++i )
		{
			eachDataDict = (Dictionary<string, object>) chocoComboData[ i ];
			type = (ComboType) ( int) JsonUtil.GetLongValue( eachDataDict, "combotype" );

			data = new ComboData();
			data.Type = type;
			// bonuscointype is cast to the same CoinType enum used by the coin table.
			data.BonusCoinType = (CoinType) ( int) JsonUtil.GetLongValue( eachDataDict, "bonuscointype" );
			data.BonusScore = JsonUtil.GetIntValue( eachDataDict, "bonusscore" );

			DM.Inst.AddComboData( data );
		}
	}
}
