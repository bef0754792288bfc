/*
 * Requests the package list for one shop item type and refills DM's shared list for that type.
 * MakeSendingPacket encrypts a JSON body of the header ID and m_ItemType, and ProcessResponse
 * decrypts and parses the reply. Each path makes one m_CallBack call, whether it ends in a
 * transport error, an unparseable reply, SERVER_ERROR or success, so the callback must be assigned
 * first. On success the callback data carries only the result code, and the packages are read from
 * DM.
 */
using UnityEngine;
using System.Collections.Generic;

// =============================================================================
// Protocol : WWW Shop Item List
// =============================================================================
[AddComponentMenu("Project/Network/WWW/Protocol/" + "WWWShopItemList")]
public class WWWShopItemList : WWWProtocolBase {
	// Request 단위에 따른 인자들.
	public ShopItemType	m_ItemType;
	
	// Request 성공 시 콜백 함수.
	public System.Action<ShopItemListCBData> m_CallBack;
	
// ---------------------------------------------------------------------
// 상속받은 클래스에서 구현할 인터페이스 메서드들.	
// ---------------------------------------------------------------------
	// www 프로토콜.
	protected override byte[] MakeSendingPacket() {	
		m_HeaderID = WWWHeaderID.SHOPITEM_LIST;
	
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		dataDict.Add( PROTOCOLID_KEYSTRING, m_HeaderID );
	
		dataDict.Add( "itemtype", (int) m_ItemType );		// 상점 아이템 타입 (1=심, 2=코인, 3=테마)
	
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

		ShopItemListCBData cbData = new ShopItemListCBData();
	
		cbData.Result.Code = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
		// Only SERVER_ERROR is diverted here; any other code still extracts the list and reaches
		// the callback with that code.
		if( cbData.Result.Code == ResultCode.SERVER_ERROR ) {
			cbData.Result.Message = JsonUtil.GetStringValue(dataDict, RESMSG_KEYSTRING);
			ProcessServerError(cbData.Result);
			return;
		}
		
		// 상점 아이템 리스트 추출.
		ExtractShopItemList( dataDict );
		
		m_CallBack(cbData);
	}
		
	protected override void ProcessWWWError( WWW www ) {
		ShopItemListCBData cbData = new ShopItemListCBData();

		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		
		m_CallBack(cbData);
	}
	
	private void ProcessServerError( CommonCBData commonCBData=new CommonCBData() ) {
		ShopItemListCBData cbData = new ShopItemListCBData();
		
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		
		m_CallBack(cbData);
	}
	
	private void ExtractShopItemList( Dictionary<string, object> dataDict ) {
		List<ShopItemData> itemList = DM.Inst.GetShopItemList(m_ItemType);
		// With no list registered for this type nothing is stored, yet the caller still gets its
		// callback.
		if( itemList == null ) return;
		
		// The list is cleared in place rather than replaced, so code already holding it sees the
		// new packages.
		itemList.Clear();
		
		ShopPaymentType paymentType = (ShopPaymentType) JsonUtil.GetShortValue(dataDict, "paymenttype");

		List<object> listData = JsonUtil.GetListValue(dataDict, "packagelist");
		Dictionary<string, object> packageData = null;
		ShopItemData dataItem = null;
		
		int iLen = listData.Count;

		float baseRate = 0f;
		float itemRate = 0f;
		for( int i = 0; i < iLen; i++ ) {
			packageData = (Dictionary<string, object>) listData[i];
			dataItem = new ShopItemData();
			dataItem.ItemType = m_ItemType;
			dataItem.PaymentType = paymentType;
			dataItem.PackageID = JsonUtil.GetIntValue(packageData, "packageid");
			dataItem.ItemCount = JsonUtil.GetIntValue(packageData, "itemcount");
			dataItem.PaymentCount = JsonUtil.GetIntValue(packageData, "paymentcount");
			dataItem.InAppItemID = JsonUtil.GetStringValue(packageData, "marketinappid");
			
			// Bonus is measured against the first package with a nonzero payment. For example, 100
			// items for 10 sets baseRate to 10 and a bonus of 0, and a later 120 for 10 then gives
			// (12/10 - 1) * 100 = 20. Free packages get 0 and never set the base. A paid package
			// with zero items leaves baseRate at 0, so the next paid package becomes the base.
			if( dataItem.PaymentCount == 0 ) {
				dataItem.BonusRate = 0;
			} else if( baseRate == 0f ) {
				baseRate = dataItem.ItemCount / (float) dataItem.PaymentCount;
				dataItem.BonusRate = 0;
			} else {
				itemRate = dataItem.ItemCount / (float) dataItem.PaymentCount;
				dataItem.BonusRate = Mathf.RoundToInt(((itemRate / baseRate) - 1) * 100f);
			}

			itemList.Add(dataItem);
		}
	}
// ---------------------------------------------------------------------
}
