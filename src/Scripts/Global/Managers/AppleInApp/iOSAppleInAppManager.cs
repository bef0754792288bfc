/*
 * Apple billing manager that GL chooses on iPhone, driven by StoreKitManager events and
 * StoreKitBinding calls. Init must run first: it creates the StoreKitManager child object and
 * subscribes to its static events. Each request stores the caller's callbacks in fields and then
 * starts the native call. The matching event handler later forwards the result to whichever
 * callback is stored at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu ("Project/Global/Managers/AppleInApp/iOSAppleInAppManager")]
public class iOSAppleInAppManager : MonoBehaviour, IAppleInAppManager
{
	private const string INAPP_GAMEOBJECT_NAME = "StoreKitManager";
	
	private GameObject					m_InAppObj;
	
	private System.Action<List<StoreKitProduct>>	m_ProductListReceiveCallBack;
	private System.Action<string>					m_ProductListFailCallBack;
	
	private System.Action<StoreKitTransaction>		m_PurchaseSuccessCallBack;
	private System.Action<string>					m_PurchaseCancelCallBack;
	private System.Action<string>					m_PurchaseFailCallBack;
	
	#region IAppleInAppManager
	public void Init()
	{
		m_InAppObj = new GameObject(INAPP_GAMEOBJECT_NAME);
		m_InAppObj.transform.parent = gameObject.transform;
		
		m_InAppObj.AddComponent<StoreKitManager>();
		
		// These events are static, so the handlers attach to the class-wide events, not to the
		// component just added.
		StoreKitManager.productListReceivedEvent += OnProductListReceive;
		StoreKitManager.productListRequestFailedEvent += OnProductListRequestFail;
		
		StoreKitManager.purchaseSuccessfulEvent += OnPurchaseSuccess;
		StoreKitManager.purchaseCancelledEvent += OnPurchaseCancel;
		StoreKitManager.purchaseFailedEvent += OnPurchaseFail;
	}
	
	public bool CanMakePayments()
	{
		return StoreKitBinding.canMakePayments();
	}
	
	public void RequestProductData(string[] productIdentifiers, System.Action<List<StoreKitProduct>> receiveCallBack, 
		System.Action<string> failCallBack)
	{
		// Only one pair of callbacks is kept; a second request made before the first answers
		// replaces them, so both replies go to the newer callbacks.
		m_ProductListReceiveCallBack = receiveCallBack;
		m_ProductListFailCallBack = failCallBack;
		
		StoreKitBinding.requestProductData(productIdentifiers);
	}
	
	public void Purchase(string itemID, int quantity, System.Action<StoreKitTransaction> successCallBack,
		System.Action<string> cancelCallBack, System.Action<string> failCallBack)
	{
		// The same rule holds for purchases: any later purchase event reaches the callbacks from
		// the most recent call.
		m_PurchaseSuccessCallBack = successCallBack;
		m_PurchaseCancelCallBack = cancelCallBack;
		m_PurchaseFailCallBack = failCallBack;
		
		StoreKitBinding.purchaseProduct(itemID, quantity);
	}
	#endregion
	#region Callback Events
	private void OnProductListReceive(List<StoreKitProduct> productList)
	{
		// An event that arrives before any request, or when the stored callback is null, is
		// dropped; the other handlers below follow the same rule.
		if(m_ProductListReceiveCallBack != null)
		{
			m_ProductListReceiveCallBack(productList);
		}
	}
	
	private void OnProductListRequestFail(string error)
	{
		if(m_ProductListFailCallBack != null)
		{
			m_ProductListFailCallBack(error);
		}
	}
	
	private void OnPurchaseSuccess(StoreKitTransaction transaction)
	{
		if(m_PurchaseSuccessCallBack != null)
		{
			m_PurchaseSuccessCallBack(transaction);
		}
	}
	
	private void OnPurchaseCancel(string error)
	{
		if(m_PurchaseCancelCallBack != null)
		{
			m_PurchaseCancelCallBack(error);
		}
	}
	
	private void OnPurchaseFail(string error)
	{
		if(m_PurchaseFailCallBack != null)
		{
			m_PurchaseFailCallBack(error);
		}
	}
	#endregion
}
