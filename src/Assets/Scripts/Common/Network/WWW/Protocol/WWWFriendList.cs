/*
 * Sends the player's ID and the IDs of all friends in m_PlayerData.AppFriendDict, then writes the
 * server's values into those existing FriendData entries. ProcessResponse copies the list reset
 * time, elapsed time and server time into the callback data. It then updates friends through
 * ExtractFriendList, sorts the two friend lists and invokes m_CallBack. A null parse, a
 * SERVER_ERROR code or a transport failure invokes the callback with only a result. Friends are
 * matched by ID, so a reply can only update entries that AppFriendDict already holds.
 */
using System;
using System.Collections.Generic;	// List
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWFriendList")]
public class WWWFriendList : WWWProtocolBase
{
	/// <summary>
	/// Must be assigned before sending; it supplies the IDs and receives the updates.
	/// </summary>
	public PlayerData m_PlayerData;

	public Action<FriendListCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = WWWHeaderID.FRIEND_LIST;


		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
		dataDict.Add( "kakaoid", m_PlayerData.ID );

		List<long> friendIDList = new List<long>();
		// Keys are copied in dictionary enumeration order; with no app friends, an empty list is
		// sent.
		foreach( long id in m_PlayerData.AppFriendDict.Keys )
		{
			friendIDList.Add( id );
		}
		dataDict.Add( "friendkakaoid", friendIDList );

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

		FriendListCBData cbData = new FriendListCBData();
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		// These times go into cbData rather than into PlayerData, so only the callback receiver
		// gets them.
		cbData.ListResetTime = JsonUtil.GetFloatValue( dataDict, "listresettime" );
		cbData.ListElapsedTime = JsonUtil.GetFloatValue( dataDict, "listelapsedtime" );
		cbData.ServerTime = JsonUtil.GetLongValue( dataDict, "servertime" );
		List<object> friendList = JsonUtil.GetListValue( dataDict, "friendlist" );
		ExtractFriendList( friendList );
		// Sorting happens after every matched entry is updated, so the order reflects this reply's
		// values.
		m_PlayerData.SortFriendScoreList();
		m_PlayerData.SortFriendLastScoreList();

		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		FriendListCBData cbData = new FriendListCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	private void ProcessServerError( CommonCBData commonCBData )
	{
		FriendListCBData cbData = new FriendListCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}

	private void ExtractFriendList( List<object> friendList )
	{
		Dictionary<string, object> eachDataDict = null;
		long key = 0;
		FriendData friendData = null;
		int dataCount = friendList.Count;

		for( int i = 0; i < dataCount; ++i )
		{
			eachDataDict = (Dictionary<string, object>) friendList[ i ];
			key = JsonUtil.GetLongValue( eachDataDict, "kakaoid" );
			// An ID that is not in AppFriendDict is not added; a DebugLogError call naming the ID
			// is made and the loop moves to the next entry.
			if( m_PlayerData.AppFriendDict.TryGetValue( key, out friendData ) == true )
			{
				friendData.Level = JsonUtil.GetIntValue(eachDataDict, "level");
				friendData.Score = JsonUtil.GetIntValue(eachDataDict, "score");
				friendData.LastScore = JsonUtil.GetIntValue(eachDataDict, "lastscore");
				friendData.HeartResetSec = JsonUtil.GetFloatValue(eachDataDict, "heartresettime");
				friendData.GiftResetSec = JsonUtil.GetFloatValue(eachDataDict, "giftresettime");
				friendData.MsgBlocked = JsonUtil.GetBoolValue(eachDataDict, "messageblocked");
				friendData.Unregisterd = JsonUtil.GetBoolValue(eachDataDict, "unregistereduser");
				// The stamp is the local clock at parse time in DateTime.ToBinary form, so it must
				// be read back with DateTime.FromBinary.
				friendData.GiftUpdatedTime = System.DateTime.Now.ToBinary();
			}
			else
			{
				GL.Inst.DebugLogError( "WWWFriendList::ExtractFriendList(" + key + "): KeyNotFoundException." );
			}
		}
	}
}
