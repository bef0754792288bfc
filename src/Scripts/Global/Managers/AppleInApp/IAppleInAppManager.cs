/*
 * Contract for Apple in-app purchases: setup, a payment check, product lookup and purchase, each
 * reporting through callbacks.
 */
using System.Collections.Generic;

// 애플 인앱 매니저 인터페이스.
public interface IAppleInAppManager
{
	void Init();
	bool CanMakePayments();
	void RequestProductData(string[] productIdentifiers, System.Action<List<StoreKitProduct>> receiveCallBack,
		System.Action<string> failCallBack);
	void Purchase(string itemID, int quantity, System.Action<StoreKitTransaction> successCallBack,
		System.Action<string> cancelCallBack, System.Action<string> failCallBack);
}
