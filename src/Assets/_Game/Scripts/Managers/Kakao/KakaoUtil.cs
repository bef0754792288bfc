/*
 * Wraps calls on GL.Inst.KakaoMgr so callers get a bool, and for messages a status code, instead
 * of raw json. Each wrapper parses the callback string with JsonUtil.JsonDeserialize and passes
 * the dictionary to CheckStatusCode, which also picks a failure message.
 */
using System;
using System.Collections.Generic;

// =============================================================================
// Kakao helper: calls GL.Inst.KakaoMgr and reads the json result
// ({"status":0} is success).
// =============================================================================
public static class KakaoUtil
{
	public enum StatusCode
	{
		Success				= 0,
		/// <summary>
		/// A nonzero status that SendKakaoMessage can hand back, because it casts the raw status to
		/// this enum.
		/// </summary>
		MessageBlockUser	= -17,
	}

	public enum MessageType
	{
		GiftChoco,
		GiftSpecial,
	}

	private const string KEY_STATUS			= "status";
	private const string KEY_MESSAGE		= "message";

	private const string MSG_GIFT_CHOCO		= "친구가 초코를 선물했어요!";
	private const string MSG_GIFT_SPECIAL	= "친구가 특별한 선물을 보냈어요!";
	private const string MSG_KAKAO_FAIL		= "Kakao request failed.";

	public static void KakaoLogout(Action<bool> callBack)
	{
		GL.Inst.KakaoMgr.KakaoLogout(delegate(string result)
		{
			string message;
			// The failure text from CheckStatusCode is dropped; only the bool reaches the caller.
			callBack(CheckStatusCode(JsonUtil.JsonDeserialize(result), out message));
		});
	}

	public static void KakaoUnregister(Action<bool> callBack)
	{
		GL.Inst.KakaoMgr.KakaoUnregist(delegate(string result)
		{
			string message;
			callBack(CheckStatusCode(JsonUtil.JsonDeserialize(result), out message));
		});
	}

	public static void SendKakaoMessage(MessageType msgType, string receiverID, Action<bool, StatusCode> callBack)
	{
		// Any type other than GiftChoco gets the special-gift text.
		string msg = (msgType == MessageType.GiftChoco) ? MSG_GIFT_CHOCO : MSG_GIFT_SPECIAL;

		GL.Inst.KakaoMgr.KakaoSendMsg(receiverID, msg, string.Empty, delegate(string result)
		{
			Dictionary<string, object> resultDict = JsonUtil.JsonDeserialize(result);
			string message;
			bool success = CheckStatusCode(resultDict, out message);
			// The status is read again and cast, so the callback gets the raw code alongside the
			// bool even on failure.
			callBack(success, (StatusCode) JsonUtil.GetIntValue(resultDict, KEY_STATUS));
		});
	}

	public static bool CheckStatusCode(Dictionary<string, object> resultDict, out string message)
	{
		if (resultDict == null)
		{
			message = MSG_KAKAO_FAIL;
			return false;
		}

		// Only a status equal to 0 counts as success.
		if (JsonUtil.GetIntValue(resultDict, KEY_STATUS) == (int) StatusCode.Success)
		{
			message = string.Empty;
			return true;
		}

		message = JsonUtil.GetStringValue(resultDict, KEY_MESSAGE);
		// An empty server message falls back to the generic text, so a false result always comes
		// with a non-empty message.
		if (message.Length == 0)
			message = MSG_KAKAO_FAIL;

		return false;
	}
}
