// Stand-in for the AdMob Android plugin (an ad network, not rebuilt): a request fills at once,
// a display is logged and counted. Not the plugin.
using System;
using UnityEngine;

public enum AdMobAndroidAd { MediumRect }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroidManager
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	internal static void Received() { if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent(); }
}

public static class AdMobAndroid
{
	static bool filled;
	/// <summary>Stand-in record: the banner shown, and how many interstitials were displayed.</summary>
	public static bool bannerShown;
	public static int displayed;

	public static void init(string publisherId) { Debug.Log("AdMob init " + publisherId); }
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { bannerShown = true; Debug.Log("AdMob banner " + type + " " + placement); }
	public static void hideBanner(bool hide) { bannerShown = !hide; }
	public static void requestInterstital(string unitId)
	{
		filled = true;
		AdMobAndroidManager.Received();
	}
	public static bool isInterstitalReady() { return filled; }
	public static void displayInterstital()
	{
		filled = false;
		displayed++;
		Debug.Log("AdMob interstitial displayed");
	}
}
