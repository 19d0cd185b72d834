/*
 * Drives the shared submenu bar: the subtitle sprite and which sub panels are visible for the
 * current scene and page, plus the tab buttons of the shop and message screens. Awake builds tabs
 * only in the MAIN or MESSAGE scene, naming each tab by its index so ClickSubmenuButton can parse
 * the name back into a shop tab or message page. UpdateSubtitle hides the sub panels through Clear
 * and then turns on the ones matching the current page, so each call reflects only that page.
 * SelectSubmenuTab switches a tab from code by the same index.
 */
using UnityEngine;

public class SubMenuScript : MonoBehaviour {

	public GameObject objSubtitle;
	public GameObject objMusicList;
	public GameObject objMusicFreePass;
	public GameObject objShop;
	public GameObject objMessage;
	public GameObject objMessageNewChat;
	public GameObject objMessageNewPost;
	public GameObject objGridShop;
	public GameObject objTrunk;
	public GameObject objFirstPayButton;
	
	public GameObject objClubTopSubMenu;
	public GameObject objClubJoinSubMenu;
	
	public GameObject objRankTopSubMenu;
	
	public GameObject objGridMessage;
	
	private GameObject objShopTabButton;
	private GameObject objMessageTabButton;
	/// <summary>
	/// Shop tab sprites in tab order; each entry's index is also the tab's name and the value
	/// passed to ShopScript.ShowItemList.
	/// </summary>
	private string[] strShopTabName = {"diamond", "point", "siri", "musicpoint", "package", "gacha", "etc"};
	
	/// <summary>
	/// Message tab sprites in tab order; each index is cast to MessageUIManager.PageID on click, so
	/// this order has to match that enum's values.
	/// </summary>
	private string[] strMessageTabName = { "friend_list", "talk_list", "postbox" };

	public static SubMenuScript instance = null;
	
