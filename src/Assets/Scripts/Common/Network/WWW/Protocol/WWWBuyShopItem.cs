/*
 * Sends a shop purchase request with the player's kakaoid, item type and package id as protocol
 * 309, and reports the server's answer through m_CallBack. The payload is a JSON dictionary
 * encrypted by m_NetworkMgr. ProcessResponse decrypts and parses replies, and ProcessWWWError
 * handles transport failures.
 */
using System;
using System.Collections.Generic;	// Dictionary
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWBuyShopItem")]
public class WWWBuyShopItem : WWWProtocolBase
{
	public long m_KakaoID;
	public ShopItemType m_ItemType;
	public int m_PackageID;

	public Action<BuyShopItemCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = 309;


		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
		dataDict.Add( "kakaoid", m_KakaoID );
		// The item type enum is narrowed to a short in the payload.
		dataDict.Add( "itemtype", (short) m_ItemType );
		dataDict.Add( "packageid", m_PackageID );

		byte[] sendingPacket = JsonUtil.JsonObjectToByteArray( dataDict );
		sendingPacket = m_NetworkMgr.EncryptData( sendingPacket );

		return sendingPacket;
	}

	protected override void ProcessResponse( WWW www )
	{
		byte[] receivedBytes = www.bytes;
		receivedBytes = m_NetworkMgr.DecryptData( receivedBytes );
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject( receivedBytes );

		// A reply that fails to parse is reported as a server error built from an empty
		// CommonCBData.
		if( dataDict == null )
		{
			ProcessServerError( new CommonCBData() );
			return;
		}

		BuyShopItemCBData cbData = new BuyShopItemCBData();
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		// Any code other than SERVER_ERROR, success included, reaches the callback with only
		// Result.Code filled; nothing else is read from the reply.
		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		BuyShopItemCBData cbData = new BuyShopItemCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	private void ProcessServerError( CommonCBData commonCBData )
	{
		BuyShopItemCBData cbData = new BuyShopItemCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}
}
