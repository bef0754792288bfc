/*
 * Loads per-friend invite cooldowns from the server into the FriendData entries of
 * PlayerData.FriendDict. The request sends the player ID and every FriendDict key. On a reply that
 * is not SERVER_ERROR, every friend is first reset to no cooldown, with the current time as its
 * update stamp. Each friend the server lists then receives its remaining seconds, and m_CallBack
 * runs last.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWInviteList")]
public class WWWInviteList : WWWProtocolBase
{
    public PlayerData m_PlayerData;
    public Action<InviteListCBData> m_CallBack;

    protected override byte[] MakeSendingPacket()
    {
        m_HeaderID = WWWHeaderID.INVITE_LIST;

        // Add Values
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
        jsonObject.Add("kakaoid", m_PlayerData.ID);

        List<long> kakaoIDList = new List<long>();
        foreach (long kakaoID in m_PlayerData.FriendDict.Keys)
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

        InviteListCBData cbData = new InviteListCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(jsonObject, RESCODE_KEYSTRING);
        if (cbData.Result.Code == ResultCode.SERVER_ERROR)
        {
            cbData.Result.Message = JsonUtil.GetStringValue(jsonObject, RESMSG_KEYSTRING);
            ProcessServerError(cbData.Result);
        }
        else
        {
            // Resetting first matters: a friend absent from the reply would otherwise keep an old
            // cooldown, while this order leaves it at zero.
            ClearFriendList();

            List<object> objectList = JsonUtil.GetListValue(jsonObject, "friendlist");
            ExtractFriendList(objectList);

            m_CallBack(cbData);
        }
    }

    protected override void ProcessWWWError(WWW www)
    {
        InviteListCBData cbData = new InviteListCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        InviteListCBData cbData = new InviteListCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

    private void ClearFriendList()
    {
        foreach (FriendData friendData in m_PlayerData.FriendDict.Values)
        {
            friendData.InviteResetSec = 0;
            // The stamp is stored as a DateTime.ToBinary long and is read separately for each
            // friend, so the values can differ slightly across the loop.
            friendData.InviteUpdatedTime = DateTime.Now.ToBinary();
        }
    }

    private void ExtractFriendList(List<object> friendList)
    {
        Dictionary<string, object> objDict = null;
        long retKakaoID = 0;
        FriendData friendData = null;
        
        for (int index = 0, count = friendList.Count; index < count; index++)
        {
            // Each list element must be a JSON object, or this cast throws InvalidCastException.
            objDict = (Dictionary<string, object>)friendList[index];

            // 개별 데이터 추출
            retKakaoID = JsonUtil.GetLongValue(objDict, "kakaoid");

            // Friend Data 갱신
            if (m_PlayerData.FriendDict.TryGetValue(retKakaoID, out friendData))
            {
                // For example, a listed friend with time 3600 ends with InviteResetSec 3600 and
                // the stamp set during the reset pass; unknown IDs are only logged.
                friendData.InviteResetSec = JsonUtil.GetFloatValue(objDict, "time");
            }
            else
            {
                GL.Inst.DebugLogError("WWWInviteList::ExtractFriendList(" + retKakaoID + "): KeyNotFoundException.");
            }
        }
    }
}