	void Awake()
	{
		// Only the first instance is stored in the static field. Each tab prefab is loaded only in
		// the scene that uses it, and other scenes build no tabs.
		if(instance==null) instance = this;		
		if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.MAIN)
		{
			objShopTabButton = Resources.Load("prefabs/ShopTabButton") as GameObject;
			CreateShopMenu();
		}
		else if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.MESSAGE)
		{
			objMessageTabButton = Resources.Load("prefabs/MessageTabButton") as GameObject;
			CreateMessageMenu();
		}
	}

	void Start() {
	}

	void Update() {
	}

	void CreateShopMenu()
	{
		Debug.Log("CreateShopMenu");
		
		// The first-payment button shows only while first_payment_check is positive;
		// UpdateSubtitle repeats this check on the shop page.
		if(Raldavik.GAME_DATA.first_payment_check>0)
		{
			NGUITools.SetActive(objFirstPayButton, true);
		} else {
			NGUITools.SetActive(objFirstPayButton, false);
		}
		
		//탭 생성
		for(int i=0 ; i<7 ; i++)
		{
	        // A null instance ends the method early, before the grid is repositioned.
	        GameObject tab = (GameObject)Instantiate(objShopTabButton);
        	if(tab==null)
			{
				return;
			}
			tab.layer = objGridShop.layer;
			tab.name = i.ToString();
			// Group 11 makes the shop tabs exclusive: turning one on turns the others in the group
			// off.
			tab.GetComponent<UIToggle>().group = 11;
			
			UISprite tabTitle = tab.transform.FindChild("SpriteTitle").GetComponent<UISprite>();
			tabTitle.spriteName = strShopTabName[i];
			tabTitle.MakePixelPerfect();
			
			// AddChild parents the tab to the grid; position and scale are then reset so the grid
			// layout alone places it.
			objGridShop.GetComponent<UIGrid>().AddChild(tab.transform);
			tab.transform.localPosition = new Vector3(0, 0, 0);
			tab.transform.localScale = new Vector3(1, 1, 1);
			
			// Each tab passes itself as the argument of ClickSubmenuButton, which reads its name
			// to get the index.
			EventDelegate onClick = new EventDelegate();
			onClick.Set(this, "ClickSubmenuButton");
			onClick.parameters[0].obj = tab.gameObject;
			tab.GetComponent<UIButton>().onClick.Add(onClick);
			
			// The PACKAGE and GACHA tabs are taken out of the toggle group, switched off, disabled
			// and moved under objTrunk, so the grid lays out only the other five.
			if(i==(int)ShopUIManager.TabID.PACKAGE || i==(int)ShopUIManager.TabID.GACHA)
			{
				tab.GetComponent<UIToggle>().group = 0;
				tab.GetComponent<UIToggle>().value = false;
				tab.GetComponent<UIToggle>().enabled = false;
				tab.GetComponent<UIButton>().isEnabled = false;
				tab.transform.parent = objTrunk.transform;
			}
		}
		objGridShop.GetComponent<UIGrid>().Reposition();

	}

	void CreateMessageMenu()
	{
		Debug.Log("CreateMessageMenu");
		
		for(int i=0 ; i<3 ; i++)
		{
	        GameObject tab = (GameObject)Instantiate(objMessageTabButton);
        	if(tab==null)
			{
				return;
			}
			tab.layer = objGridMessage.layer;
			tab.name = i.ToString();
			// Group 12 keeps the message tabs exclusive among themselves and apart from the shop
			// tabs.
			tab.GetComponent<UIToggle>().group = 12;
			
			UISprite tabTitle = tab.transform.FindChild("SpriteTitle").GetComponent<UISprite>();
			tabTitle.spriteName = strMessageTabName[i];
			tabTitle.MakePixelPerfect();
			
			objGridMessage.GetComponent<UIGrid>().AddChild(tab.transform);
			tab.transform.localPosition = new Vector3(0, 0, 0);
			tab.transform.localScale = new Vector3(1, 1, 1);
			
			EventDelegate onClick = new EventDelegate();
			onClick.Set(this, "ClickSubmenuButton");
			onClick.parameters[0].obj = tab.gameObject;
			tab.GetComponent<UIButton>().onClick.Add(onClick);
		}
		objGridMessage.GetComponent<UIGrid>().Reposition();
	}
	
	public void UpdateSubtitle()
	{
		// The six sub panels in Clear are hidden first, so only the ones chosen below end up
		// visible.
		Clear();
		
		if(SceneManager.instance==null)
		{
			Debug.LogError("SceneManager is null.");
			return;
		}
		
		if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.MAIN)
		{
			if(MainUIManager.instance.GetCurPageID()==MainUIManager.PageID.RESULT)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "result_subtitle";
				subtitle.MakePixelPerfect();
			}
			else if(MainUIManager.instance.GetCurPageID()==MainUIManager.PageID.MUSICLIST)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "musicselect_subtitle";
				subtitle.MakePixelPerfect();
				NGUITools.SetActive(objMusicList, true);

				// The free pass label shows only while song_voucher_utc is still ahead of now,
				// with the expiry given in local time.
				if(UtilManager.instance.GetRemainTimeFromNow(Raldavik.GAME_DATA.song_voucher_utc) > 0)
				{
					NGUITools.SetActive(objMusicFreePass, true);
					UILabel label = objMusicFreePass.transform.FindChild("Label").GetComponent<UILabel>();
					
					label.text = UtilManager.instance.GetLocalTimeFormat(Raldavik.GAME_DATA.song_voucher_utc).ToString("使用期限至 yyyy年MM月dd日 HH点mm分");
				} 
				else 
				{
					NGUITools.SetActive(objMusicFreePass, false);
				}
			}
			else if(MainUIManager.instance.GetCurPageID()==MainUIManager.PageID.SHOP)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "shop_subtitle";
				subtitle.MakePixelPerfect();
				NGUITools.SetActive(objShop, true);
				
				//0원 결제 초기값
				if(Raldavik.GAME_DATA.first_payment_check>0)
				{
					NGUITools.SetActive(objFirstPayButton, true);
				} else {
					NGUITools.SetActive(objFirstPayButton, false);
				}
			}
			else if(MainUIManager.instance.GetCurPageID()==MainUIManager.PageID.PROFILE)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "profile_subtitle";
				subtitle.MakePixelPerfect();
			}
			else
			{
				// Any other main page falls back to the music select subtitle with no sub panel.
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "musicselect_subtitle";
				subtitle.MakePixelPerfect();
			}
		}
		else if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.CLUB)
		{
			if(ClubUIManager.instance.GetCurPageID()==ClubUIManager.PageID.HOME)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "club_subtitle";
				subtitle.MakePixelPerfect();

				// On the home and profile pages the club top submenu shows only when ThisMyClub is
				// true; on the member page it shows in every case.
				if(ClubHome.instance.ThisMyClub) {
					NGUITools.SetActive(objClubTopSubMenu, true);
				}
			}
			
			if(ClubUIManager.instance.GetCurPageID()==ClubUIManager.PageID.PROFILE)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "club_subtitle";
				subtitle.MakePixelPerfect();

				if(ClubHome.instance.ThisMyClub) {
					NGUITools.SetActive(objClubTopSubMenu, true);
				}
			}
			
			// Both join pages show the join submenu.
			if(ClubUIManager.instance.GetCurPageID()==ClubUIManager.PageID.JOIN_COMMON)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "club_subtitle";
				subtitle.MakePixelPerfect();

				NGUITools.SetActive(objClubJoinSubMenu, true);
			}	
			
			if(ClubUIManager.instance.GetCurPageID()==ClubUIManager.PageID.JOIN_OFFICIAL)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "club_subtitle";
				subtitle.MakePixelPerfect();

				NGUITools.SetActive(objClubJoinSubMenu, true);
			}	
			
			if(ClubUIManager.instance.GetCurPageID()==ClubUIManager.PageID.MEMBER)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "club_subtitle";
				subtitle.MakePixelPerfect();

				NGUITools.SetActive(objClubTopSubMenu, true);
			}
		}
		else if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.RANK)
		{
			// Every rank page except the profile shows the rank subtitle and the rank top submenu.
			if(RankUIManager.instance.GetCurPageID()!=RankUIManager.PageID.PROFILE)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "rank_subtitle";
				subtitle.MakePixelPerfect();
				NGUITools.SetActive(objRankTopSubMenu, true);
			}
		}
		else if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.SPIRIT)
		{
			if(SpiritUIManager.instance.GetCurPageID()==SpiritUIManager.PageID.HOME)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "character_subtitle";
				subtitle.MakePixelPerfect();
				// The spirit home page reuses the rank top submenu object.
				NGUITools.SetActive(objRankTopSubMenu, true);
			}
		}
		else if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.MESSAGE)
		{
			// The message tabs show on every message page except the profile.
			if(MessageUIManager.instance.GetCurPageID()==MessageUIManager.PageID.PROFILE)
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "profile_subtitle";
				subtitle.MakePixelPerfect();
			}
			else
			{
				UISprite subtitle = objSubtitle.GetComponent<UISprite>();
				subtitle.spriteName = "message_subtitle";
				subtitle.MakePixelPerfect();
				NGUITools.SetActive(objMessage, true);
			}
		}
	}
	
	private void Clear()
	{
		NGUITools.SetActive(objMusicList, false);
		NGUITools.SetActive(objShop, false);
		NGUITools.SetActive(objClubTopSubMenu, false);
		NGUITools.SetActive(objClubJoinSubMenu, false);
		NGUITools.SetActive(objRankTopSubMenu, false);
		NGUITools.SetActive(objMessage, false);
	}
	
	public void SelectSubmenuTab(int index)
	{
		if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.MAIN)
		{
			if(MainUIManager.instance.GetCurPageID()==MainUIManager.PageID.SHOP)
			{
				// Tabs are found by their index name; an index with no tab under the grid, such as
				// a disabled tab moved to objTrunk, does nothing. Turning a toggle on lets its
				// group turn the others off.
				Transform tab = objGridShop.transform.FindChild(index.ToString());
				if(tab!=null)
				{
					tab.GetComponent<UIToggle>().value = true;
				}
			}
		}
		else if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.MESSAGE)
		{
			if(MessageUIManager.instance.GetCurPageID()!=MessageUIManager.PageID.PROFILE)
			{
				Transform tab = objGridMessage.transform.FindChild(index.ToString());
				if(tab!=null)
				{
					tab.GetComponent<UIToggle>().value = true;
				}
			}
		}
	}
	
	public void ClickBackButton()
	{
		SceneManager.instance.ClickBackButton();
	}
	
	public void ClickSubmenuButton( GameObject obj )
	{
		Debug.Log("ClickSubmenuButton : "+obj.name);
		if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.MAIN)
		{
			if(MainUIManager.instance.GetCurPageID()==MainUIManager.PageID.SHOP)
			{
				// The tab name is parsed back to the index given in CreateShopMenu; clicks on
				// other main pages are ignored.
				int index = int.Parse(obj.name);				

				ShopScript.instance.ShowItemList( index );
			}
		}
		else if(SceneManager.instance.GetCurSceneID()==SceneManager.SceneID.MESSAGE)
		{
			int index = int.Parse(obj.name);
			
			// The parsed index is cast straight to a page value, with no page check in this scene.
			MessageUIManager.instance.LoadPage( (MessageUIManager.PageID)index );
		}
	}
	
	public void ClickFirstPayButton()
	{
		PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.FIRST_PAY);
	}
}
