/*
 * Switches the main scene between its pages by turning panel GameObjects on and off and telling
 * each page's singleton script to refresh. Awake sends the player back to the title scene unless
 * the auth step has finished, then registers the singleton and loads play data. LoadPage records
 * the previous page, hides every panel through Clear, shows the target page's panels, asks
 * NetworkManager for that page's data and picks the background music. The home page also runs a
 * first-entry block that reports account details to TDGAAccount and requests at most one daily
 * popup.
 */
using UnityEngine;

public class MainUIManager : MonoBehaviour {

	public GameObject objBase;
	public GameObject objSubMenu;
	public GameObject objHome;
	public GameObject objMusicList;
	public GameObject objMusicInfo;
	public GameObject objRecommendedUsers;
	public GameObject objResult;
	public GameObject objTopRanker;
	public GameObject objShop;
	public GameObject objSideMenu;
	public GameObject objProfile;
	public GameObject objCardOpen;
	
	/// <summary>
	/// Both IDs start at HOME. LoadPage copies pageID here before overwriting it, so this always
	/// holds the page shown just before the current one.
	/// </summary>
	private PageID prevPageID = PageID.HOME;
	private PageID pageID = PageID.HOME;
	
	public enum PageID : int
	{
		HOME = 0,
		MUSICLIST,
		MUSICINFO,
		RESULT,
		SHOP,
		PROFILE,
	}
	
	// Singleton
	public static MainUIManager instance = null;
	

	// Use this for initialization
	void Awake ()
	{
		// A main scene entered without a finished auth step sends the player back to scene 1; the
		// rest of Awake is skipped.
		if(Raldavik.GAME_DATA.isAuthProcess == false){
			Application.LoadLevel((int)SceneManager.SceneID.TITLE);
			return;
		}
	    // Only the first MainUIManager to wake registers itself; a later one leaves the existing
	    // instance in place.
	    if (instance == null) {
	      instance = this;
	    }
	    
		// Both IDs are HOME here, so a LoadPage(HOME) made before any other page takes the revisit
		// branch in LoadPage, not the GetLobbyInfo one.
		pageID = PageID.HOME;
		prevPageID = this.pageID;
		
		// Activating the card-open panel once lets its components run Awake and OnEnable at scene
		// start; it is then hidden again right away.
		objCardOpen.SetActive (true);
		objCardOpen.SetActive (false);
		
		UtilManager.instance.LoadPlayData();
	}
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("[MainUIManager] Start");
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Hides every page panel except objBase and objCardOpen. Each LoadPage case calls this first
	/// and then turns on only the panels it needs.
	/// </summary>
	private void Clear()
	{
		NGUITools.SetActive(objHome, false);
		NGUITools.SetActive(objSubMenu, false);
		NGUITools.SetActive(objMusicList, false);
		NGUITools.SetActive(objMusicInfo, false);
		NGUITools.SetActive(objRecommendedUsers, false);
		NGUITools.SetActive(objTopRanker, false);
		NGUITools.SetActive(objResult, false);
		NGUITools.SetActive(objShop, false);
		NGUITools.SetActive(objSideMenu, false);
		NGUITools.SetActive(objProfile, false);
	}
	
	public MainUIManager.PageID GetCurPageID()
	{
		return pageID;
	}
	
	public MainUIManager.PageID GetPrevPageID()
	{
		return prevPageID;
	}

	/// <summary>
	/// Shorthand for subPage 0; only the SHOP case reads subPage.
	/// </summary>
	public void LoadPage(PageID id)
	{
		LoadPage(id, 0);
	}
	
