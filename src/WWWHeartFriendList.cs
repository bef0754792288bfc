/*
 * Asks the server for the heart scores of the player's app friends and writes them into the
 * matching FriendData entries held by PlayerData. The request lists the player ID plus every key
 * of AppFriendDict, so only friends already present locally are queried. After a reply that is not
 * SERVER_ERROR, each returned entry is matched by ID and its score is stored. The list is then
 * resorted through SortFriendHeartList before m_CallBack runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWHeartFriendList")]
public class WWWHeartFriendList : WWWProtocolBase
{
    public PlayerData m_PlayerData;
    public Action<HeartFriendListCBData> m_CallBack;

    protected override byte[] MakeSendingPacket()
    {
        m_HeaderID = WWWHeaderID.HEARTFRIEND_LIST;

        // Add Values
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
        jsonObject.Add("kakaoid", m_PlayerData.ID);

        // The dictionary keys are copied into a List<long> so the IDs go into the JSON object as a
        // list.
        List<long> kakaoIDList = new List<long>();
        foreach (long kakaoID in m_PlayerData.AppFriendDict.Keys)
        {
            kakaoIDList.Add(kakaoID);
        }
        jsonObject.Add("friendkakaoid", kakaoIDList);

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

        HeartFriendListCBData cbData = new HeartFriendListCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(jsonObject, RESCODE_KEYSTRING);
        if (cbData.Result.Code == ResultCode.SERVER_ERROR)
        {
            cbData.Result.Message = JsonUtil.GetStringValue(jsonObject, RESMSG_KEYSTRING);
            ProcessServerError(cbData.Result);
        }
        else
        {
            List<object> objectList = JsonUtil.GetListValue(jsonObject, "friendlist");
            ExtractFriendList(objectList);
            // Runs after extraction so it sees the newly written HeartScore values.
            m_PlayerData.SortFriendHeartList();

            m_CallBack(cbData);
        }
    }

    protected override void ProcessWWWError(WWW www)
    {
        HeartFriendListCBData cbData = new HeartFriendListCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        HeartFriendListCBData cbData = new HeartFriendListCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

    private void ExtractFriendList(List<object> friendList)
    {
        Dictionary<string, object> objDict = null;
        long retKakaoID = 0;
        FriendData friendData = null;
        
        for (int index = 0, count = friendList.Count; index < count; index++)
        {
            // Each list element must be a JSON object, because any other element type makes this
            // cast throw InvalidCastException.
            objDict = (Dictionary<string, object>)friendList[index];

            // 개별 데이터 추출
            retKakaoID = JsonUtil.GetLongValue(objDict, "kakaoid");

            // Friend Data 갱신
            if (m_PlayerData.AppFriendDict.TryGetValue(retKakaoID, out friendData))
            {
                friendData.HeartScore = JsonUtil.GetIntValue(objDict, "score");
            }
            else
            {
                GL.Inst.DebugLogError("WWWHeartFriendList::ExtractFriendList(" + retKakaoID + "): KeyNotFoundException.");
            }
        }
    }
}
