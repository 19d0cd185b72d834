// Stand-in for the PP sign-in SDK (Bonjour): each call is logged; no login view opens, so no sign-in follows.
using UnityEngine;

public static class Bonjour {
	public static void initSDK(int appId, string appKey, bool isLog, int rechargeAmount, bool isCloseRecharge, bool isLongComet,
			bool isOpenRecharge, string closeRechargeMessage, bool isNSlogData, bool isDeviceOrientationLandscapeLeft,
			bool isDeviceOrientationLandscapeRight, bool isDeviceOrientationPortrait, string callbackObject) {
		Debug.Log("Bonjour.initSDK " + appId + " " + callbackObject);
	}
	public static void showLoginView() { Debug.Log("Bonjour.showLoginView"); }

	// 0: not signed in.
	public static int PPLoginState() {
		Debug.Log("Bonjour.PPLoginState");
		return 0;
	}
}
