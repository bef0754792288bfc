// Stand-in for the Tapjoy Unity SDK: accepts the calls; shows no offer wall, there are no tap points to spend.
using UnityEngine;

public class TapjoyPlugin : MonoBehaviour
{
	public static void ShowOffers()
	{
		Debug.Log("TapjoyPlugin: ShowOffers (nothing shown)");
	}

	public static void SpendTapPoints(int points)
	{
		Debug.Log("TapjoyPlugin: SpendTapPoints " + points);
	}
}
