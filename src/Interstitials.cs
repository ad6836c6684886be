using UnityEngine;
using System;


public class Interstitials : MonoBehaviour {

	//networks
	//chartboost
	//admob

	static string primary="";
	static string secondary="";

	//variables
	static bool ready = false;
	static bool chartboostCached = false;
	static bool admobCached = false;

	//daily limit
	static int dailyLimit = 0;

	//singleton
	static Interstitials instance;

	void OnEnable()
	{
		Debug.Log ("InterstitialsEnable");
		AdMobAndroidManager.interstitialReceivedAdEvent += admobReceived;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += admobDidNotReceived;	

	}
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
		name = "Interstitials";
		instance = this;

		primary = WebSettings.interstitialPrimary ;
		secondary =  WebSettings.interstitialSecondary;
				// dailyLimit holds the limit; the count lives in PlayerPrefs, keyed by the UTC date
				// string.
				dailyLimit = WebSettings.interstitialDailyLimit;
		InitNetworks ();
	}

	//cache an ad
	public static void cacheAd() {
		if (!ready) {
			Debug.Log ("cacheReadyDegil");
				return;
				}
			//daily limit
				if (PlayerPrefs.GetInt (DateTime.UtcNow.ToShortDateString (), 0) >= dailyLimit)
					return;
			
				if (primary.Equals("chartboost") || secondary.Equals("chartboost")) {
						if (!chartboostCached) {
								}
						} 
		
				if (primary.Equals("admob") || secondary.Equals("admob")) {
						if (!admobCached) {
								AdMobAndroid.requestInterstital (WebSettings.admobInterAd);
						}
				}
		
		}

		//cache an instance
		void cacheAdInstance()
		{
			cacheAd ();
		}
	//interstitials method, try to show an ad, if not found, call secondary network
	public static void showAd() {
		//check if network initialized
		if (!ready) {
			Debug.Log ("readyDegil");
			return;
		}
		//check daily limit 
		if (PlayerPrefs.GetInt (DateTime.UtcNow.ToShortDateString (), 0) >= dailyLimit )
			return;

		// Set when the primary network had nothing ready, which sends the call to the secondary.
		bool trySecondary = false;
					
			//show an ad with primary network
				if (primary.Equals("chartboost")) {
						if (chartboostCached) {
								chartboostCached = false;
						} else {
								trySecondary = true;
						}
				}

				if (primary.Equals("admob")) {
						// Both the received flag and the plugin's own ready check must hold.
						if (admobCached && AdMobAndroid.isInterstitalReady ()) {
								AdMobAndroid.displayInterstital ();
								admobCached = false;
						} else {
								trySecondary = true;
						}
				}

				//if not found, try to show an ad with secondary network
				if (trySecondary) {
						if (secondary.Equals("chartboost") && chartboostCached) {
								chartboostCached = false;
						}
			
						if (secondary.Equals("admob") && admobCached && AdMobAndroid.isInterstitalReady ()) {
								AdMobAndroid.displayInterstital ();
								admobCached = false;
						}
				}
		
		
		// Counted once per call that passes the limit check, whether or not an ad was displayed.
		PlayerPrefs.SetInt (DateTime.UtcNow.ToShortDateString (), PlayerPrefs.GetInt (DateTime.UtcNow.ToShortDateString (), 0) + 1);
		//cache new ad
		instance.Invoke("cacheAdInstance", 3f);
	}

	//init networks
	static void InitNetworks()
	{
		if (primary.Equals("chartboost") || secondary.Equals("chartboost")) {
			//init chartboost
		}
		// ready must be set before cacheAd, which returns early otherwise.
		ready = true;
		
		cacheAd ();
	}

	//chartboost request callback
	public void chartBoostReceived(string name) {
		Debug.Log ("chartBoostReceived");
		chartboostCached = true;
	}

	//admob request callback

	public void admobReceived()
	{
		Debug.Log ("admobReceived");
		admobCached = true;
	}
	public void admobDidNotReceived(string error)
	{
		Debug.Log ("admobReceived");
		// Clearing the flag lets the next cacheAd request again.
		admobCached = false;
	}
}
