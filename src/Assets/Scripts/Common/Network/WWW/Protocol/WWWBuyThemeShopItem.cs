/*
 * Sends a theme shop purchase request with kakaoid, theme type and theme item type as protocol
 * 310, and passes the server's answer to m_CallBack. The request is built as a JSON dictionary and
 * encrypted through m_NetworkMgr. ProcessResponse decrypts and parses the reply, and
 * ProcessWWWError handles transport failures.
 */
using System;
using System.Collections.Generic;	// Dictionary
using UnityEngine;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWBuyThemeShopItem")]
public class WWWBuyThemeShopItem : WWWProtocolBase
{
	public long m_KakaoID;
	public ThemeType m_ThemeType;
	public int m_ThemeItemType;

	public Action<BuyThemeShopItemCBData> m_CallBack = null;


	protected override byte[] MakeSendingPacket()
	{
		m_HeaderID = 310;


		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
		dataDict.Add( "kakaoid", m_KakaoID );
		// The theme enum is narrowed to a short, while the theme item type goes out as an int.
		dataDict.Add( "themetype", (short) m_ThemeType );
		dataDict.Add( "themeitemtype", m_ThemeItemType );

		byte[] sendingPacket = JsonUtil.JsonObjectToByteArray( dataDict );
		sendingPacket = m_NetworkMgr.EncryptData( sendingPacket );

		return sendingPacket;
	}

	protected override void ProcessResponse( WWW www )
	{
		byte[] receivedBytes = www.bytes;
		receivedBytes = m_NetworkMgr.DecryptData( receivedBytes );
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject( receivedBytes );

		// An unparseable reply takes the server error path with an empty CommonCBData.
		if( dataDict == null )
		{
			ProcessServerError( new CommonCBData() );
			return;
		}

		BuyThemeShopItemCBData cbData = new BuyThemeShopItemCBData();
		cbData.Result.Code = JsonUtil.GetIntValue( dataDict, RESCODE_KEYSTRING );

		if( cbData.Result.Code == (int) ServerMessageCode.SERVER_ERROR )
		{
			cbData.Result.Message = JsonUtil.GetStringValue( dataDict, RESMSG_KEYSTRING );
			ProcessServerError( cbData.Result );
			return;
		}

		// Success and any other code besides SERVER_ERROR reach the callback with only Result.Code
		// set.
		m_CallBack( cbData );
	}

	protected override void ProcessWWWError( WWW www )
	{
		BuyThemeShopItemCBData cbData = new BuyThemeShopItemCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError( www );
		m_CallBack( cbData );
	}

	/// <summary>
	/// The result of m_NetworkMgr.ProcessServerError is wrapped in a fresh callback object.
	/// </summary>
	private void ProcessServerError( CommonCBData commonCBData )
	{
		BuyThemeShopItemCBData cbData = new BuyThemeShopItemCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError( commonCBData );
		m_CallBack( cbData );
	}
}
