/*
 * Stands in for the Kakao service with fixed guest answers. Each request method builds a canned
 * JSON result with status 0 and passes it to the caller's callback through a coroutine after a
 * short delay, so callers get an asynchronous reply like a real service would give. The flag
 * queries report a guest with network access but no valid session and no story support. No state
 * is kept between calls and Init does nothing, so calls may come in any order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/Managers/Kakao/GuestKakaoManager")]
public class GuestKakaoManager : MonoBehaviour, IKakaoManager
{
	#region [Constants]

	/// <summary>
	/// The guest id is int.MaxValue held in a long, so it stays within 32-bit range if a reader
	/// narrows it.
	/// </summary>
	const long GUEST_KAKAO_ID = int.MaxValue;
	const string GUEST_NICKNAME = "Guest Player";
	/// <summary>
	/// Seconds each callback waits, so the reply never arrives inside the calling method.
	/// </summary>
	const float RESPONSE_DELAY_TIME = 0.1f;
	#endregion

	#region [MonoMethod]
	void Start()
	{
	}

	void Update()
	{
	}
	#endregion
	
	#region [Interface Implements : IKakaoManager]
	
	public void Init()
	{
	}
	
	public void DestroySelf()
	{
		// Removes only this component, not its GameObject; coroutines still waiting stop with it,
		// so their callbacks are dropped.
		Destroy(this);
	}
	
	public void KakaoLogin(Action<string> callBack)
	{
		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";
		
		StartCoroutine(DoCallBack(callBack, resultStr));
	}
	
	public void KakaoFriends(Action<string> callBack)
	{
		Dictionary<string, object> ret = new Dictionary<string, object>();
		ret.Add("status", 0);           // 0 : 성공
		ret.Add("friends_count", 0);   // 친구 수
		// Empty lists rather than null, so friend arrays can be iterated without null checks.
		ret.Add("app_friends_info", new List<object>());
		ret.Add("friends_info", new List<object>());
		
		//////////////////////////////////////////////////////////////////////////
		// json 으로 직렬화 시킨다.
		string resultStr = JsonUtil.JsonSerialize(ret);
		
		StartCoroutine(DoCallBack(callBack, resultStr));
	}

	public void KakaoMyInfo(Action<string> callBack)
	{
		// ==========================================================
		// 처리 결과는 json 문자열로 반환 된다.
		Dictionary<string, object> ret = new Dictionary<string, object>();
		ret.Add("user_id", GUEST_KAKAO_ID);                  // 카톡 id
		ret.Add("message_blocked", true);                    // 메시지 전송 제한 
		ret.Add("hased_talk_user_id", string.Empty);        // 암호화 id -> character id로 사용하게 된다.
		ret.Add("profile_image_url", string.Empty);
		ret.Add("nickname", GUEST_NICKNAME);                 // 닉네임
		ret.Add("status", 0);
		
		//////////////////////////////////////////////////////////////////////////
		// json 으로 직렬화 시킨다.
		string resultStr = JsonUtil.JsonSerialize(ret);
		
		StartCoroutine(DoCallBack(callBack, resultStr));
	}
	
	public void KakaoUnregist(Action<string> callBack)
	{
		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";
		
		StartCoroutine(DoCallBack(callBack, resultStr));
	}
	
	public void KakaoLogout(Action<string> callBack)
	{
		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";
		
		StartCoroutine(DoCallBack(callBack, resultStr));
	}
	
	public void KakaoSendMsg(string userId, string msg, string executeURL, Action<string> callBack)
	{
		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";
		
		StartCoroutine(DoCallBack(callBack, resultStr));
	}
	
	public void KakaoPostingStory(string executeURL, byte[] imageBuffer, Action<string> callBack)
	{
		// =====================================================
		// 처리 결과는 json 문자열로 반환 된다.
		string resultStr = "{\"status\":0}";
		
		StartCoroutine(DoCallBack(callBack, resultStr));
	}
	
	public bool IsKakaoValid()
	{
		// Reported false even though login succeeds, so callers can tell a guest apart from a real
		// session.
		return false;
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
		return true;
	}
	
	public string GetPhoneNumber()
	{
		return string.Empty;
	}
	
	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so at a scale of 0 the callback never fires; callBack
	/// must not be null.
	/// </summary>
	IEnumerator DoCallBack(Action<string> callBack, string param)
	{
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		callBack(param);
	}
	
	/// <summary>
	/// Reports success for any price without charging anything.
	/// </summary>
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
