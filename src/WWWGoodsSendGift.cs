/*
 * Sends one goods event item from the player to a friend, identified by a second ID, and refreshes
 * the shared GoodsEventData from the reply. The request adds the friend's ID to the usual protocol
 * ID, player ID and event type before encryption. A reply that is not SERVER_ERROR updates the
 * counts and state for every code. Codes 1 and 2 then get local failure messages before m_CallBack
 * runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWGoodsSendGift")]
public class WWWGoodsSendGift : WWWProtocolBase
{
    public long m_KakaoID;
    /// <summary>
    /// ID of the recipient; it is sent under its own key beside the sender's ID.
    /// </summary>
    public long m_FriendKakaoID;
    public GoodsEventData m_GoodsEventData;
    public Action<GoodsSendGiftCBData> m_CallBack;

    protected override byte[] MakeSendingPacket()
    {
        m_HeaderID = WWWHeaderID.GOODS_SENDGIFT;

        // Add Values
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
        jsonObject.Add("kakaoid", m_KakaoID);
        jsonObject.Add("goodseventid", (long)m_GoodsEventData.Type);
        jsonObject.Add("friendkakaoid", m_FriendKakaoID);
        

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

        GoodsSendGiftCBData cbData = new GoodsSendGiftCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(jsonObject, RESCODE_KEYSTRING);
        if (cbData.Result.Code == ResultCode.SERVER_ERROR)
        {
            cbData.Result.Message = JsonUtil.GetStringValue(jsonObject, RESMSG_KEYSTRING);
            ProcessServerError(cbData.Result);
        }
        else
        {
            // These fields are written even when the gift was refused, so after code 1 or 2 they
            // hold whatever the server returned with the refusal.
            m_GoodsEventData.MyItemCount = JsonUtil.GetIntValue(jsonObject, "itemcount");
            m_GoodsEventData.ItemMaxCount = JsonUtil.GetIntValue(jsonObject, "itemmaxcount");
            m_GoodsEventData.GoodsLeftCount = JsonUtil.GetIntValue(jsonObject, "goodsleftcount");
            m_GoodsEventData.MyItemState = (GoodsItemState)JsonUtil.GetIntValue(jsonObject, "itemstate");

            // 결과값
            // 0 : 선물 성공
            // 1 : 실패. 선물 보내기에 필요한 아이템이 부족합니다.
            // 2 : 실패. 기프티 콘 이벤트 아이템 선물은 보낼 수 없습니다.
            if (cbData.Result.Code == 1)
            {
                cbData.Result.Message = "선물을 보내기 위한 아이템이 부족합니다.";
            }
            else if (cbData.Result.Code == 2)
            {
                cbData.Result.Message = "해당 이벤트 아이템은 선물을 보낼 수 없습니다.";
            }

            m_CallBack(cbData);
        }
    }

    protected override void ProcessWWWError(WWW www)
    {
        GoodsSendGiftCBData cbData = new GoodsSendGiftCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        GoodsSendGiftCBData cbData = new GoodsSendGiftCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }
}
