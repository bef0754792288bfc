// Stand-in for the AndroidIAB Java billing bridge component. The native side answered by
// UnitySendMessage("AndroidIABCallBack", json) to the manager that owns the bridge's object.
// There is no Google Play here: every purchase is answered unpaid on the next frame
// ({"purchase":0,...}, sent to this object and its parents), and nothing is billed.
using System.Collections.Generic;
using UnityEngine;

public class AndroidIAB : MonoBehaviour
{
	private const string CALLBACK_METHOD = "AndroidIABCallBack";
	private const string NOT_PURCHASED = "{\"purchase\":0,\"signeddata\":\"\",\"signature\":\"\"}";

	private readonly List<string> m_Pending = new List<string>();

	public void Purchase(string itemID, string devPayload)
	{
		Debug.Log("AndroidIAB: Purchase " + itemID + " (no Google Play in the stand-in: not purchased)");
		m_Pending.Add(NOT_PURCHASED);
	}

	public bool CheckInAppBilled()
	{
		return false;
	}

	private void Update()
	{
		if (m_Pending.Count == 0)
		{
			return;
		}
		List<string> answers = new List<string>(m_Pending);
		m_Pending.Clear();
		foreach (string answer in answers)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				t.gameObject.SendMessage(CALLBACK_METHOD, answer, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
