/*
 * Downloads a block of game data for one player and hands it to m_CallBack. Only the protocol ID
 * and player ID are sent, encrypted by the network manager, and the decrypted JSON reply carries
 * the data as a list that is converted to a byte array. Unlike the goods requests, nothing is
 * written to a shared object: the result travels only in InGameDataCBData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWInGameData")]
public class WWWInGameData : WWWProtocolBase
{
    public long m_KakaoID;
    public Action<InGameDataCBData> m_CallBack;

    protected override byte[] MakeSendingPacket()
    {
        m_HeaderID = WWWHeaderID.INGAMEDATA;

        // Add Values
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
        jsonObject.Add("kakaoid", m_KakaoID);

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
            // An unparsable reply becomes a server error carrying an empty CommonCBData.
            ProcessServerError(new CommonCBData());
            return;
        }

        InGameDataCBData cbData = new InGameDataCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(jsonObject, RESCODE_KEYSTRING);
        if (cbData.Result.Code == ResultCode.SERVER_ERROR)
        {
            cbData.Result.Message = JsonUtil.GetStringValue(jsonObject, RESMSG_KEYSTRING);
            ProcessServerError(cbData.Result);
        }
        else
        {
            // Code 0 yields the converted bytes, and any other code that is not SERVER_ERROR
            // yields null GameData, so receivers must check the code or test for null before
            // reading it.
            if (cbData.Result.Code == 0)
            {
                List<object> objectList = JsonUtil.GetListValue(jsonObject, "data");
                cbData.GameData = JsonUtil.ObjectListToByteArray(objectList);
            }
            else
            {
                cbData.GameData = null;
            }

            m_CallBack(cbData);
        }
    }

    protected override void ProcessWWWError(WWW www)
    {
        InGameDataCBData cbData = new InGameDataCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        InGameDataCBData cbData = new InGameDataCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }
}