	public void LoadPage(PageID id, int subPage)
	{	
		Debug.Log(string.Format("LoadPage : {0} -> {1}", this.pageID, id));
		// prevPageID must be taken before pageID is overwritten, because the status bar check
		// below and the HOME branch both read it.
		prevPageID = this.pageID;
		this.pageID = id;
		
		// Leaving the music info page refreshes the status bar.
		if( prevPageID == PageID.MUSICINFO && StatusBarScript.instance != null ){
			StatusBarScript.instance.UpdateStatusInfo();	
		}
		
		// The chat check is requested on every page change for as long as isNewMessage stays
		// false.
		if(Raldavik.GAME_DATA.isNewMessage == false){
			NetworkManager.instance.GetChatMainNewCheck();	
		}
		
		switch(this.pageID)
		{
			case PageID.HOME:
				Clear();
				NGUITools.SetActive(objHome, true);
				NGUITools.SetActive(objSideMenu, true);
				NGUITools.SetActive(objRecommendedUsers, true);
				// Staying on HOME only refreshes the rank and purchase lists, and only once the
				// music list has entries. Arriving from any other page asks for the full lobby
				// info instead.
				if(prevPageID == PageID.HOME){
					//사용자 처리에 의한 재 방문(으로 간주 힘들지만..)
					if(Raldavik.GAME_DATA.dicMusicList.Count > 0){
						NetworkManager.instance.GetMyPlayRank();	
						NetworkManager.instance.GetBuySongList();
					}
				}else{
					NetworkManager.instance.GetLobbyInfo();
				}
				
				HomeScript.instance.SetProfileInfo();
				HomeScript.instance.SetClubInfo();
				HomeScript.instance.SlideAnimationInit();
				RecommendedUsersScript.instance.RecallServer();
				
				
				//최초진행시
				if(Raldavik.GAME_DATA.isFirstStep){
					//무료곡 Ranking 정보 요청
					NetworkManager.instance.GetFreeSongList();
					
					
				    //TDGA 설정(비회원타입일때만 들어옴, 회원타입은 웹에서 처리)
					if(Raldavik.ACCOUNT_DATA.guest_type==2){
						// The account report is skipped unless tdga_enable is set in the system
						// config.
						if (Raldavik.SYSTEM_CONFIG.tdga_enable)
						{
							TDGAAccount account = TDGAAccount.SetAccount(Raldavik.ACCOUNT_DATA.GetSnsId());
							// Level and age are derived from the stored exp and birth by
							// UtilManager and cast to int.
							account.SetLevel((int)UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp));
							account.SetAccountName(Raldavik.GAME_DATA.nickname);
							// Gender 1 maps to MALE; every other value, including 0, maps to
							// FEMALE.
							account.SetGender(Raldavik.GAME_DATA.gender==1? Gender.MALE : Gender.FEMALE);
							account.SetAge((int)UtilManager.instance.GetAgeFromBirth(Raldavik.GAME_DATA.birth));

							//서버 번호 설정
							if(Raldavik.GAME_DATA.areano>0 && Raldavik.GAME_DATA.areano-1<ResourceManager.instance.listStrLocation.Count)
								account.SetGameServer(ResourceManager.instance.listStrLocation[Raldavik.GAME_DATA.areano-1]);
						  // The server name above uses areano as a 1-based index, so areano 3
						  // reads listStrLocation[2], and 0 or a value past the list leaves it
						  // unset. This switch maps sns_type 1 to 26, 30, 31, 40, 41 and 51 to 57
						  // to the AccountType member with the same number; any other value is
						  // reported as ANONYMOUS.
						  switch(Raldavik.ACCOUNT_DATA.sns_type){
						  case 1:
						    account.SetAccountType(AccountType.TYPE1);
						    break;
						  case 2:
						    account.SetAccountType(AccountType.TYPE2);
						    break;
						  case 3:
						    account.SetAccountType(AccountType.TYPE3);
						    break;
						  case 4:
						    account.SetAccountType(AccountType.TYPE4);
						    break;
						  case 5:
						    account.SetAccountType(AccountType.TYPE5);
						    break;
						  case 6:
						    account.SetAccountType(AccountType.TYPE6);
						    break;
						  case 7:
						    account.SetAccountType(AccountType.TYPE7);
						    break;
						  case 8:
						    account.SetAccountType(AccountType.TYPE8);
						    break;
						  case 9:
						    account.SetAccountType(AccountType.TYPE9);
						    break;
						  case 10:
						    account.SetAccountType(AccountType.TYPE10);
						    break;
						  case 11:
						    account.SetAccountType(AccountType.TYPE11);
						    break;
						  case 12:
						    account.SetAccountType(AccountType.TYPE12);
						    break;
						  case 13:
						    account.SetAccountType(AccountType.TYPE13);
						    break;
						  case 14:
						    account.SetAccountType(AccountType.TYPE14);
						    break;
						  case 15:
						    account.SetAccountType(AccountType.TYPE15);
						    break;
						  case 16:
						    account.SetAccountType(AccountType.TYPE16);
						    break;
						  case 17:
						    account.SetAccountType(AccountType.TYPE17);
						    break;
						  case 18:
						    account.SetAccountType(AccountType.TYPE18);
						    break;
						  case 19:
						    account.SetAccountType(AccountType.TYPE19);
						    break;
						  case 20:
						    account.SetAccountType(AccountType.TYPE20);
						    break;
						  case 21:
						    account.SetAccountType(AccountType.TYPE21);
						    break;
						  case 22:
						    account.SetAccountType(AccountType.TYPE22);
						    break;
						  case 23:
						    account.SetAccountType(AccountType.TYPE23);
						    break;
						  case 24:
						    account.SetAccountType(AccountType.TYPE24);
						    break;
						  case 25:
						    account.SetAccountType(AccountType.TYPE25);
						    break;
						  case 26:
						    account.SetAccountType(AccountType.TYPE26);
						    break;
						  case 30:
						    account.SetAccountType(AccountType.TYPE30);
						    break;
						  case 31:
						    account.SetAccountType(AccountType.TYPE31);
						    break;
						  case 40:
						    account.SetAccountType(AccountType.TYPE40);
						    break;
						  case 41:
						    account.SetAccountType(AccountType.TYPE41);
						    break;
						  case 51:
						    account.SetAccountType(AccountType.TYPE51);
						    break;
						  case 52:
						    account.SetAccountType(AccountType.TYPE52);
						    break;
						  case 53:
						    account.SetAccountType(AccountType.TYPE53);
						    break;
						  case 54:
						    account.SetAccountType(AccountType.TYPE54);
						    break;
						  case 55:
						    account.SetAccountType(AccountType.TYPE55);
						    break;
						  case 56:
						    account.SetAccountType(AccountType.TYPE56);
						    break;
						  case 57:
						    account.SetAccountType(AccountType.TYPE57);
						    break;
						  default:
						    account.SetAccountType(AccountType.ANONYMOUS);
						    break;
						  }

						}
						
						//Singularity Kit로 보내는 login 함수
						NativeManager.instance.NativeSetRoleData();
					}
					
					
					//일간정보 요청
					string now = UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
					// The three daily requests form an else-if chain, so one first entry fires at
					// most one of them. The notice comes first if its stored yyyyMMdd stamp
					// differs from today's. Otherwise the event is requested, and otherwise the
					// reward list when daily_loginreward_check is 1.
					UtilManager.instance.LoadDailyCheck();
					if(now != Raldavik.GAME_DATA.strDailyNotice)
					{
						NetworkManager.instance.GetPopupNotice();
		                Debug.Log("notice call");
					}
					else if(now != Raldavik.GAME_DATA.strDailyEvent)
					{
						NetworkManager.instance.GetPopupEvent();
		                Debug.Log("event call");
					}
					else if(Raldavik.GAME_DATA.daily_loginreward_check == 1)
					{
						NetworkManager.instance.GetDailyRewardList();
					}

					// Clearing the flag keeps this whole block from running on later HOME visits.
					Raldavik.GAME_DATA.isFirstStep = false;

				}
				
				SceneManager.instance.PlayBGM((int)SceneManager.BgmID.LOBBY);
				break;

			case PageID.MUSICLIST:
				Clear();
				NGUITools.SetActive(objSubMenu, true);
				NGUITools.SetActive(objSideMenu, true); // 메뉴에서만 나타나도록
				NGUITools.SetActive(objMusicList, true);
				NGUITools.SetActive(objTopRanker, true);

				// The free song list is requested on every entry to the list page, not only the
				// first.
				NetworkManager.instance.GetFreeSongList();
				
				SubMenuScript.instance.UpdateSubtitle();
				SideMenuManager.instance.UpdateSideMenu();
				MusicListScript.instance.InitSortMenu();
				
				// The stored sort type indexes sortName, so 0 selects All and 5 selects Free. When
				// it already matches the list's current sort, the objects are only refreshed, not
				// sorted again.
				if(Raldavik.GAME_DATA.musicSortType != (int)MusicListScript.instance.GetCurSortType())
				{
					string[] sortName = new string[]{"All","New","MyAlbum","Round","Level", "Free"};
					MusicListScript.instance.SetSorting(sortName[Raldavik.GAME_DATA.musicSortType]);
				}
				else{
					MusicListScript.instance.UpdateMusicObject();
				}
				
					// A song chosen earlier (song_idx above 0) is selected again in the list and,
					// when that panel exists, in the top ranker panel.
					if(Raldavik.PLAY_DATA.song_idx > 0)
					{
						MusicListScript.instance.RestoreSelection(Raldavik.PLAY_DATA.song_idx);
						if(TopRankerScript.instance != null)
						{
							TopRankerScript.instance.SelectMusic(Raldavik.PLAY_DATA.song_idx);
						}
					}
				
				SceneManager.instance.PlayBGM((int)SceneManager.BgmID.MUSIC_SELECT);
				
				//Ranking Cell Reset
				MusicListRankingMaster.instance.Initialize();
				break;
			
			case PageID.MUSICINFO:
				Clear();
				NGUITools.SetActive(objSubMenu, true);
				NGUITools.SetActive(objSideMenu, true);// 메뉴에서만 나타나도록
				NGUITools.SetActive(objMusicInfo, true);
				NGUITools.SetActive(objTopRanker, true);
				
				SubMenuScript.instance.UpdateSubtitle();
				SideMenuManager.instance.UpdateSideMenu();
				// MusicInfoScript reads the song, difficulty, speed and items from PLAY_DATA, so
				// these must be set before this page is loaded.
				MusicInfoScript.instance.UpdateInfoByPlayData();
				
					if(TopRankerScript.instance != null)
					{
						TopRankerScript.instance.SelectMusic(Raldavik.PLAY_DATA.song_idx);
					}

				SceneManager.instance.PlayBGM((int)SceneManager.BgmID.MUSIC_SELECT);
				Debug.Log ("-> PageID.MUSICINFO <-");
				break;
				
			case PageID.RESULT:
				Clear();
				// The result page shows only its own panel, with no sub menu or side menu.
				NGUITools.SetActive(objResult, true);
				
				ResultScript.instance.SetResultInfo();
				
				SoundManager.instance.PlaySound((int)SoundManager.SoundID.RESULT_ONCE);
				SceneManager.instance.PlayBGMDelayed((int)SceneManager.BgmID.RESULT, 2f);	// 결과 BGM(resultOutro)을 2.0초 딜레이 후 재생
				break;
				
			case PageID.SHOP:
				Clear();
				NGUITools.SetActive(objSubMenu, true);
				NGUITools.SetActive(objShop, true);
				NetworkManager.instance.GetInventoryList(2);
				
				SubMenuScript.instance.UpdateSubtitle();
				// subPage picks both the highlighted tab and the item list shown; LoadPage(SHOP)
				// without it opens tab 0.
				SubMenuScript.instance.SelectSubmenuTab(subPage);
				ShopScript.instance.ShowItemList(subPage);
				
				SceneManager.instance.PlayBGM((int)SceneManager.BgmID.SHOP);
				break;
				
			case PageID.PROFILE:
				Clear();
				NGUITools.SetActive(objSubMenu, true);
				NGUITools.SetActive(objProfile, true);
				
				SubMenuScript.instance.UpdateSubtitle();
				// The profile page scrolls back to its top and reuses the lobby music.
				ProfileScript.instance.MoveTop();
				SceneManager.instance.PlayBGM((int)SceneManager.BgmID.LOBBY);
				break;
		}
		
	}
}
