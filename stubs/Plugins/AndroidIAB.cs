// Stand-in for the AndroidIAB Java billing bridge component. The native side answered by
// UnitySendMessage("AndroidIABCallBack", json) to the manager that owns the bridge's object.
// There is no Google Play here: every purchase is answered unpaid on the next frame
// ({"purchase":0,...}, sent to this object and its parents), and nothing is billed.
using System.Collections;
using UnityEngine;

public class AndroidIAB : MonoBehaviour
{
	private const string CALLBACK_METHOD = "AndroidIABCallBack";
	private const string NOT_PURCHASED = "{\"purchase\":0,\"signeddata\":\"\",\"signature\":\"\"}";

	public void Purchase(string itemID, string devPayload)
	{
		Debug.Log("AndroidIAB: Purchase " + itemID + " (no Google Play in the stand-in: not purchased)");
		StartCoroutine(AnswerNextFrame());
	}

	public bool CheckInAppBilled()
	{
		return false;
	}

	private IEnumerator AnswerNextFrame()
	{
		yield return null;
		for (Transform t = transform; t != null; t = t.parent)
		{
			t.gameObject.SendMessage(CALLBACK_METHOD, NOT_PURCHASED, SendMessageOptions.DontRequireReceiver);
		}
	}
}
