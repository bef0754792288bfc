using UnityEngine;

/// <summary>
/// Android google in app manager.
/// </summary>
[AddComponentMenu("Project/Global/Managers/GoogleInApp/AndroidGoogleInAppManager")]
public class AndroidGoogleInAppManager : MonoBehaviour, IGoogleInAppManager 
{
	/// <summary>
	/// Routes billing calls to an AndroidIAB child object and keeps one pending result callback.
	/// </summary>
	private const string INAPP_GAMEOBJECT_NAME = "AndroidIAB";
	
	private GameObject m_InAppObj;
	private AndroidIAB m_AndroidIAB;
	
	/// <summary>
	/// Only one callback is held. Each Purchase, PurchaseTest or CheckInAppBilled call replaces it,
	/// so a result that arrives after a newer request goes to the newer caller.
	/// </summary>
	private System.Action<string> m_CallBack;
	
	/// <summary>
	/// Init this instance.
	/// </summary>
    public void Init()
	{
		string publicKey = "your public key from the Android developer portal here";
		
		publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		GoogleIAB.init(publicKey);

		m_InAppObj = new GameObject(INAPP_GAMEOBJECT_NAME);
		// Parenting ties the child's lifetime to this manager's GameObject.
		m_InAppObj.transform.parent = gameObject.transform;
		// Init must run before any purchase call, because m_AndroidIAB stays null until this line.
		m_AndroidIAB = m_InAppObj.AddComponent<AndroidIAB>();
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
		m_CallBack = callBack;
		
		m_AndroidIAB.Purchase(itemID, devPayload);
	}
	
	/// <summary>
	/// Purchase the specified devPayload.
	/// </summary>
	/// <param name='devPayload'>
	/// Dev payload.
	/// </param>
	public void PurchaseTest(string devPayload, System.Action<string> callBack)
	{
		m_CallBack = callBack;
		
		// android.test.purchased is Google Play's reserved test product ID, so no real item is
		// bought.
		m_AndroidIAB.Purchase("android.test.purchased", devPayload);
	}
	
	/// <summary>
	/// Checks the in app billed.
	/// </summary>
	/// <returns>
	/// The in app billed.
	/// </returns>
	public bool CheckInAppBilled(System.Action<string> callBack)
	{
		m_CallBack = callBack;
		
		return m_AndroidIAB.CheckInAppBilled();
	}
	
	/// <summary>
	/// Passes a billing result to the most recent caller. If no callback is set, the result is
	/// dropped.
	/// </summary>
	private void AndroidIABCallBack(string resultMsg)
	{
		if(m_CallBack != null)
		{
			m_CallBack(resultMsg);
		}
	}
}
