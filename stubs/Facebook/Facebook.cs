// Stand-in for the Facebook Android plugin (a sign-in service, not rebuilt): init logs. Not the plugin.
using UnityEngine;

public static class FacebookAndroid
{
	public static void init(bool printDebugLogs) { Debug.Log("Facebook init"); }
}
