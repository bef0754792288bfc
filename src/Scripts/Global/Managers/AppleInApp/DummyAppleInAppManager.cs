using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu ("Project/Global/Managers/AppleInApp/DummyAppleInAppManager")]
public class DummyAppleInAppManager : MonoBehaviour, IAppleInAppManager
{
	/// <summary>
	/// Seconds that each reply coroutine in this class waits before invoking its callback.
	/// </summary>
	private const float RESPONSE_DELAY_TIME = 0.8f;

	// A billing stand-in answers unpaid; only a test's own call sets this.
	public static bool TestPaid = false;
	
	#region IAppleInAppManager
	public void Init()
	{
		GL.Inst.DebugLog("DummyAppleInAppManager::Init()");
	}

	/// <summary>
	/// Always reports that payments are allowed.
	/// </summary>
	public bool CanMakePayments()
	{
		GL.Inst.DebugLog("DummyAppleInAppManager::CanMakePayments()");

		return true;
	}
	
	public void RequestProductData(string[] productIdentifiers, System.Action<List<StoreKitProduct>> receiveCallBack, 
		System.Action<string> failCallBack)
	{
		// productIdentifiers must not be null, since its Length is read here for the log.
		GL.Inst.DebugLog("DummyAppleInAppManager::RequestProductData(" + productIdentifiers.Length + ")");

		List<StoreKitProduct> dummyResult = new List<StoreKitProduct>();
		StoreKitProduct newProduct = null;
		
		// Each product carries only its identifier and the rest of its fields keep their defaults;
		// a duplicate identifier produces a duplicate entry.
		foreach(string productIdentifier in productIdentifiers)
		{
			newProduct = new StoreKitProduct();
			newProduct.productIdentifier = productIdentifier;
			
			dummyResult.Add(newProduct);
		}
		
		// The receive callback runs 0.8 seconds later from a coroutine, which needs this
		// component's GameObject to stay active; the callback is invoked without a null check, so
		// it must not be null.
		StartCoroutine(DoProductListReceiveCallBack(receiveCallBack, dummyResult));
	}
	
	private IEnumerator DoProductListReceiveCallBack(System.Action<List<StoreKitProduct>> callBack, 
		List<StoreKitProduct> param)
	{
		// Deactivating the GameObject before the delay ends stops the coroutine, and the reply is
		// never delivered.
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		
		callBack(param);
	}
	
	private IEnumerator DoProductListFailCallBack(System.Action<string> callBack, string param)
	{
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		
		callBack(param);
	}
	
	public void Purchase(string itemID, int quantity, System.Action<StoreKitTransaction> successCallBack,
		System.Action<string> cancelCallBack, System.Action<string> failCallBack)
	{
		GL.Inst.DebugLog("DummyAppleInAppManager::Purchase(" +  itemID + ", " + quantity + ")");

		// The early return ensures each call schedules exactly one reply, either the failure or
		// the success.
		if(TestPaid == false)
		{
			StartCoroutine(DoOtherCallBack(failCallBack, "unpaid"));
			return;
		}

		// The successful transaction echoes itemID and quantity.
		StoreKitTransaction dummyResult = GetDummyTransaction(itemID, quantity);

		StartCoroutine(DoSuccessCallBack(successCallBack, dummyResult));
	}
	
	private IEnumerator DoSuccessCallBack(System.Action<StoreKitTransaction> callBack, StoreKitTransaction param)
	{
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		
		callBack(param);
	}
	
	/// <summary>
	/// Used for any reply that carries a string; Purchase uses it for the "unpaid" failure.
	/// </summary>
	private IEnumerator DoOtherCallBack(System.Action<string> callBack, string param)
	{
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		
		callBack(param);
	}
	#endregion
	
