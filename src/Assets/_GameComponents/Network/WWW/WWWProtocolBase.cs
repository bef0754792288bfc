/*
 * Base component for one HTTP POST: SendRequest starts a coroutine that posts the subclass's
 * packet to m_URL, waits for the reply or for m_RequestTimeout seconds, then calls ProcessResponse
 * or ProcessWWWError. Afterwards the request is disposed and the component destroys itself, so
 * each instance sends one request.
 */
using UnityEngine;
using System.Collections;

// =============================================================================
// Class	: WWW protocol base
// Posts MakeSendingPacket() to m_URL and hands the answer to ProcessResponse,
// or to ProcessWWWError on a network error or when m_RequestTimeout runs out.
// =============================================================================
public abstract class WWWProtocolBase : MonoBehaviour
{
	protected const string	PROTOCOLID_KEYSTRING	= "protocolid";
	protected const string	RESCODE_KEYSTRING		= "rescode";
	protected const string	RESMSG_KEYSTRING		= "resmsg";

	public WWWNetworkManager	m_NetworkMgr;
	public string				m_URL;
	public float				m_RequestTimeout;

	protected short				m_HeaderID;

	public void SendRequest()
	{
		StartCoroutine(StartRequest());
	}

	IEnumerator StartRequest()
	{
		// Created before the network check, so even offline ProcessWWWError receives a WWW object.
		WWW www = new WWW(m_URL, MakeSendingPacket());

		if (m_NetworkMgr.IsNetworkAvailable() == false)
		{
			ProcessWWWError(www);
		}
		else
		{
			// Real time keeps the timeout running while Time.timeScale is paused.
			float startTime = Time.realtimeSinceStartup;
			do
			{
				yield return null;
			}
			while (www.isDone == false && Time.realtimeSinceStartup - startTime < m_RequestTimeout);

			// A request still running at timeout counts as an error.
			if (www.isDone && www.error == null)
			{
				ProcessResponse(www);
			}
			else
			{
				ProcessWWWError(www);
			}
		}

		www.Dispose();
		Destroy(this);
	}

	protected abstract byte[] MakeSendingPacket();
	protected abstract void ProcessResponse(WWW www);
	protected abstract void ProcessWWWError(WWW www);
}
