/*
 * Requests the theme shop catalogue and rebuilds DM's theme shop data from the reply. The request
 * carries only the header ID. The reply goes through the same decrypt, parse and result-code
 * checks as the other WWW protocols, and each path ends in one m_CallBack call. On success the
 * callback data holds only the result code, and the items are read from DM, each added under its
 * theme type.
 */
using UnityEngine;
using System.Collections.Generic;

// =============================================================================
// Protocol : WWW Theme Shop Item List
// Date     : 2016. 02. 25
// =============================================================================
[AddComponentMenu("Project/Network/WWW/Protocol/" + "WWWThemeShopItemList")]
public class WWWThemeShopItemList : WWWProtocolBase {
	// Request 성공 시 콜백 함수.
	public System.Action<ThemeShopItemListCBData> m_CallBack;
	
// ---------------------------------------------------------------------
// 상속받은 클래스에서 구현할 인터페이스 메서드들.	
// ---------------------------------------------------------------------
	// www 프로토콜.
	protected override byte[] MakeSendingPacket() {	
		m_HeaderID = WWWHeaderID.THEMESHOPITEM_LIST;
	
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
	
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

		ThemeShopItemListCBData cbData = new ThemeShopItemListCBData();
	
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		// Any code other than SERVER_ERROR continues to extraction, so DM is rebuilt and the
		// callback reports that code.
		if( cbData.Result.Code == ResultCode.SERVER_ERROR ) {
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		// 테마 상점 목록 추출.
		ExtractThemeShopItemList( dataDict );
		
		m_CallBack(cbData);
	}
		
	protected override void ProcessWWWError( WWW www ) {
		ThemeShopItemListCBData cbData = new ThemeShopItemListCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	private void ProcessServerError( CommonCBData commonCBData=new CommonCBData() ) {
		ThemeShopItemListCBData cbData = new ThemeShopItemListCBData();
		
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
	
	private void ExtractThemeShopItemList( Dictionary<string, object> dataDict ) {
		// Extraction runs only after a reply that parsed and was not SERVER_ERROR, so a failed
		// request leaves the previous theme data in DM.
		List<object> listData = JsonUtil.GetListValue(dataDict, "themeshoplist");
		int iLen = listData.Count;
		
		// Old entries are dropped before any new one is added, so the data reflects only this
		// reply, and an empty list leaves DM with no theme items.
		DM.Inst.ClearThemeShopItemData();
		
		Dictionary<string, object> itemData = null;
		ThemeType	eType			= ThemeType.None;
		int			iType			= -1;
		ThemeShopItemData themeData	= null;
		
		for( int i = 0; i < iLen; i++ ) {
			itemData = (Dictionary<string, object>) listData[i];
			// themetype picks where the item is grouped in DM, while themeitemtype is stored as a
			// raw int on the item itself.
			eType = (ThemeType) JsonUtil.GetShortValue(itemData, "themetype");

			iType = JsonUtil.GetShortValue(itemData, "themeitemtype");
			
			themeData = new ThemeShopItemData();
			
			themeData.ItemType = iType;
			themeData.PaymentCount = JsonUtil.GetIntValue(itemData, "paymentcount");
			themeData.Title = JsonUtil.GetStringValue(itemData, "title");
			themeData.Description = JsonUtil.GetStringValue(itemData, "description");

			DM.Inst.AddThemeShopItemData(eType, themeData);
		}
	}	
// ---------------------------------------------------------------------
}
