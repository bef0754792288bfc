// Stand-in for Prime31 Vungle (Android): accepts the call, shows no video and rewards nothing.
using UnityEngine;

public static class VungleAndroid
{
	public static void displayIncentivizedAdvert(bool showCloseButton)
	{
		Debug.Log("VungleAndroid: displayIncentivizedAdvert (nothing shown)");
	}
}
