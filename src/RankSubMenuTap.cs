/*
 * Highlights the ranking screen's five top tabs and toggles four fixed objects by club membership
 * and friend count. Each click handler resets every tab to a dimmed off look through
 * ButtonColorClear, asks RankUIManager to load a page, and lights its own tab at once.
 * ButtonColorClear also starts TopTapButtonBright, which after 0.1 seconds lights the tab matching
 * the current page ID and picks AbleObject 0 or 1. Start runs that coroutine and ButtonColorClear,
 * so two delayed passes run at startup.
 */
using UnityEngine;
using System.Collections;

using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class RankSubMenuTap : MonoBehaviour
{
	/// <summary>
	/// Set once in Awake when club_id is 0 or below and never reset. TopTapButtonBright reads it to
	/// choose between AbleObject 0 and 1.
	/// </summary>
	private bool ClubIsDisable;
	
	/// <summary>
	/// Indexed by tab, 0 to 4 in click order. ButtonColorClear loops over UIButton_TapButton's
	/// length, so UISprite_TapButton must be at least as long.
	/// </summary>
	public UIButton[] UIButton_TapButton = new UIButton[5];
	public UISprite[] UISprite_TapButton = new UISprite[5];
	
	/// <summary>
	/// Objects 0 and 1 are paired by club membership and objects 2 and 3 by friend count. Awake
	/// sets an initial state that the later passes overwrite.
	/// </summary>
	public GameObject[] AbleObject = new GameObject[4];
	public static RankSubMenuTap instance = null;
	
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		AbleObject[0].SetActive(true);
		AbleObject[1].SetActive(true);
		AbleObject[2].SetActive(false);
		AbleObject[3].SetActive(false);
		
		if (Raldavik.GAME_DATA.club_id <= 0)
		{
			ClubIsDisable = true;
		}
	}
	
	private void Start ()
	{
		Debug.Log("ClubSubMenuTap -> Start()");
		StartCoroutine(TopTapButtonBright());
		
		ButtonColorClear();
	}
	
	/// <summary>
	/// Compares only against FRIEND, NEAR, VSCLUB, INCLUB and TOTAL, so a page such as NEAR_2
	/// lights no tab here. In that case only the click handler's immediate highlight shows.
	/// </summary>
	private IEnumerator TopTapButtonBright()
	{
		yield return new WaitForSeconds(0.1f);
		
		if(RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.FRIEND)
		{
			UIButton_TapButton[0].normalSprite = "shop_sub_on";
			UISprite_TapButton[0].color = new Color(1f,1f,1f,1f);
		}
		if(RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.NEAR)
		{
			UIButton_TapButton[1].normalSprite = "shop_sub_on";
			UISprite_TapButton[1].color = new Color(1f,1f,1f,1f);
		}
		if(RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.VSCLUB)
		{
			UIButton_TapButton[2].normalSprite = "shop_sub_on";
			UISprite_TapButton[2].color = new Color(1f,1f,1f,1f);
		}
		if(RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.INCLUB)
		{
			UIButton_TapButton[3].normalSprite = "shop_sub_on";
			UISprite_TapButton[3].color = new Color(1f,1f,1f,1f);
		}
		if(RankUIManager.instance.GetCurPageID() == RankUIManager.PageID.TOTAL)
		{
			UIButton_TapButton[4].normalSprite = "shop_sub_on";
			UISprite_TapButton[4].color = new Color(1f,1f,1f,1f);
		}
		
		if (ClubIsDisable)
		{
			AbleObject[0].SetActive(false);
			AbleObject[1].SetActive(true);
		}
		else
		{
			AbleObject[0].SetActive(true);
			AbleObject[1].SetActive(false);
		}
	}
	
	
	
	private void Update ()
	{
		
	}
	
	/// <summary>
	/// A friend_count of exactly 0 shows object 3 instead of 2. Every tab is reset to
	/// "shop_sub_off" at 0.7 alpha, and each call starts a new delayed highlight pass.
	/// </summary>
	public void ButtonColorClear()
	{
		if (Raldavik.GAME_DATA.friend_count == 0)
		{
			AbleObject[2].SetActive(false);
			AbleObject[3].SetActive(true);
		}
		else
		{
			AbleObject[2].SetActive(true);
			AbleObject[3].SetActive(false);
		}
		
		Debug.Log("RankSubMenuTap -> ButtonColorClear()");		
		for(int i = 0; i < UIButton_TapButton.Length; i++)
		{
			UIButton_TapButton[i].normalSprite = "shop_sub_off";
			UISprite_TapButton[i].color = new Color(1f,1f,1f,0.7f);
		}
		
		StartCoroutine(TopTapButtonBright());
	}
	
	public void Click_ClubTap_FriendRank()
	{
		Debug.Log("RankSubMenuTap -> Click_ClubTap_FriendRank()");
		// The reset must come before the highlight below, or it would dim the tab just lit.
		ButtonColorClear();
		RankUIManager.instance.LoadPage(RankUIManager.PageID.FRIEND);
		
		UIButton_TapButton[0].normalSprite = "shop_sub_on";
		UISprite_TapButton[0].color = new Color(1f,1f,1f,1f);
	}
	
	public void Click_ClubTap_NearUser()
	{
		Debug.Log("RankSubMenuTap -> Click_ClubTap_NearUser()");
		
		// Treats a latitude and longitude both zero as no location and shows a message instead of
		// opening the page.
		if (Raldavik.GAME_DATA.latitude == 0 && Raldavik.GAME_DATA.longitude == 0)
		{
			PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[131]);
			return;
		}
		ButtonColorClear();
		// Gender 1 loads NEAR_2 and any other value loads NEAR. Both light tab 1 directly, since
		// the delayed pass ignores NEAR_2.
		if(Raldavik.GAME_DATA.gender == 1)
		{
			RankUIManager.instance.LoadPage(RankUIManager.PageID.NEAR_2);
			UIButton_TapButton[1].normalSprite = "shop_sub_on";
			UISprite_TapButton[1].color = new Color(1f,1f,1f,1f);
		}
		else
		{
			RankUIManager.instance.LoadPage(RankUIManager.PageID.NEAR);
			UIButton_TapButton[1].normalSprite = "shop_sub_on";
			UISprite_TapButton[1].color = new Color(1f,1f,1f,1f);
		}
	}
	
	public void Click_ClubTap_VsClub()
	{
		Debug.Log("RankSubMenuTap -> Click_ClubTap_VsClub()");
		ButtonColorClear();
		RankUIManager.instance.LoadPage(RankUIManager.PageID.VSCLUB);
		
		UIButton_TapButton[2].normalSprite = "shop_sub_on";
		UISprite_TapButton[2].color = new Color(1f,1f,1f,1f);
	}
	
	public void Click_ClubTap_InClub()
	{
		Debug.Log("RankSubMenuTap -> Click_ClubTap_InClub()");
		ButtonColorClear();
		RankUIManager.instance.LoadPage(RankUIManager.PageID.INCLUB);
		
		UIButton_TapButton[3].normalSprite = "shop_sub_on";
		UISprite_TapButton[3].color = new Color(1f,1f,1f,1f);
	}
	
	public void Click_ClubTap_TotalRank()
	{
		Debug.Log("RankSubMenuTap -> Click_ClubTap_TotalRank()");
		ButtonColorClear();
		RankUIManager.instance.LoadPage(RankUIManager.PageID.TOTAL);
		
		UIButton_TapButton[4].normalSprite = "shop_sub_on";
		UISprite_TapButton[4].color = new Color(1f,1f,1f,1f);
	}	

	
	/// <summary>
	/// Opens the guide only when a PopupMenuScript instance exists; otherwise the click does
	/// nothing.
	/// </summary>
	public void Click_RankGuide()
	{		
		if (PopupMenuScript.instance != null)
			PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.RANK_GUIDE);
	}
}
