/*
 * Fetches a plain JSON configuration from a fixed URL, then either applies the game server URL and
 * request timeout to the network manager or returns maintenance notice details. Unlike the
 * protocol classes, it is a standalone MonoBehaviour. SendRequest starts a coroutine that runs one
 * request and invokes m_CallBack, then disposes the WWW and removes this component, so each
 * instance serves a single request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

[AddComponentMenu("Project/Network/WWW/Protocol/WWWLoadServerConfig")]
public class WWWLoadServerConfig : MonoBehaviour
{
    public WWWNetworkManager m_NetworkMgr;
    public string m_ConfigServerUrl;
    public Action<LoadServerConfigCBData> m_CallBack;
    private WWW m_WWW = null;

    public void SendRequest()
    {
        StartCoroutine(StartRequest());
    }

    IEnumerator StartRequest()
    {
        // Constructing the WWW starts the download even when the network check below fails, in
        // which case the unfinished object goes straight to the error handler.
        m_WWW = new WWW(m_ConfigServerUrl);
        
        if (m_NetworkMgr.IsNetworkAvailable() == false)
        {
            ProcessWWWError(m_WWW);
        }
        else
        {
            yield return m_WWW;

            if (m_WWW.isDone && m_WWW.error == null)
            {
                ProcessResponse(m_WWW);
            }
            else
            {
                ProcessWWWError(m_WWW);
            }
        }
        
        m_WWW.Dispose();
        // The callback has already run by this point, and removing the component means a new
        // request needs a new WWWLoadServerConfig.
        Destroy(this);
    }

    private void ProcessResponse(WWW www)
    {
        // The reply is not decrypted; its text is trimmed and re-encoded as UTF-8 so the shared
        // JSON parser can read it.
        byte[] packetBytes = Encoding.UTF8.GetBytes(www.text.Trim());

        Dictionary<string, object> jsonObject = JsonUtil.ByteArrayToJsonObject(packetBytes);
        if (jsonObject == null)
        {
            ProcessServerError(new CommonCBData());
            return;
        }

        LoadServerConfigCBData cbData = new LoadServerConfigCBData();
        cbData.Result.Code = 0;
        cbData.ServerState = JsonUtil.GetIntValue(jsonObject, "serverstate");

        // A serverstate of 0 updates the network manager, and any other value leaves it untouched
        // and fills only the notice fields.
        if (cbData.ServerState == 0)    // 정상상태
        {
            cbData.ServerUrl = JsonUtil.GetStringValue(jsonObject, "serverurl");
            cbData.RequestTimeout = JsonUtil.GetFloatValue(jsonObject, "requesttimeout");

            m_NetworkMgr.ServerUrl = cbData.ServerUrl;
            m_NetworkMgr.RequestTimeout = cbData.RequestTimeout;
        }
        else    // 공지상태
        {
            cbData.NoticeType = JsonUtil.GetIntValue(jsonObject, "noticetype");
            cbData.NoticeImageUrl = JsonUtil.GetStringValue(jsonObject, "noticeimage");
            cbData.NoticeText = JsonUtil.GetStringValue(jsonObject, "noticetext");
        }

        m_CallBack(cbData);
    }

    private void ProcessWWWError(WWW www)
    {
        LoadServerConfigCBData cbData = new LoadServerConfigCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        LoadServerConfigCBData cbData = new LoadServerConfigCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }
}
