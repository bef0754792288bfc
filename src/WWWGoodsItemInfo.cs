/*
 * Fetches a player's current state for one goods event and stores it into the shared
 * GoodsEventData. The encrypted JSON request names the protocol, player ID and event type. A
 * decrypted reply that is not SERVER_ERROR refreshes the counts and item state, and the item state
 * then decides whether gift data is read. Failures go through the network manager's error
 * handlers, and each outcome reaches m_CallBack once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWGoodsItemInfo")]
public class WWWGoodsItemInfo : WWWProtocolBase
{
    public long m_KakaoID;
    public GoodsEventData m_GoodsEventData;
    public Action<GoodsItemInfoCBData> m_CallBack;

    protected override byte[] MakeSendingPacket()
    {
        m_HeaderID = WWWHeaderID.GOODS_ITEMINFO;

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

        GoodsItemInfoCBData cbData = new GoodsItemInfoCBData();
        // Any code other than SERVER_ERROR, including nonzero codes, takes the update path below.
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
            // The state must be assigned before the branch below, because that branch reads it to
            // decide whether gift data is present.
            m_GoodsEventData.MyItemState = (GoodsItemState)JsonUtil.GetIntValue(jsonObject, "itemstate");

            // 기프트 정보 - 기프티 콘 교환한 경우만 그 정보를 받아옴
            if (m_GoodsEventData.MyItemState == GoodsItemState.Exchanged)
            {
                List<object> objectList = JsonUtil.GetListValue(jsonObject, "giftdata");
                m_GoodsEventData.GiftData = JsonUtil.ObjectListToByteArray(objectList);
                m_GoodsEventData.GiftDescription = JsonUtil.GetStringValue(jsonObject, "giftdescription");
            }
            else
            {
                m_GoodsEventData.GiftData = null;
                m_GoodsEventData.GiftDescription = string.Empty;
            }

            m_CallBack(cbData);
        }
    }

    protected override void ProcessWWWError(WWW www)
    {
        GoodsItemInfoCBData cbData = new GoodsItemInfoCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        GoodsItemInfoCBData cbData = new GoodsItemInfoCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }
}
