/*
 * Sends a Google in-app purchase receipt to the server and reports the result through m_CallBack.
 * MakeSendingPacket builds a JSON dictionary from the receipt, adds a reshaped copy of its signed
 * data through TranslateReceiptData, and encrypts it with m_NetworkMgr. ProcessResponse decrypts
 * and parses the reply. Each outcome path, including transport and server failures, ends in one
 * m_CallBack call.
 */
using System;
using System.Collections.Generic;	// Dictionary
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWBuyGoogleInAppItem")]
public class WWWBuyGoogleInAppItem : WWWProtocolBase
{
	public MarketType m_MarketID;
	public long m_KakaoID;

	/// <summary>
	/// Holds the receipt; "signeddata" is itself a JSON string whose "nonce" and "orders" feed
	/// TranslateReceiptData.
	/// </summary>
	public Dictionary<string, object> m_ReceiptDict;

	public Action<BuyGoogleInAppItemCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = 500;


		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
		// The market enum is narrowed to a single byte in the payload.
		dataDict.Add( "mid", (byte) m_MarketID );
		dataDict.Add( "kakaoid", m_KakaoID );

		string signature = JsonUtil.GetStringValue( m_ReceiptDict, "signature" );
		string signedDataStr = JsonUtil.GetStringValue( m_ReceiptDict, "signeddata" );
		dataDict.Add( "signature", signature );
		// The raw signed data string is sent as well as the translated list that
		// TranslateReceiptData adds under "signeddata".
		dataDict.Add( "signeddatastring", signedDataStr );

		TranslateReceiptData( signedDataStr, dataDict );

		byte[] sendingPacket = JsonUtil.JsonObjectToByteArray( dataDict );
		sendingPacket = m_NetworkMgr.EncryptData( sendingPacket );

		return sendingPacket;
	}

	protected override void ProcessResponse( WWW www )
	{
		byte[] receivedBytes = www.bytes;
		receivedBytes = m_NetworkMgr.DecryptData( receivedBytes );
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject( receivedBytes );

		// A reply that fails to parse is reported as a server error from an empty CommonCBData, so
		// the caller still gets a callback.
		if( dataDict == null )
		{
			ProcessServerError( new CommonCBData() );
			return;
		}

		BuyGoogleInAppItemCBData cbData = new BuyGoogleInAppItemCBData();
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		// Only a success code fills ProductID; any other code besides SERVER_ERROR reaches the
		// callback with just Result.Code set.
		if( cbData.Result.Code == (int) ServerMessageCode.SUCCESS )
		{
			cbData.ProductID = JsonUtil.GetStringValue( dataDict, "productid" );
		}

		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		BuyGoogleInAppItemCBData cbData = new BuyGoogleInAppItemCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	private void ProcessServerError( CommonCBData commonCBData )
	{
		BuyGoogleInAppItemCBData cbData = new BuyGoogleInAppItemCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}

	/// <summary>
	/// Copies the signed data's top-level nonce into orders[0] in place and sends that single order
	/// as a one-element list; any later orders are left out.
	/// </summary>
	private void TranslateReceiptData( string signedDataStr, Dictionary<string, object> dataDict )
	{
		Dictionary<string, object> signedDataDict = JsonUtil.JsonDeserialize( signedDataStr );
		long nonceValue = JsonUtil.GetLongValue( signedDataDict, "nonce" );

		List<object> ordersValue = JsonUtil.GetListValue( signedDataDict, "orders" );
		Dictionary<string, object> orderDict = (Dictionary<string, object>) ordersValue[ 0 ];
		orderDict.Add( "nonce", nonceValue );

		List<object> translatedListValue = new List<object>();
		translatedListValue.Add( orderDict );

		dataDict.Add( "signeddata", translatedListValue );
	}

}
