// Ad settings read by Interstitials and AdmobController: the interstitial networks, the daily
// limit of interstitials and the AdMob unit ids (placeholders).
public static class WebSettings {

	public static string interstitialPrimary = "admob";
	public static string interstitialSecondary = "chartboost";
	public static int interstitialDailyLimit = 5;
	public static string admobBannerAd = "ca-app-pub-0000000000000000/0000000000";
	public static string admobInterAd = "ca-app-pub-0000000000000000/0000000001";
}
