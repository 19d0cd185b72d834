/*
 * Controls the club scene's pages. Awake sends the app back to the title scene when
 * GAME_DATA.isAuthProcess is false; otherwise it picks the start page from FLAG.club_home_flag and
 * loads it. LoadPage records the previous and current page and may trigger a chat new-message
 * check. It then hides every panel through Clear and shows the panels, and starts the data load,
 * that belong to the new page. The class also forwards join, member-search and club-search
 * requests to NetworkManager and fills the join list from a single search result.
 */
using UnityEngine;

using DG.Tweening;
using Raldavik;

public class ClubUIManager : MonoBehaviour
{
	public enum PageID {
		HOME = 0,
        MEMBER,
		JOIN_COMMON,
        JOIN_OFFICIAL,
		CREATE,
        PROFILE
	}
	
	// Singleton
	public static ClubUIManager instance = null;
	/// <summary>
	/// Without the auth process the scene is sent back to level 1, and the rest of Awake is skipped.
	/// </summary>
	private void Awake() {

        if (!Raldavik.GAME_DATA.isAuthProcess)
        {
            UnityEngine.Application.LoadLevel((int)SceneManager.SceneID.TITLE);
            return;
        }

        if (instance == null)
        {
            instance = this;
        }

        // A club_home_flag of 0 opens HOME, 1 opens JOIN_COMMON and 2 opens CREATE. Any other
        // value leaves pageID at its default, HOME, which is the enum's zero value.
        switch (Raldavik.FLAG.club_home_flag)
        {
            case 0: { pageID = ClubUIManager.PageID.HOME; break; }
            case 1: { pageID = ClubUIManager.PageID.JOIN_COMMON; break; }
            case 2: { pageID = ClubUIManager.PageID.CREATE; break; }
        }
		prevPageID = pageID;
		// After this call both prevPageID and pageID hold the start page, because LoadPage copies
		// the old pageID, already equal to it, into prevPageID.
		LoadPage(pageID);
        NGUITools.SetActive(objBase, true);
	}
	
	
	public GameObject objSubMenu;
	public GameObject objSideMenu;
	public GameObject objNewMember; // sub menu tap new member flag
	
	public GameObject objBase;
	public GameObject objHome;
	public GameObject objMember;
	public GameObject objJoin;
	public GameObject objCreat;
	public GameObject objProfile;
	
    public GameObject ClubSearchButton;
    
	public ProfileScript profileScript;
    public JoinCellListMaster JoinListMaster;
    public Club_JoinCreat CJC;
    public ClubMemberListMaster CMLM;
	/// <summary>
	/// This is refreshed from FLAG.club_now_view_official on every MEMBER page load and passed to
	/// ClubMemberListMaster.FirstCall.
	/// </summary>
	private bool MyClubIsOfficial;
	
	private PageID prevPageID;
	private PageID pageID;
	
	private void Clear()
	{
		NGUITools.SetActive(objSubMenu, false);
        NGUITools.SetActive(objSideMenu, false);
        NGUITools.SetActive(objNewMember, false);
		
		NGUITools.SetActive(objHome, false);
		NGUITools.SetActive(objMember, false);
		NGUITools.SetActive(objJoin, false);
		NGUITools.SetActive(objCreat, false);
		NGUITools.SetActive(objProfile, false);
	}
	
	public PageID GetCurPageID() {
		return pageID;
	}
	
	public PageID GetPrevPageID() {
		return prevPageID;
	}
	
	public void LoadPage(PageID id) {
		LoadPage(id, 0);
	}


    /// <summary>
    /// Holds -1 until SetUserProfileUID is called. The PROFILE page passes whatever value is stored
    /// at load time, so the UID has to be set before LoadPage(PageID.PROFILE).
    /// </summary>
    private long UserProfileUID = -1;
    
    /// <summary>
    /// This overload also writes ClubHome.instance.ThisMyClub, which the HOME case of LoadPage
    /// reads to decide whether to refresh ClubSubMenuTap's highlight.
    /// </summary>
    public void SetUserProfileUID(long _uid, bool _ThisMyClub) {
        ClubHome.instance.ThisMyClub = _ThisMyClub;
        UserProfileUID = _uid;
    }