	#region Private Methods
	/// <summary>
	/// Every purchase gets the same fixed transaction identifier and receipt string; only
	/// productIdentifier and quantity vary with the call.
	/// </summary>
	private StoreKitTransaction GetDummyTransaction(string itemID, int quantity)
	{
		StoreKitTransaction result = new StoreKitTransaction();
		
		result.productIdentifier = itemID;
		result.transactionIdentifier = "1000000061231559";
		result.quantity = quantity;
		result.base64EncodedTransactionReceipt = "ewoJInNpZ25hdHVyZSIgPSAiQWg5QUdLRGtuN0FhSHIvMmNmUFhvRG55Ukc0dGZieklCQU1oNllwZ3dUVEU0a1hrdC9ZenRQVjM2RDMxMDVJZ1V5clJEczE5ZlRvbFI0L2s5WjloSlMxWUI5TTY0QkdZRE1TZVlNdHFqdFVDMVNDY3BRYkRtWFZhSHFGTktVam5kblNOUXJWa0xQd21aV3RkUlduSjVKYmJrdkVjOFFRU2pKSm1FOU55SjZXcEFBQURWekNDQTFNd2dnSTdvQU1DQVFJQ0NHVVVrVTNaV0FTMU1BMEdDU3FHU0liM0RRRUJCUVVBTUg4eEN6QUpCZ05WQkFZVEFsVlRNUk13RVFZRFZRUUtEQXBCY0hCc1pTQkpibU11TVNZd0pBWURWUVFMREIxQmNIQnNaU0JEWlhKMGFXWnBZMkYwYVc5dUlFRjFkR2h2Y21sMGVURXpNREVHQTFVRUF3d3FRWEJ3YkdVZ2FWUjFibVZ6SUZOMGIzSmxJRU5sY25ScFptbGpZWFJwYjI0Z1FYVjBhRzl5YVhSNU1CNFhEVEE1TURZeE5USXlNRFUxTmxvWERURTBNRFl4TkRJeU1EVTFObG93WkRFak1DRUdBMVVFQXd3YVVIVnlZMmhoYzJWU1pXTmxhWEIwUTJWeWRHbG1hV05oZEdVeEd6QVpCZ05WQkFzTUVrRndjR3hsSUdsVWRXNWxjeUJUZEc5eVpURVRNQkVHQTFVRUNnd0tRWEJ3YkdVZ1NXNWpMakVMTUFrR0ExVUVCaE1DVlZNd2daOHdEUVlKS29aSWh2Y05BUUVCQlFBRGdZMEFNSUdKQW9HQkFNclJqRjJjdDRJclNkaVRDaGFJMGc4cHd2L2NtSHM4cC9Sd1YvcnQvOTFYS1ZoTmw0WElCaW1LalFRTmZnSHNEczZ5anUrK0RyS0pFN3VLc3BoTWRkS1lmRkU1ckdYc0FkQkVqQndSSXhleFRldngzSExFRkdBdDFtb0t4NTA5ZGh4dGlJZERnSnYyWWFWczQ5QjB1SnZOZHk2U01xTk5MSHNETHpEUzlvWkhBZ01CQUFHamNqQndNQXdHQTFVZEV3RUIvd1FDTUFBd0h3WURWUjBqQkJnd0ZvQVVOaDNvNHAyQzBnRVl0VEpyRHRkREM1RllRem93RGdZRFZSMFBBUUgvQkFRREFnZUFNQjBHQTFVZERnUVdCQlNwZzRQeUdVakZQaEpYQ0JUTXphTittVjhrOVRBUUJnb3Foa2lHOTJOa0JnVUJCQUlGQURBTkJna3Foa2lHOXcwQkFRVUZBQU9DQVFFQUVhU2JQanRtTjRDL0lCM1FFcEszMlJ4YWNDRFhkVlhBZVZSZVM1RmFaeGMrdDg4cFFQOTNCaUF4dmRXLzNlVFNNR1k1RmJlQVlMM2V0cVA1Z204d3JGb2pYMGlreVZSU3RRKy9BUTBLRWp0cUIwN2tMczlRVWU4Y3pSOFVHZmRNMUV1bVYvVWd2RGQ0TndOWXhMUU1nNFdUUWZna1FRVnk4R1had1ZIZ2JFL1VDNlk3MDUzcEdYQms1MU5QTTN3b3hoZDNnU1JMdlhqK2xvSHNTdGNURXFlOXBCRHBtRzUrc2s0dHcrR0szR01lRU41LytlMVFUOW5wL0tsMW5qK2FCdzdDMHhzeTBiRm5hQWQxY1NTNnhkb3J5L0NVdk02Z3RLc21uT09kcVRlc2JwMGJzOHNuNldxczBDOWRnY3hSSHVPTVoydG04bnBMVW03YXJnT1N6UT09IjsKCSJwdXJjaGFzZS1pbmZvIiA9ICJld29KSW05eWFXZHBibUZzTFhCMWNtTm9ZWE5sTFdSaGRHVXRjSE4wSWlBOUlDSXlNREV6TFRBeExUQTNJREF4T2pNME9qUTVJRUZ0WlhKcFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkluVnVhWEYxWlMxcFpHVnVkR2xtYVdWeUlpQTlJQ0k0WkRjMVl6azVOakprWWpSalltRmtOREZtTUdaak5UazRaVGxsTmprMllUVTBNRFJrTWpBeklqc0tDU0p2Y21sbmFXNWhiQzEwY21GdWMyRmpkR2x2YmkxcFpDSWdQU0FpTVRBd01EQXdNREEyTVRJek1UVTFPU0k3Q2draVluWnljeUlnUFNBaU1TNHdMak1pT3dvSkluUnlZVzV6WVdOMGFXOXVMV2xrSWlBOUlDSXhNREF3TURBd01EWXhNak14TlRVNUlqc0tDU0p4ZFdGdWRHbDBlU0lnUFNBaU1TSTdDZ2tpYjNKcFoybHVZV3d0Y0hWeVkyaGhjMlV0WkdGMFpTMXRjeUlnUFNBaU1UTTFOelUxTVRJNE9USTFPQ0k3Q2draWNISnZaSFZqZEMxcFpDSWdQU0FpWTJodlkyOHdNU0k3Q2draWFYUmxiUzFwWkNJZ1BTQWlOVGt3T1RrM01EZ3dJanNLQ1NKaWFXUWlJRDBnSW1OdmJTNXRiMkpwWTJ4bExtTm9iMk52SWpzS0NTSndkWEpqYUdGelpTMWtZWFJsTFcxeklpQTlJQ0l4TXpVM05UVXhNamc1TWpVNElqc0tDU0p3ZFhKamFHRnpaUzFrWVhSbElpQTlJQ0l5TURFekxUQXhMVEEzSURBNU9qTTBPalE1SUVWMFl5OUhUVlFpT3dvSkluQjFjbU5vWVhObExXUmhkR1V0Y0hOMElpQTlJQ0l5TURFekxUQXhMVEEzSURBeE9qTTBPalE1SUVGdFpYSnBZMkV2VEc5elgwRnVaMlZzWlhNaU93b0pJbTl5YVdkcGJtRnNMWEIxY21Ob1lYTmxMV1JoZEdVaUlEMGdJakl3TVRNdE1ERXRNRGNnTURrNk16UTZORGtnUlhSakwwZE5WQ0k3Q24wPSI7CgkiZW52aXJvbm1lbnQiID0gIlNhbmRib3giOwoJInBvZCIgPSAiMTAwIjsKCSJzaWduaW5nLXN0YXR1cyIgPSAiMCI7Cn0=";

		return result;
	}
	#endregion
}
