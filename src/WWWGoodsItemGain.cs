/*
 * Reports to the server that the player picked up an item for a goods event and, on code 0, copies
 * the new counts into the shared GoodsEventData. The request carries the protocol ID, player ID
 * and event type, encrypted by the network manager, and the reply is decrypted and parsed as JSON.
 * Transport errors, unparsable replies and SERVER_ERROR replies each produce a callback whose
 * Result comes from the network manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWGoodsItemGain")]
public class WWWGoodsItemGain : WWWProtocolBase
{
    public long m_KakaoID;
    public GoodsEventData m_GoodsEventData;
    /// <summary>
    /// Invoked without a null check on every path, so it must be set before any reply or error
    /// arrives.
    /// </summary>
    public Action<GoodsItemGainCBData> m_CallBack;

    protected override byte[] MakeSendingPacket()
    {
        m_HeaderID = WWWHeaderID.GOODS_ITEMGAIN;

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
            // A null parse result is reported as a server error built from an empty CommonCBData.
            ProcessServerError(new CommonCBData());
            return;
        }

        GoodsItemGainCBData cbData = new GoodsItemGainCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(jsonObject, RESCODE_KEYSTRING);
        if (cbData.Result.Code == ResultCode.SERVER_ERROR)
        {
            cbData.Result.Message = JsonUtil.GetStringValue(jsonObject, RESMSG_KEYSTRING);
            ProcessServerError(cbData.Result);
        }
        else
        {
            // 결과값
            // 0 : 아이템 획득 성공
            if (cbData.Result.Code == 0)
            {
                m_GoodsEventData.MyItemCount = JsonUtil.GetIntValue(jsonObject, "itemcount");
                m_GoodsEventData.ItemMaxCount = JsonUtil.GetIntValue(jsonObject, "itemmaxcount");
                m_GoodsEventData.GoodsLeftCount = JsonUtil.GetIntValue(jsonObject, "goodsleftcount");
            }

            m_CallBack(cbData);
        }
    }

    protected override void ProcessWWWError(WWW www)
    {
        GoodsItemGainCBData cbData = new GoodsItemGainCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        GoodsItemGainCBData cbData = new GoodsItemGainCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }
}
