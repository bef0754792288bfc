/*
 * Sends one Apple purchase transaction to the server and delivers the outcome through m_CallBack.
 * MakeSendingPacket puts the header id, market, kakaoid, sandbox flag and the StoreKit product id,
 * transaction id, quantity and receipt into a dictionary. It serializes that with JsonUtil and
 * encrypts it through the network manager. ProcessResponse decrypts and parses the reply; an
 * unparsable reply or SERVER_ERROR goes through the network manager's server-error handling. Any
 * other code reaches the callback, with ProductID filled only on SUCCESS.
 */
using System;
using System.Collections.Generic;	// Dictionary
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWBuyAppleInAppItem")]
public class WWWBuyAppleInAppItem : WWWProtocolBase
{
	public MarketType m_MarketID;
	public long m_KakaoID;

	public AppleSandBoxType m_SandBoxType;
	public StoreKitTransaction m_TransactionData;

	/// <summary>
	/// Must be assigned before sending, because each response path calls it directly.
	/// </summary>
	public Action<BuyAppleInAppItemCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		// The header id is set while the packet is built, and it is also the first entry of the
		// payload.
		m_HeaderID = WWWHeaderID.BUY_APPLE_INAPPITEM;


		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
		// The enum fields are cast to byte, which JsonUtil writes as JSON numbers.
		dataDict.Add( "mid", (byte) m_MarketID );
		dataDict.Add( "kakaoid", m_KakaoID );
		dataDict.Add( "sandbox", (byte) m_SandBoxType );
		dataDict.Add( "productid", m_TransactionData.productIdentifier );
		dataDict.Add( "transactionid", m_TransactionData.transactionIdentifier );
		dataDict.Add( "quantity", m_TransactionData.quantity );
		dataDict.Add( "receipt", m_TransactionData.base64EncodedTransactionReceipt );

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
			// A reply that does not parse as a JSON object is handled as a server error, starting
			// from an empty CommonCBData.
			ProcessServerError( new CommonCBData() );
			return;
		}

		BuyAppleInAppItemCBData cbData = new BuyAppleInAppItemCBData();
		// A missing result code reads as 0 through GetIntValue.
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		if( cbData.Result.Code == (int) ServerMessageCode.SUCCESS )
		{
			cbData.ProductID = JsonUtil.GetStringValue( dataDict, "productid" );
		}

		// Codes other than SERVER_ERROR and SUCCESS also reach the callback, with ProductID left
		// unset.
		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		BuyAppleInAppItemCBData cbData = new BuyAppleInAppItemCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	private void ProcessServerError( CommonCBData commonCBData )
	{
		BuyAppleInAppItemCBData cbData = new BuyAppleInAppItemCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}

}
