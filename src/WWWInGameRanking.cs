/*
 * Refreshes the level and score of a set of players whose FriendData objects the caller supplies
 * in m_RankDict. Unlike the other requests, no sender ID is sent; the player-ID key carries the
 * whole list of m_RankDict's keys. Replies that are not SERVER_ERROR are walked entry by entry,
 * and only FriendData objects already in the dictionary are changed, in place, before m_CallBack
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWInGameRanking")]
public class WWWInGameRanking : WWWProtocolBase
{
    /// <summary>
    /// Owned by the caller. Its keys define the query, and its values are mutated by
    /// ExtractRankList, so the caller sees the new values through its own references.
    /// </summary>
    public Dictionary<long, FriendData> m_RankDict;
    public Action<InGameRankingCBData> m_CallBack;

    protected override byte[] MakeSendingPacket()
    {
        m_HeaderID = WWWHeaderID.INGAME_RANKING_LIST;

        // Add Values
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        jsonObject.Add(PROTOCOLID_KEYSTRING, m_HeaderID);

        List<long> kakaoIDList = new List<long>();
        foreach(long kakaoID in m_RankDict.Keys)
        {
            kakaoIDList.Add(kakaoID);
        }
        // The ID list goes under the same key that the other requests use for a single player ID,
        // so in this request that key holds an array.
        jsonObject.Add("kakaoid", kakaoIDList);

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

        InGameRankingCBData cbData = new InGameRankingCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(jsonObject, RESCODE_KEYSTRING);
        if (cbData.Result.Code == ResultCode.SERVER_ERROR)
        {
            cbData.Result.Message = JsonUtil.GetStringValue(jsonObject, RESMSG_KEYSTRING);
            ProcessServerError(cbData.Result);
        }
        else
        {
            List<object> objectList = JsonUtil.GetListValue(jsonObject, "ranklist");
            ExtractRankList(objectList);

            m_CallBack(cbData);
        }
    }

    protected override void ProcessWWWError(WWW www)
    {
        InGameRankingCBData cbData = new InGameRankingCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        InGameRankingCBData cbData = new InGameRankingCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

    private void ExtractRankList(List<object> rankList)
    {
        Dictionary<string, object> objDict = null;
        long retKakaoID = 0;
        FriendData friendData = null;
        
        // For example, if the dictionary holds IDs 5 and 9 and the reply lists 5 and 7, entry 5
        // gets a new Level and Score, 7 is only logged, and 9 keeps its old values.
        for (int index = 0, count = rankList.Count; index < count; index++)
        {
            // A list element that is not a JSON object makes this cast throw InvalidCastException.
            objDict = (Dictionary<string, object>)rankList[index];

            // 개별 데이터 추출
            retKakaoID = JsonUtil.GetLongValue(objDict, "kakaoid");

            // Friend Data 갱신
            if (m_RankDict.TryGetValue(retKakaoID, out friendData) == true)
            {
                friendData.Level = JsonUtil.GetIntValue(objDict, "level");
                friendData.Score = JsonUtil.GetIntValue(objDict, "score");
            }
            else
            {
                GL.Inst.DebugLogError("WWWInGameRanking::ExtractRankList(" + retKakaoID + "): KeyNotFoundException.");
            }
        }
    }
}
