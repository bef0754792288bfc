// Stand-in for the Kakao SDK bridge components (AndroidKakao on Android, KakaoEventListener on iOS):
// the native SDK answered through UnitySendMessage with JSON text. Here every call is accepted and
// answered on the next frame with a plain JSON status ({"status":0}); no Kakao account is reached,
// so "my info" and the friend lists come back empty.
using System;
using System.Collections;
using UnityEngine;

public abstract class KakaoBridgeBase : MonoBehaviour
{
	private const string STATUS_OK = "{\"status\":0}";
	private const string MY_INFO = "{\"status\":0,\"user_id\":0,\"message_blocked\":false,\"hased_talk_user_id\":\"\",\"profile_image_url\":\"\",\"nickname\":\"\"}";
	private const string FRIENDS = "{\"status\":0,\"friends_count\":0,\"app_friends_info\":[],\"friends_info\":[]}";

	private bool m_LoggedIn;

	public void Init()
	{
		Debug.Log(GetType().Name + ": Init");
	}

	public bool IsKakaoValid()
	{
		return m_LoggedIn;
	}

	public void KakaoLogin(Action<string> callBack)
	{
		m_LoggedIn = true;
		Answer("KakaoLogin", callBack, STATUS_OK);
	}

	public void KakaoFriends(Action<string> callBack)
	{
		Answer("KakaoFriends", callBack, FRIENDS);
	}

	public void KakaoMyInfo(Action<string> callBack)
	{
		Answer("KakaoMyInfo", callBack, MY_INFO);
	}

	public void KakaoUnregist(Action<string> callBack)
	{
		m_LoggedIn = false;
		Answer("KakaoUnregist", callBack, STATUS_OK);
	}

	public void KakaoLogout(Action<string> callBack)
	{
		m_LoggedIn = false;
		Answer("KakaoLogout", callBack, STATUS_OK);
	}

	public void KakaoSendMsg(string userId, string msg, string executeURL, Action<string> callBack)
	{
		Answer("KakaoSendMsg " + userId, callBack, STATUS_OK);
	}

	public void KakaoPostingStory(string executeURL, byte[] imgBuffer, Action<string> callBack)
	{
		Answer("KakaoPostingStory", callBack, STATUS_OK);
	}

	public void KakaoSendPayment(string price, Action<string> callBack)
	{
		Answer("KakaoSendPayment " + price, callBack, STATUS_OK);
	}

	private void Answer(string call, Action<string> callBack, string json)
	{
		Debug.Log(GetType().Name + ": " + call);
		if (callBack != null)
		{
			StartCoroutine(AnswerNextFrame(callBack, json));
		}
	}

	private IEnumerator AnswerNextFrame(Action<string> callBack, string json)
	{
		yield return null;
		callBack(json);
	}
}

public class AndroidKakao : KakaoBridgeBase
{
	public bool IsNetworkAvailable()
	{
		return true;
	}

	public string GetPhoneNumber()
	{
		return string.Empty;
	}
}

public class KakaoEventListener : KakaoBridgeBase
{
}
