/*
 * Manages the club page's top tab bar. The home and member clicks dim every tab, load the matching
 * ClubUIManager page and light the clicked tab. The ranking click leaves the club scene by setting
 * FLAG.rank_home_flag and loading the RANK scene. TopTapButtonBright re-syncs the highlight from
 * ClubUIManager's current page after a short delay. ClubUIManager.LoadPage calls it through
 * TapReSetting on the HOME page whenever ClubHome.instance.ThisMyClub is true. SetTopTap shows or
 * hides every TopObject entry together.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

using Raldavik;

public class ClubSubMenuTap : MonoBehaviour {
	
    // Singleton
    public static ClubSubMenuTap instance = null;
    private void Awake() {
        if( instance == null ) {
            instance = this;
        }
    }
    
	public GameObject[] TopObject = new GameObject[3];
	/// <summary>
	/// Index 0 is lit for HOME and index 1 for MEMBER. No code here lights index 2, but
	/// ButtonColorClear dims it along with the others.
	/// </summary>
	public UISprite[] UISprite_TapButton = new UISprite[3];
	public UISprite[] UISprite_TapSprite = new UISprite[3];
	
	public UIButton[] UIButton_TapButton = new UIButton[3];
	
	void Start () {
		Debug.Log("ClubSubMenuTap -> Start()");
		StartCoroutine(TopTapButtonBright());
	}
	
	public void TapReSetting()
	{
		// Any exception raised while starting the coroutine is swallowed, so callers such as
		// ClubUIManager.LoadPage carry on.
		try
		{
		StartCoroutine(TopTapButtonBright());
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// When isMyClub is true, every TopObject entry is activated; when it is false, every entry is
	/// deactivated.
	/// </summary>
	public void SetTopTap( bool isMyClub )
	{
        if (isMyClub )  {
		    Debug.Log("--> ClubUIManager.instance.OthersClub --> FALSE!");
			for(int i=0; i<TopObject.Length; ++i)
			{
				TopObject[i].SetActive( true );
			}
        }
        else {
		    Debug.Log("--> ClubUIManager.instance.OthersClub --> TRUE!");
			for(int i=0; i<TopObject.Length; ++i)
			{
				TopObject[i].SetActive( false );
			}
        }
	}
	
	private IEnumerator TopTapButtonBright()
	{
		yield return new WaitForSeconds(0.005f);
		
		// This version dims all tabs first, so only the tab matching the current page stays lit.
		// On any page other than HOME or MEMBER, every tab ends up dimmed.
		ButtonColorClear();
		if ( ClubUIManager.instance.GetCurPageID() == ClubUIManager.PageID.HOME )
		{
			UISprite_TapButton[0].spriteName = "shop_sub_on";
			UIButton_TapButton[0].normalSprite = "shop_sub_on";
			UISprite_TapSprite[0].color = new Color(1,1,1,1);
		}
		if ( ClubUIManager.instance.GetCurPageID() == ClubUIManager.PageID.MEMBER )
		{
			UISprite_TapButton[1].spriteName = "shop_sub_on";
			UIButton_TapButton[1].normalSprite = "shop_sub_on";
			UISprite_TapSprite[1].color = new Color(1,1,1,1);
		}
	}
	
	void Update () {
	
	}
	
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
	
	public void Click_ClubTap_Home( )
	{
		Debug.Log("ClubSubMenuTap -> Click_ClubTap_Home()");
		
		ButtonColorClear();
		ClubUIManager.instance.LoadPage( ClubUIManager.PageID.HOME );
		UISprite_TapButton[0].spriteName = "shop_sub_on";
		UIButton_TapButton[0].normalSprite = "shop_sub_on";
		
		UISprite_TapSprite[0].color = new Color(1,1,1,1);
	}
	
	public void Click_ClubTap_Member( )
	{
		Debug.Log("ClubSubMenuTap -> Click_ClubTap_Member()");
		
		ButtonColorClear();
		ClubUIManager.instance.LoadPage( ClubUIManager.PageID.MEMBER );
		UISprite_TapButton[1].spriteName = "shop_sub_on";
		UIButton_TapButton[1].normalSprite = "shop_sub_on";
		UISprite_TapSprite[1].color = new Color(1,1,1,1);
	}
	
	public void Click_ClubTap_Ranking( )
	{
		Debug.Log("ClubSubMenuTap -> Click_ClubTap_Ranking()");
		
		ButtonColorClear();
		// The flag is set before the scene load so the value is in place when the RANK scene
		// starts.
		FLAG.rank_home_flag = 3;
		SceneManager.instance.LoadScene(SceneManager.SceneID.RANK);
	}
}
