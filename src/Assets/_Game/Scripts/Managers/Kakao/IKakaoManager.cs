/*
 * Contract for the Kakao platform layer: setup and teardown, account, friend, message, story and
 * payment requests whose results come back as json strings through callbacks, plus synchronous
 * status queries.
 */
using System;

// 카카오 매니저 인터페이스. 처리 결과는 json 문자열로 반환 된다.
public interface IKakaoManager
{
	void Init();
	void DestroySelf();

	void KakaoLogin(Action<string> callBack);
	void KakaoFriends(Action<string> callBack);
	void KakaoMyInfo(Action<string> callBack);
	void KakaoUnregist(Action<string> callBack);
	void KakaoLogout(Action<string> callBack);
	void KakaoSendMsg(string userId, string msg, string executeURL, Action<string> callBack);
	void KakaoPostingStory(string executeURL, byte[] imageBuffer, Action<string> callBack);

	bool IsKakaoValid();
	bool IsNetworkAvailable();
	bool IsKakaoStoryAvailable();
	bool IsKakaoGuest();
	string GetPhoneNumber();

	void KakaoSendPayment(string price, Action<string> callBack);
}