    public void SetUserProfileUID(long _uid) {
        UserProfileUID= _uid;
    }
	/// <summary>
	/// prevPageID always takes the old pageID, even when id is the same page, so reloading a page
	/// makes both IDs equal.
	/// </summary>
	public void LoadPage(PageID id, int subPage)
	{
		Debug.Log( string.Format("LoadPage : {0} -> {1}", pageID, id) );
		                        
		prevPageID = pageID;
		pageID = id;
		
		// The new-message check runs only while GAME_DATA.isNewMessage is false. Once a new
		// message is flagged, later page loads skip this network call.
		if(!GAME_DATA.isNewMessage)
		{
			NetworkManager.instance.GetChatMainNewCheck();
		}
		
		switch(pageID)
		{
			case PageID.HOME:
			{
				// Every case starts with Clear, so the previous page's panels, including the sub
				// menu, side menu and new-member marker, are hidden before this page's set is
				// shown.
				Clear();
				NGUITools.SetActive(objHome, true);
                NGUITools.SetActive(objSubMenu, true);
                NGUITools.SetActive(objSideMenu, true);
                NGUITools.SetActive(objNewMember, true);
				SubMenuScript.instance.UpdateSubtitle();
                // The tab highlight is re-synced only when ClubHome reports that the viewer's own
                // club is shown.
                if( ClubHome.instance.ThisMyClub ) ClubSubMenuTap.instance.TapReSetting();
				break;
			}
			case PageID.MEMBER:
			{
				Clear();
				NGUITools.SetActive(objMember, true);
                NGUITools.SetActive(objSubMenu, true);
                NGUITools.SetActive(objSideMenu, true);
                NGUITools.SetActive(objNewMember, true);
				SubMenuScript.instance.UpdateSubtitle();
                if ( FLAG.club_now_view_official)
                    MyClubIsOfficial = true;
                else
                    MyClubIsOfficial = false;

                // The official flag passed on here comes from FLAG.club_now_view_official, which
                // the join tab bar sets.
                CMLM.FirstCall(MyClubIsOfficial);
				break;
			}
            case PageID.JOIN_COMMON:
            {
                Clear();
                NGUITools.SetActive(objJoin, true);
                NGUITools.SetActive(objSubMenu, true);
                SubMenuScript.instance.UpdateSubtitle();
                // SetPage(true) requests the regular club list and SetPage(false) requests the
                // official list. The list is drawn later, when the reply reaches
                // Club_JoinCreat.GetClubListFeedback.
                CJC.SetPage(true);
            break;
            }
            case PageID.JOIN_OFFICIAL:
            {
                Clear();
                NGUITools.SetActive(objJoin, true);
                NGUITools.SetActive(objSubMenu, true);
                SubMenuScript.instance.UpdateSubtitle();
                CJC.SetPage(false);
            break;
            }
			case PageID.CREATE:
			{
				Clear();
				NGUITools.SetActive(objCreat, true);
				// The CREATE page shows neither the sub menu nor the side menu.
				SubMenuScript.instance.UpdateSubtitle();
				break;
			}
            case PageID.PROFILE:
            {
                Clear();
                NGUITools.SetActive(objProfile, true);
                NGUITools.SetActive(objSubMenu, true);
                SubMenuScript.instance.UpdateSubtitle();
                
                // Shows the profile for the UID stored by the last SetUserProfileUID call.
                profileScript.SetProfileInfo( UserProfileUID );
            break;
            }
		}
	}
	

    /// <summary>
    /// The club ID is stored in FLAG.club_home_id before the network join request is sent.
    /// </summary>
    public void JoinRequest(long _Club_Id, bool isNormalClub)
    {
        Debug.Log("Club_JoinCreat -> JoinRequest -> ClubId : " + _Club_Id + " isNormalClub : " + isNormalClub);
        
        if (isNormalClub)
        {
            Raldavik.FLAG.club_home_id = _Club_Id;
            NetworkManager.instance.GetClubJoin(_Club_Id);
        }
        else
        {
            Raldavik.FLAG.club_home_id = _Club_Id;
            NetworkManager.instance.GetClubJoin(_Club_Id);
        }
    }

    /// <summary>
    /// After a join completes, this reopens the club through the side menu and requests fresh club
    /// info from the server.
    /// </summary>
    public void JoinIsDone() {

        SideMenuManager.instance.ClickClub();
        NetworkManager.instance.GetClubInfo();
    }

    public UIInput ClubMemberInput;
    public UIInput ClubSearchInput;
    
    public void Button_MemberSearch()
    {
        // Empty input returns without a request. Only the length is checked, so whitespace-only
        // text is still sent.
        if (ClubMemberInput.value.Length <= 0)
            return;

        Debug.Log("ClubUIManager -> Button_Search()  ClubMemberInput.value : " + ClubMemberInput.value);

        NetworkManager.instance.GetClubMemberSearch(ClubMemberInput.value);
    }

    public void Button_MemberSearch_Callback()
    {
        Debug.Log("ClubUIManager -> Button_MemberSearch_Callback()");
    }
    
    public void ClubSearchButtonDisplay( bool _on )
    {
        if( _on ) NGUITools.SetActive( ClubSearchButton, true );
        else NGUITools.SetActive( ClubSearchButton, false );
    }

    public void Button_ClubSearch()
    {
        if (ClubSearchInput.value.Length <= 0)
            return;

        Debug.Log("ClubUIManager -> Button_ClubSearch()  ClubSearchInput.value : " + ClubSearchInput.value);

        NetworkManager.instance.GetClubSearch(ClubSearchInput.value);
    }
    
    public void Button_ClubSearch_Callback(Raldavik.CLUB_PROFILE cp)
    {
        Debug.Log("ClubUIManager -> Button_ClubSearch_Callback()");

        // Replaces the join list with one row built from the search result, using the regular-row
        // layout.
        JoinListMaster.ClearList();
        JoinListMaster.SettingJustOne(cp);
    }
}
