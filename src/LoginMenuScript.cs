/*
 * Buttons on the login menu. Weibo login goes straight to NativeManager. Guest login first shows a
 * confirmation popup and, on result 0, requests auth info from the server. SetEnableLogin switches
 * both buttons on or off together, and Start fills the version label.
 */
using UnityEngine;

using DG.Tweening;
using Raldavik;

public class LoginMenuScript : MonoBehaviour {

    public LoginManager loginManager;

    public GameObject objBtnWeiboLogin;
    public GameObject objBtnGuestLogin;

    public UILabel lblGameVersion;

	void Start () {
        // dicIngameMessage[115] is used as a format string, and GAME_DATA.version_display fills
        // its {0}.
        lblGameVersion.text = string.Format(GAME_DATA.dicIngameMessage[115], GAME_DATA.version_display );
	}
	
	void Update () {
	}
    public void ClickWeiboLogin(){
        Debug.Log("ClickWeiboLogin");
        NativeManager.instance.UMSocialWeiboLogin();
    }

    public void ClickGuestLogin(){

        Debug.Log("ClickGuestLogin");
         PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[2], OnGuestLogin);
    }

    public void OnGuestLogin(int res) {
		if (res == 0) {
			NetworkManager.instance.GetAuthInfo();
		}
    }

    public void SetEnableLogin(bool _enable)
    {
        // Both buttons need a UIButton component on their GameObject for this lookup.
        objBtnWeiboLogin.GetComponent<UIButton>().isEnabled = _enable;
        objBtnGuestLogin.GetComponent<UIButton>().isEnabled = _enable;
    }
}
