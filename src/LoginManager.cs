/*
 * Switches the login scene between its login menu, Weibo login and new-profile panels. Awake sends
 * the app to the title scene when GAME_DATA.isAuthProcess is false, registers the first instance
 * as the singleton and sets the login menu as the start page. Start hides every panel and loads
 * that page. Each LoadPage hides all panels and shows the page's panel together with the dark
 * panel, placed one depth below it so it draws just behind. The login menu appears only when
 * SYSTEM_CONFIG.guest_login is 1; otherwise the title scene is loaded.
 */
using UnityEngine;

using Raldavik;

public class LoginManager : MonoBehaviour
{
	public enum PageID {
		LOGINMENU = 0,
		WEIBOLOGIN,
        NEWPROFILE,
	}
	
	public GameObject objDarkPanel;
	public GameObject objLoginMenu;
	public GameObject objWeiboLogin;
	public GameObject objSideCI;
    public GameObject objNewProfile;
	
	private PageID pageID;
	private PageID prevPageID;
	
	public bool isNicknameOK;
	
	
    // Singleton
    public static LoginManager instance = null;
	
	private void Awake() {

        // Execution continues after LoadLevel, so the singleton and the start page are still set
        // in this call.
        if (!Raldavik.GAME_DATA.isAuthProcess)
        {
            UnityEngine.Debug.Log("Debug : Login to Title");
            UnityEngine.Application.LoadLevel( (int)SceneManager.SceneID.TITLE );
        }

        if( instance == null )
        {
            instance = this;
        }

        // Only the start page is chosen here. Start does the actual load after Clear.
        pageID = LoginManager.PageID.LOGINMENU;
        prevPageID = prevPageID;
	}
	
	private void Start () {
		LoadResource();
		Clear();
        LoadPage(pageID);
	}
	
	private void Update () {
	}
	
	private void LoadResource() {
	}
	
	private void Clear()
	{
		NGUITools.SetActive(objDarkPanel, false);
		NGUITools.SetActive(objSideCI, false);
		NGUITools.SetActive(objLoginMenu, false);
		NGUITools.SetActive(objWeiboLogin, false);
        NGUITools.SetActive(objNewProfile, false);		
    }
	
	public PageID GetCurPageID() {
		return pageID;
	}
	
	public void LoadPage(PageID id) {
		Debug.Log( string.Format("LoadPage : {0} -> {1}", pageID, id) );
		
		prevPageID = pageID;
		pageID = id;
		
		switch(pageID)
		{
			case PageID.LOGINMENU:
			{
				Clear();
                if (SYSTEM_CONFIG.guest_login == 1) {
					NGUITools.SetActive(objLoginMenu, true);
					NGUITools.SetActive(objDarkPanel, true);
					// The dark panel sits one depth below the shown panel. For example, a login
					// menu at depth 10 puts the dark panel at 9, drawn beneath it.
					objDarkPanel.GetComponent<UIPanel>().depth = objLoginMenu.GetComponent<UIPanel>().depth-1;
				}else{
                    SceneManager.instance.LoadScene(SceneManager.SceneID.TITLE);
                }
                break;
            }
			case PageID.WEIBOLOGIN:
			{
				Clear();
				NGUITools.SetActive(objWeiboLogin, true);
				NGUITools.SetActive(objDarkPanel, true);
				// SetLogo is called every time the Weibo page opens, not only the first time.
				objWeiboLogin.GetComponent<WeiboLoginScript>().SetLogo();
				objDarkPanel.GetComponent<UIPanel>().depth = objWeiboLogin.GetComponent<UIPanel>().depth-1;
				break;
			}
			case PageID.NEWPROFILE:
			{
				
				Clear();
				NGUITools.SetActive(objNewProfile, true);
				NGUITools.SetActive(objDarkPanel, true);
				objDarkPanel.GetComponent<UIPanel>().depth = objNewProfile.GetComponent<UIPanel>().depth-1;
				break;
			}
		}
	}

	public class NewProfileInfo
	{
		private string id;
		private string nickname;
		
	}
}
