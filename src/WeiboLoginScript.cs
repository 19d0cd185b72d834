using UnityEngine;

using Raldavik;

/// <summary>
/// The WEIBOLOGIN page, shown while an account signs in: the logo of the account kind, and the
/// Weibo sign-in through NativeManager (whose SDK answers only when the player signs in there).
/// </summary>
public class WeiboLoginScript : MonoBehaviour {
	public UISprite sprLogo;

	/// <summary>
	/// guest_type 1 is a guest account; any other is an SNS account.
	/// </summary>
	public void SetLogo() {
		sprLogo.spriteName = (ACCOUNT_DATA.guest_type == 1) ? "logo_guest" : "logo_weibo";
		sprLogo.MakePixelPerfect();
	}

	public void ClickWeiboLogin() {
		Debug.Log("ClickWeiboLogin");
		NativeManager.instance.UMSocialWeiboLogin();
	}
}
