/*
 * Static bridge to a Java analytics class on Android, reached through AndroidJavaClass. init
 * creates the class handle and must run first. Each tracking method checks the handle for null, so
 * calls made before init are silently dropped.
 */
using UnityEngine;

public class GoogleAnalytics
{
	public static AndroidJavaClass analytics;
	
	// Use this for initialization
	public static void init ()
	{
		// The Java class must be present in the Android build for this lookup to succeed.
		analytics = new AndroidJavaClass("googleanalytics.mobile.MobileAnalytics");
		analytics.CallStatic("init", "UA-XXXXXXXX-X");
	}
	
	/// <summary>
	/// Reports the scene currently loaded as the screen name.
	/// </summary>
	public static void trackScene()
	{
		if(analytics != null)
			analytics.CallStatic("trackScreen", Application.loadedLevelName);	
	}
	public static void trackScene(string scene)
	{
		if(analytics != null)
			analytics.CallStatic("trackScreen", scene);	
	}
	public static void trackButton(string buttonName)
	{
		if(analytics != null)
			analytics.CallStatic("trackButton", buttonName);	
	}	
	public static void dispatchHits()
	{
		if(analytics != null)
			analytics.CallStatic("dispatchHits");	
	}	
	/// <summary>
	/// Arguments are forwarded in this order and with these types, so they must match the Java
	/// static method's signature.
	/// </summary>
	public static void trackPurchase(string itemName, string sku, string transactionId, double price, string currency)
	{
		if(analytics != null)
			analytics.CallStatic("trackPurchase", itemName, sku, transactionId, price, currency);	
	}
	
	public static void trackEventWithMetric( string category, string action, int index, int metric)
	{
		if(analytics != null)
			analytics.CallStatic("trackEventWithMetric", category, action, index, metric);	
	}
	
	public static void trackEventWithDimension( string category, string action, int index, string dimension)
	{
		if(analytics != null)
			analytics.CallStatic("trackEventWithDimension", category, action, index, dimension);	
	}
	
	/// <summary>
	/// The two trackEvent overloads differ only in passing a label, and each maps to a Java method
	/// of the same name with a matching argument count.
	/// </summary>
	public static void trackEvent( string category, string action)
	{
		if(analytics != null)
			analytics.CallStatic("trackEvent", category, action);		
	}
	
	public static void trackEvent( string category, string action, string label)
	{
		if(analytics != null)
			analytics.CallStatic("trackEvent", category, action, label);		
	}
	
}
