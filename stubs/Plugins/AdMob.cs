// Stand-in for Prime31 AdMob (Android): accepts the calls, shows no banner.
using UnityEngine;

public enum AdMobAndroidAd
{
	phone,
	tablet,
	smartBanner
}

public enum AdMobAdPlacement
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}

public static class AdMobAndroid
{
	public static void init(string publisherId)
	{
		Debug.Log("AdMobAndroid: init");
	}

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log("AdMobAndroid: createBanner " + type + " " + placement + " (nothing shown)");
	}

	public static void refreshAd()
	{
		Debug.Log("AdMobAndroid: refreshAd");
	}
}
