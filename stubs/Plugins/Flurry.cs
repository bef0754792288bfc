// Stand-in for Prime31 Flurry (Android): accepts the calls, shows no ad and rewards nothing.
using UnityEngine;

public enum FlurryAdPlacement
{
	BannerTop,
	BannerBottom,
	FullScreen
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
	{
		Debug.Log("FlurryAndroid: onStartSession");
	}

	public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement adSize)
	{
		Debug.Log("FlurryAndroid: fetchAdsForSpace " + adSpace);
	}

	public static void displayAd(string adSpace, FlurryAdPlacement adSize, long timeout)
	{
		Debug.Log("FlurryAndroid: displayAd " + adSpace + " (nothing shown)");
	}
}
