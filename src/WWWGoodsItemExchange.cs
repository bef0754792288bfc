/*
 * Trades a player's collected event items for a gift on the server and mirrors the reply into the
 * shared GoodsEventData before calling m_CallBack. The request uses the same encrypt, decrypt and
 * JSON steps as the other goods requests and is keyed by player ID and event type. On any reply
 * that is not SERVER_ERROR, the item counts and item state are refreshed first and the gift fields
 * are then cleared. Only a reply whose code is neither 1 nor 2 fills the gift fields again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWGoodsItemExchange")]
public class WWWGoodsItemExchange : WWWProtocolBase
{
    public long m_KakaoID;
    public GoodsEventData m_GoodsEventData;
    public Action<GoodsItemExchangeCBData> m_CallBack;

    protected override byte[] MakeSendingPacket()
    {
        m_HeaderID = WWWHeaderID.GOODS_ITEMEXCHANGE;

        // Add Values
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
        jsonObject.Add("kakaoid", m_KakaoID);
        jsonObject.Add("goodseventid", (long)m_GoodsEventData.Type);

        byte[] packetBytes = JsonUtil.JsonObjectToByteArray(jsonObject);

        packetBytes = m_NetworkMgr.EncryptData(packetBytes);

        return packetBytes;
    }

    protected override void ProcessResponse(WWW www)
    {
        byte[] packetBytes = www.bytes;
        packetBytes = m_NetworkMgr.DecryptData(packetBytes);

        Dictionary<string, object> jsonObject = JsonUtil.ByteArrayToJsonObject(packetBytes);
        if (jsonObject == null)
        {
            ProcessServerError(new CommonCBData());
            return;
        }

        GoodsItemExchangeCBData cbData = new GoodsItemExchangeCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(jsonObject, RESCODE_KEYSTRING);
        if (cbData.Result.Code == ResultCode.SERVER_ERROR)
        {
            cbData.Result.Message = JsonUtil.GetStringValue(jsonObject, RESMSG_KEYSTRING);
            ProcessServerError(cbData.Result);
        }
        else
        {
            m_GoodsEventData.MyItemCount = JsonUtil.GetIntValue(jsonObject, "itemcount");
            m_GoodsEventData.ItemMaxCount = JsonUtil.GetIntValue(jsonObject, "itemmaxcount");
            m_GoodsEventData.GoodsLeftCount = JsonUtil.GetIntValue(jsonObject, "goodsleftcount");
            // The integer under itemstate is cast straight to GoodsItemState, so the server's
            // numbering must match the enum's values.
            m_GoodsEventData.MyItemState = (GoodsItemState)JsonUtil.GetIntValue(jsonObject, "itemstate");

            // 초기화
            m_GoodsEventData.GiftData = null;
            m_GoodsEventData.GiftDescription = string.Empty;

            // 결과값
            // 0 : 기프티 콘 교환 성공
            // 1 : 실패. 기프티 콘 교환에 필요한 아이템이 부족합니다.
            // 2 : 실패. 이미 모든 기프티 콘이 다 교환되었습니다.
            if (cbData.Result.Code == 1)
            {
                cbData.Result.Message = "기프티 콘 교환을 위한 아이템이 부족합니다.";
            }
            else if (cbData.Result.Code == 2)
            {
                cbData.Result.Message = "이미 모든 기프티 콘이 교환 완료되었습니다.";
            }
            else
            {
                // 기프트 정보 - 기프트 콘 교환한 경우는 이 데이터가 있다
                List<object> objectList = JsonUtil.GetListValue(jsonObject, "giftdata");
                m_GoodsEventData.GiftData = JsonUtil.ObjectListToByteArray(objectList);
                m_GoodsEventData.GiftDescription = JsonUtil.GetStringValue(jsonObject, "giftdescription");
            }

            m_CallBack(cbData);
        }
    }

    protected override void ProcessWWWError(WWW www)
    {
        GoodsItemExchangeCBData cbData = new GoodsItemExchangeCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        GoodsItemExchangeCBData cbData = new GoodsItemExchangeCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }
}
