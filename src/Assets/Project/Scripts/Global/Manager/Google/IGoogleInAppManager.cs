// 구글 인앱 매니저 인터페이스.
public interface IGoogleInAppManager
{
	void Init();
	/// <summary>
	/// The callback receives a single string; the interface fixes no format for it.
	/// </summary>
	void Purchase(string itemID, string devPayload, System.Action<string> callBack);
	void PurchaseTest(string devPayload, System.Action<string> callBack);
	/// <summary>
	/// Answers with a bool and also takes a callback, so a result can come back both ways.
	/// </summary>
	bool CheckInAppBilled(System.Action<string> callBack);
}
