// Stand-in for the UMeng share SDK (Social): each call is logged; nothing is ever authorized, so the
// callbacks are never called.
using UnityEngine;

public static class Social {
	public delegate void AuthDelegate(Platform platform, int stCode, string usid, string token);
	public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

	public static void SetAppKey(string appKey) { Debug.Log("Social.SetAppKey " + appKey); }
	public static void SetWechatAppId(string appId) { Debug.Log("Social.SetWechatAppId " + appId); }

	public static bool IsAuthorized(Platform platform) {
		Debug.Log("Social.IsAuthorized " + platform);
		return false;
	}
	public static void Authorize(Platform platform, AuthDelegate callback) { Debug.Log("Social.Authorize " + platform); }
	public static void DeleteAuthorization(Platform platform, AuthDelegate callback) { Debug.Log("Social.DeleteAuthorization " + platform); }
	public static void DirectShare(Platform platform, string text, string imagePath, ShareDelegate callback) { Debug.Log("Social.DirectShare " + platform + " " + text); }
	public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback) {
		Debug.Log("Social.OpenShareWithImagePath " + text);
	}
}
