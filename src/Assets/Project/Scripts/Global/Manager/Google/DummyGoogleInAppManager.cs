using UnityEngine;
using System.Collections;

/// <summary>
/// Dummy google in app manager.
/// </summary>
[AddComponentMenu("Project/Global/Managers/GoogleInApp/DummyGoogleInAppManager")]
public class DummyGoogleInAppManager : MonoBehaviour, IGoogleInAppManager 
{
	/// <summary>
	/// Purchase replies arrive 0.8 s after the call, so callers must not expect them synchronously.
	/// </summary>
	private const float RESPONSE_DELAY_TIME = 0.8f;

	// A billing stand-in answers unpaid; only a test's own call sets this.
	public static bool TestPaid = false;
	
	/// <summary>
	/// Init this instance.
	/// </summary>
    public void Init()
	{
		GL.Inst.DebugLog("DummyGoogleInAppManager::Init()");
    }
	
	/// <summary>
	/// Purchase the specified itemID and devPayload.
	/// </summary>
	/// <param name='itemID'>
	/// Item I.
	/// </param>
	/// <param name='devPayload'>
	/// Dev payload.
	/// </param>
	public void Purchase(string itemID, string devPayload, System.Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyGoogleInAppManager::Purchase(" + itemID + ", " + devPayload + ")");
		
		string callBackData = GetPurchaseCallBackData(itemID, devPayload);
		StartCoroutine(DoCallBack(callBack, callBackData));
	}
	
	/// <summary>
	/// Purchase the specified devPayload.
	/// </summary>
	/// <param name='devPayload'>
	/// Dev payload.
	/// </param>
	public void PurchaseTest(string devPayload, System.Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyGoogleInAppManager::PurchaseTest(" + devPayload + ")");
		
		string callBackData = GetPurchaseCallBackData("android.test.purchased", devPayload);
		StartCoroutine(DoCallBack(callBack, callBackData));
	}
	
	/// <summary>
	/// Checks the in app billed.
	/// </summary>
	/// <returns>
	/// The in app billed.
	/// </returns>
	public bool CheckInAppBilled(System.Action<string> callBack)
	{
		GL.Inst.DebugLog("DummyGoogleInAppManager::CheckInAppBilled()");
		
		// Always reports not billed and never invokes callBack.
		return false;
	}
	
	/// <summary>
	/// Builds the outer JSON from three fields. purchase is 1 only while TestPaid is set, otherwise
	/// 0. signeddata holds the order JSON as an escaped string. signature is fixed text.
	/// </summary>
	private string GetPurchaseCallBackData(string itemID, string devPayload)
	{
		string plainData = "{\"nonce\":1836535032137741465,";
		plainData += "\"orders\":[{\"notificationId\":\"android.test.purchased\",";
		plainData += "\"orderId\":\"12999556515565155651.5565135565155651\",";
		plainData += "\"packageName\":\"com.Solvilor.ChocoDozer\",";
		// itemID and devPayload are inserted unescaped, so they must not contain quotes or
		// backslashes.
		plainData += "\"productId\":\"" + itemID + "\",";
		plainData += "\"developerPayload\":\"" + devPayload + "\",";
		plainData += "\"purchaseTime\":1290114783411,";
		plainData += "\"purchaseState\":0,";
		plainData += "\"purchaseToken\":\"rojeslcdyyiapnqcynkjyyjh\"}]}";
		
		string callBackData = string.Empty;
		callBackData += "{\"purchase\":" + (TestPaid ? 1 : 0) + ",\"signeddata\":\"";
		// Escapes each quote so the inner JSON stays one string value. For example, {"nonce":
		// becomes {\"nonce\":. Backslashes are left as they are.
		callBackData += plainData.Replace("\"", "\\\"");
		callBackData += "\",\"signature\":\"testsignature\"}";
		
		return callBackData;
	}
	
	/// <summary>
	/// callBack must be non-null because it is invoked without a check. If this component is
	/// destroyed or its GameObject deactivated before the delay ends, the coroutine stops and no
	/// reply arrives.
	/// </summary>
	private IEnumerator DoCallBack(System.Action<string> callBack, string param)
	{
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		
		callBack(param);
	}
}
