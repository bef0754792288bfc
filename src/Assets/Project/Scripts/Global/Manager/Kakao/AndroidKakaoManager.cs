using UnityEngine;

/// <summary>
/// Android kakao manager.
/// </summary>
[AddComponentMenu("Project/Global/Managers/Kakao/AndroidKakaoManager")]
public class AndroidKakaoManager : MonoBehaviour, IKakaoManager 
{
	/// <summary>
	/// Thin wrapper that passes every call to an AndroidKakao child created in Init.
	/// </summary>
	private const string KAKAO_GAMEOBJECT_NAME = "AndroidKakao";
	
	private GameObject m_KakaoObj;
	private AndroidKakao m_AndroidKakao;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Call this before any other member, since every forwarding call dereferences m_AndroidKakao.
	/// Calling it again creates a second child and drops the reference to the first.
	/// </summary>
	public void Init()
	{
		m_KakaoObj = new GameObject(KAKAO_GAMEOBJECT_NAME);
		m_KakaoObj.transform.parent = gameObject.transform;
		
		m_AndroidKakao = m_KakaoObj.AddComponent<AndroidKakao>();
		m_AndroidKakao.Init();
	}
	
	/// <summary>
	/// Destroys the child and then this component; the host GameObject remains. Destroy is deferred
	/// to the end of the frame, so calls made later in the same frame still reach the child.
	/// </summary>
	public void DestroySelf()
	{
		Destroy(m_KakaoObj);
		Destroy(this);
	}
	
	/// <summary>
	/// Kakao Login.
	/// </summary>
	public void KakaoLogin(System.Action<string> callBack)
	{
		m_AndroidKakao.KakaoLogin(callBack);
	}
	
	/// <summary>
	/// Kakao Friends.
	/// </summary>
	public void KakaoFriends(System.Action<string> callBack)
	{
		m_AndroidKakao.KakaoFriends(callBack);
	}
	
	/// <summary>
	/// Kakaos my info.
	/// </summary>
	public void KakaoMyInfo(System.Action<string> callBack)
	{
		m_AndroidKakao.KakaoMyInfo(callBack);
	}
	
	/// <summary>
	/// Kakaos the unregist.
	/// </summary>
	public void KakaoUnregist(System.Action<string> callBack)
	{
		m_AndroidKakao.KakaoUnregist(callBack);
	}
	
	/// <summary>
	/// Kakaos the logout.
	/// </summary>
	public void KakaoLogout(System.Action<string> callBack)
	{
		m_AndroidKakao.KakaoLogout(callBack);
	}
	
	/// <summary>
	/// Kakaos the send message.
	/// </summary>
	/// <param name='userId'>
	/// User identifier.
	/// </param>
	/// <param name='msg'>
	/// Message.
	/// </param>
	/// <param name='executeURL'>
	/// Execute UR.
	/// </param>
	public void KakaoSendMsg(string userId, string msg, string executeURL, System.Action<string> callBack)
	{
		m_AndroidKakao.KakaoSendMsg(userId, msg, executeURL, callBack);
	}
	
	/// <summary>
	/// Kakaos the posting story.
	/// </summary>
	/// <param name='executeURL'>
	/// Execute UR.
	/// </param>
	/// <param name='imgBuffer'>
	/// Image buffer.
	/// </param>
	public void KakaoPostingStory(string executeURL, byte[] imgBuffer, System.Action<string> callBack)
	{
		m_AndroidKakao.KakaoPostingStory(executeURL, imgBuffer, callBack);
	}
	
	/// <summary>
	/// Determines whether this instance is kakao valid.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is kakao valid; otherwise, <c>false</c>.
	/// </returns>
	public bool IsKakaoValid()
	{
		return m_AndroidKakao.IsKakaoValid();
	}
	
	/// <summary>
	/// Determines whether this instance is network available.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is network available; otherwise, <c>false</c>.
	/// </returns>
	public bool IsNetworkAvailable()
	{
		return m_AndroidKakao.IsNetworkAvailable();
	}
	
	/// <summary>
	/// Determines whether this instance is kakao story available.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is kakao story available; otherwise, <c>false</c>.
	/// </returns>
	public bool IsKakaoStoryAvailable()
	{
		// Always true; the child is not asked.
		return true;
	}
	
	/// <summary>
	/// Determines whether this instance is kakao guest.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is kakao guest; otherwise, <c>false</c>.
	/// </returns>
	public bool IsKakaoGuest()
	{
		// Always false; guest state is not queried.
		return false;
	}
	
	/// <summary>
	/// Gets the phone number.
	/// </summary>
	/// <returns>
	/// The phone number.
	/// </returns>
	public string GetPhoneNumber()
	{
		return m_AndroidKakao.GetPhoneNumber();
	}
	
	/// <summary>
	/// Kakaos the send payment.
	/// </summary>
	/// <param name='price'>
	/// Price.
	/// </param>
	public void KakaoSendPayment(string price, System.Action<string> callBack)
	{
		// price is passed through unchanged as a string.
		m_AndroidKakao.KakaoSendPayment(price, callBack);
	}
}
