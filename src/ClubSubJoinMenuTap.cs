/*
 * Drives a two-tab bar that switches the club join screen between ClubUIManager's JOIN_COMMON and
 * JOIN_OFFICIAL pages. Each click handler writes the choice into FLAG.club_now_view_official, dims
 * every tab, asks ClubUIManager to load the page, lights the chosen tab and toggles the club
 * search button, which is shown only for the common list. Start starts the delayed highlight
 * coroutine and then selects the official tab in the same call, so the screen opens on the
 * official list. The three arrays are index-parallel: slot 0 is the common tab and slot 1 is the
 * official tab.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

using Raldavik;

public class ClubSubJoinMenuTap : MonoBehaviour {
	
    // Singleton
    public static ClubSubJoinMenuTap instance = null;
    /// <summary>
    /// Only the first instance becomes the singleton. Later instances keep running but cannot be
    /// reached through instance.
    /// </summary>
    private void Awake() {
        if( instance == null ) {
            instance = this;
        }
    }
	
	public UISprite[] UISprite_TapButton = new UISprite[2];
	public UISprite[] UISprite_TapSprite = new UISprite[2];
	
	public UIButton[] UIButton_TapButton = new UIButton[2];
	
	void Start () {
		Debug.Log("ClubSubMenuTap -> Start()");
		StartCoroutine(TopTapButtonBright());
		Click_ClubTap_JoinOfficial();
	}
	
	public void TapReSetting()
	{
		StartCoroutine(TopTapButtonBright());
	}
	
	private IEnumerator TopTapButtonBright()
	{
		// The wait pushes the page check past the code that runs after it is started. From Start,
		// that means the check reads JOIN_OFFICIAL, which Click_ClubTap_JoinOfficial has just set.
		yield return new WaitForSeconds(0.005f);
		
        // This path only lights the sprite and the label. It neither dims the other tab nor
        // changes the button's normalSprite.
        if ( ClubUIManager.instance.GetCurPageID() == ClubUIManager.PageID.JOIN_COMMON )
		{
			UISprite_TapButton[0].spriteName = "shop_sub_on";
			UISprite_TapSprite[0].color = new Color(1,1,1,1);
		}
		if ( ClubUIManager.instance.GetCurPageID() == ClubUIManager.PageID.JOIN_OFFICIAL )
		{
			UISprite_TapButton[1].spriteName = "shop_sub_on";
			UISprite_TapSprite[1].color = new Color(1,1,1,1);
		}
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Resets every tab to the "shop_sub_off" sprite and a 70% alpha label. The loop bound comes
	/// from UISprite_TapButton, so the other two arrays need at least as many elements.
	/// </summary>
	private void ButtonColorClear()
	{
		Debug.Log("ClubSubMenuTap -> ButtonColorClear()");
		
		for(int i=0; i<UISprite_TapButton.Length; ++i)
		{
			UISprite_TapButton[i].spriteName = "shop_sub_off";
			UIButton_TapButton[i].normalSprite = "shop_sub_off";
			UISprite_TapSprite[i].color = new Color(1,1,1,0.7f);
		}
	}
	
	public void Click_ClubTap_JoinCommon( )
	{
		Debug.Log("ClubSubJoinMenuTap -> Click_ClubTap_Home()");
		
        FLAG.club_now_view_official = false;
		ButtonColorClear();
		ClubUIManager.instance.LoadPage( ClubUIManager.PageID.JOIN_COMMON );
		// Setting normalSprite as well keeps the NGUI button from restoring the off sprite when
		// its hover or press state ends.
		UISprite_TapButton[0].spriteName = "shop_sub_on";
		UIButton_TapButton[0].normalSprite = "shop_sub_on";
		UISprite_TapSprite[0].color = new Color(1,1,1,1);
		// The search button is shown for the common list only. The official handler hides it.
		ClubUIManager.instance.ClubSearchButtonDisplay( true );
	}
	
	public void Click_ClubTap_JoinOfficial( )
	{
		Debug.Log("ClubSubJoinMenuTap -> Click_ClubTap_Member()");
		
        // ClubUIButton and ClubUIManager read this flag later. It decides the join-request kind
        // and the official flag passed to the member list.
        FLAG.club_now_view_official = true;
		ButtonColorClear();
		ClubUIManager.instance.LoadPage( ClubUIManager.PageID.JOIN_OFFICIAL );
		UISprite_TapButton[1].spriteName = "shop_sub_on";
		UIButton_TapButton[1].normalSprite = "shop_sub_on";
		UISprite_TapSprite[1].color = new Color(1,1,1,1);
		ClubUIManager.instance.ClubSearchButtonDisplay( false );
	}
}
