// Stand-in for Prime31 Google IAB (Android in-app billing): only init is called; there is no store here.
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init (no Google Play in the stand-in)");
	}
}
