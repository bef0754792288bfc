/*
 * Stands in for the Kakao platform by answering each IKakaoManager request with fixed JSON instead
 * of contacting a service. Each request method builds its result string and passes it to the
 * DoCallBack coroutine, which calls the caller's callback 0.1 seconds later, so results arrive
 * asynchronously. Login state lives in m_IsKakaoLogin: Start and KakaoLogin set it, KakaoLogout
 * and KakaoUnregist clear it, and IsKakaoValid reports it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/Managers/Kakao/DummyKakaoManager")]
public class DummyKakaoManager : MonoBehaviour, IKakaoManager
{
	#region [Constants]
	const float RESPONSE_DELAY_TIME = 0.1f;
	/// <summary>
	/// Id of the single entry in app_friends_info, outside the 840..899 range used for
	/// friends_info.
	/// </summary>
	private const long FRIEND_ID = 998;
	#endregion

	#region [Methods]
	void Start()
	{
		m_IsKakaoLogin = true;
		// The user id is made non-negative before becoming m_MyID, so -42 becomes 42 and
		// KakaoMyInfo reports nickname Player42.
		m_UniqueID = GL.Inst.GetUniqueUserID();
		m_UniqueID = Mathf.Abs(m_UniqueID);

		m_MyID = Convert.ToInt64(m_UniqueID);
    }

	void Update()
	{
	}
	#endregion

	#region [Methods]
	void ParseIDNum(string str)
	{
		Debug.Log(str);
		string[] numList = str.Split('-');
		string tmpStr = numList[1] + numList[1] + numList[1];
	}
	#endregion

	#region [Interface Implements : IKakaoManager]
	public void Init()
	{
		GL.Inst.DebugLog("DummyKakaoManager::Init()");
	}

	public void DestroySelf()
	{
		GL.Inst.DebugLog("DummyKakaoManager::DestroySelf()");
		// Destroys only this component, not its GameObject; coroutines it started stop with it, so
		// a callback still waiting in DoCallBack never fires.
		Destroy(this);
	}

	public void KakaoLogin(Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyKakaoManager::KakaoLogin()");
		m_IsKakaoLogin = true;

		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";

		StartCoroutine(DoCallBack(callBack, resultStr));
	}

	public void KakaoFriends(Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyKakaoManager::KakaoFriends()");
        // Builds the response as nested dictionaries and serializes it once at the end;
        // friends_count is a fixed 100, not a count of the lists below.
        Dictionary<string, object> ret = new Dictionary<string, object>();
        ret.Add("status", 0);           // 0 : 성공
        ret.Add("friends_count", 100);   // 친구 수

        Dictionary<string, object> info = null;
        List<object> friendsList = new List<object>();
        info = new Dictionary<string, object>();
        info.Add("user_id", FRIEND_ID);  // 카톡 id
        info.Add("message_blocked", false); // 메시지 전송 제한 
        info.Add("hased_talk_user_id", "hased_talk_user_id999"); // 암호화 id -> character id로 사용하게 된다.
        info.Add("profile_image_url", string.Empty);
        info.Add("nickname", "Friend" + FRIEND_ID); // 닉네임
        friendsList.Add(info);
        ret.Add("app_friends_info", friendsList);

        // A new list is needed because the previous one is already stored under app_friends_info.
        friendsList = new List<object>();
        // Sixty entries: i runs 20..79, giving ids 840 through 899, each with a matching hashed id
        // and a nickname such as NickName[840].
        for (long i = 20; i < 80; ++i)
        {
            long friendID = 820 + i;
            info = new Dictionary<string, object>();
            info.Add("user_id", friendID);  // 카톡 id
            info.Add("message_blocked", false); // 메시지 전송 제한 
            info.Add("hased_talk_user_id", "hased_talk_user_id" + friendID); // 암호화 id -> character id로 사용하게 된다.
            info.Add("profile_image_url", string.Empty);
            info.Add("nickname", "NickName[" + friendID + "]"); // 닉네임
            friendsList.Add(info);
        }
        ret.Add("friends_info", friendsList);

        //////////////////////////////////////////////////////////////////////////
        // json 으로 직렬화 시킨다.
        string resultStr = JsonUtil.JsonSerialize(ret);

        StartCoroutine(DoCallBack(callBack, resultStr));
    }

	/// <summary>
	/// Player id reported by KakaoMyInfo; Start overwrites it, so 999 is only seen if KakaoMyInfo
	/// runs before Start.
	/// </summary>
	long m_MyID = 999;
    
	/// <summary>
	/// The JSON is concatenated by hand; only m_MyID varies, and since it is numeric it needs no
	/// quoting or escaping.
	/// </summary>
	public void KakaoMyInfo(Action<string> callBack)
	{
        // ==========================================================
        // 처리 결과는 json 문자열로 반환 된다.
        string resultStr = "{\"user_id\":" + m_MyID + ",\"message_blocked\":false,\"hased_talk_user_id\":\"aaaaaaaaaaa\",\"profile_image_url\":\"\",\"nickname\":\"Player" + m_MyID + "\",\"status\":0}";

		// ==========================================================
		StartCoroutine(DoCallBack(callBack, resultStr));
	}

	public void KakaoUnregist(Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyKakaoManager::KakaoUnregist()");
		m_IsKakaoLogin = false;

		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";

		StartCoroutine(DoCallBack(callBack, resultStr));
	}

	public void KakaoLogout(Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyKakaoManager::KakaoLogout()");
		m_IsKakaoLogin = false;

		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";

		StartCoroutine(DoCallBack(callBack, resultStr));
	}

	public void KakaoSendMsg(string userId, string msg, string executeURL, Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyKakaoManager::KakaoSendMsg()");

		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";

		StartCoroutine(DoCallBack(callBack, resultStr));
	}

	public void KakaoPostingStory(string executeURL, byte[] imageBuffer, Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyKakaoManager::KakaoPostingStory()");

		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";

		StartCoroutine(DoCallBack(callBack, resultStr));
	}

	bool m_IsKakaoLogin = false;
	int m_UniqueID = 0;

	public bool IsKakaoValid()
	{
		return m_IsKakaoLogin;
	}

	public bool IsNetworkAvailable()
	{
		return true;
	}

	public bool IsKakaoStoryAvailable()
	{
		return false;
	}

	public bool IsKakaoGuest()
	{
		return false;
	}

	public string GetPhoneNumber()
	{
		return string.Empty;
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the callback never fires; a
	/// null callBack throws here when the wait ends, not at the call site.
	/// </summary>
	IEnumerator DoCallBack(Action<string> callBack, string param)
	{
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack(param);
	}

	public void KakaoSendPayment(string price, Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyKakaoManager::KakaoSendPayment()");

		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";

		StartCoroutine(DoCallBack(callBack, resultStr));
	}
	#endregion
}
