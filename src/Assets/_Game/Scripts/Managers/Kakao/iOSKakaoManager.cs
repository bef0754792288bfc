/*
 * Forwards Kakao requests to a KakaoEventListener component that Init creates on a child
 * GameObject. Init must therefore run before any forwarding member, because until then m_iOSKakao
 * is null and each forwarded call would throw. Network, story, guest and phone queries are
 * answered here with fixed values instead of being forwarded.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Global/Managers/Kakao/iOSKakaoManager")]
public class iOSKakaoManager : MonoBehaviour, IKakaoManager
{
	private const string KAKAO_GAMEOBJECT_NAME = "KakaoEventListener";
	GameObject m_KakaoObj = null;
	KakaoEventListener m_iOSKakao = null;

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
		// The listener gets its own child object, parented under this one so that it sits inside
		// this object's hierarchy.
		m_KakaoObj = new GameObject(KAKAO_GAMEOBJECT_NAME);
		m_KakaoObj.transform.parent = gameObject.transform;

		m_iOSKakao = m_KakaoObj.AddComponent<KakaoEventListener>();
		m_iOSKakao.Init();
	}

	public void DestroySelf()
	{
		// The child object is destroyed explicitly because Destroy(this) removes only this
		// component and leaves the GameObject and its children in place.
		Destroy(m_KakaoObj);
		Destroy(this);
	}

	public void KakaoLogin(Action<string> callBack)
	{
		m_iOSKakao.KakaoLogin(callBack);
	}

	public void KakaoFriends(Action<string> callBack)
	{
		m_iOSKakao.KakaoFriends(callBack);
	}

	public void KakaoMyInfo(Action<string> callBack)
	{
		m_iOSKakao.KakaoMyInfo(callBack);
	}
	
	public void KakaoUnregist(Action<string> callBack)
	{
		m_iOSKakao.KakaoUnregist(callBack);
	}

	public void KakaoLogout(Action<string> callBack)
    {
		m_iOSKakao.KakaoLogout(callBack);
    }

	public void KakaoSendMsg(string userId, string msg, string executeURL, Action<string> callBack)
	{
		m_iOSKakao.KakaoSendMsg(userId, msg, executeURL, callBack);
	}

	public void KakaoPostingStory(string executeURL, byte[] imgBuffer, Action<string> callBack)
	{
		m_iOSKakao.KakaoPostingStory(executeURL, imgBuffer, callBack);
	}

	public bool IsKakaoValid()
	{
		return m_iOSKakao.IsKakaoValid();
	}

	public bool IsNetworkAvailable()
	{
		return true;
	}

	public bool IsKakaoStoryAvailable()
	{
		return true;
	}

	public bool IsKakaoGuest()
	{
		return false;
	}

	public string GetPhoneNumber()
	{
		return string.Empty;
	}

	public void KakaoSendPayment(string price, Action<string> callBack)
	{
		m_iOSKakao.KakaoSendPayment(price, callBack);
	}
	#endregion

}
