/*
 * Shows one page of the ranking screen at a time by hiding the panels and then enabling the panels
 * and tab that page needs. Awake checks the auth flag, registers the static instance, picks the
 * starting page from the rank home flag and loads it, so pageID and prevPageID both hold that page
 * afterwards. Later page changes go through LoadPage, which records the page being left in
 * prevPageID. The profile page reads the user id that SetUserProfileUID must store beforehand.
 */
using UnityEngine;

public class RankUIManager : MonoBehaviour {

	/// <summary>
	/// The _2 and _3 entries are further tabs of the same ranking, and each maps to its own
	/// RankHome tab method in LoadPage.
	/// </summary>
	public enum PageID
	{
		FRIEND,
		FRIEND_2,	// 2014-11-17 프랜드 랭킹의 친구초대 창
		NEAR,
		NEAR_2,
		VSCLUB,
		VSCLUB_2,
		INCLUB,
		INCLUB_2,
		INCLUB_3,	// 클럽랭킹 - 클럽보상
		TOTAL,
		TOTAL_2,
		TOTAL_3,	// 토탈랭킹 - 주간보상
		PROFILE
	};
	public GameObject objSubMenu;
	public GameObject objSideMenu;
	public GameObject objNewMember;
	public GameObject objBase;
	public GameObject objHome;
	public GameObject objProfile;
	public RankHome rankHome;

	public static RankUIManager instance = null;

	private PageID prevPageID;
	public PageID pageID;
	/// <summary>
	/// Stays -1 until SetUserProfileUID is called, and is the id the PROFILE page passes to
	/// ProfileScript.
	/// </summary>
	private long UserProfileUID = -1;

	void Awake()
	{
		// Runs before the auth check, so these panels are hidden even when the scene is left early
		// below.
		Clear();

		// Without a finished auth process the scene hands off to scene 1, and the rest of Awake
		// is skipped.
		if( !Raldavik.GAME_DATA.isAuthProcess ) {
			Application.LoadLevel((int)SceneManager.SceneID.TITLE);
			return;
		}

		if( instance == null)
		{
			instance = this;
		}

		// A flag value of 3 opens the in-club ranking; any other value, including 0, opens the
		// total ranking.
		if( Raldavik.FLAG.rank_home_flag == 3 )
		{
			pageID = PageID.INCLUB;
		}else{
			pageID = PageID.TOTAL;
		}

		// pageID already holds the start page, so LoadPage copies it into prevPageID again and
		// both end up equal.
		prevPageID = pageID;

		LoadPage(pageID);

		// objBase is not among the panels Clear hides, so it stays on across later page changes.
		NGUITools.SetActive(objBase,true);
	}

	private void Clear()
	{
		NGUITools.SetActive(objSubMenu, false);
		NGUITools.SetActive(objSideMenu, false);
		NGUITools.SetActive(objNewMember, false);
		NGUITools.SetActive(objHome, false);
		NGUITools.SetActive(objProfile, false);
	}

	public PageID GetCurPageID()
	{
		return pageID;
	}

	public PageID GetPrevPageID()
	{
		return prevPageID;
	}

	public void LoadPage(PageID id)
	{
		LoadPage(id, 0);
	}

	public void LoadPage(PageID id, int subPage)
	{
		Debug.Log(string.Format("LoadPage : {0} -> {1}", pageID, id));

		// Loading the page that is already current sets prevPageID to that same page, losing the
		// earlier one.
		prevPageID = pageID;
		pageID = id;

		switch(pageID)
		{
		// Every ranking case does the same setup: hide the panels, show home and sub menu, refresh
		// the subtitle while pageID already holds the new page, then switch the matching RankHome
		// tab.
		case PageID.FRIEND :
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();

			rankHome.TabChange_FRIEND_1();

			break;

		case PageID.FRIEND_2 :
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();
			
			rankHome.TabChange_FRIEND_2();
			
			break;

		case PageID.NEAR:
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();

			rankHome.TabChange_NEAR_1();

			break;

		case PageID.NEAR_2:
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();
			
			rankHome.TabChange_NEAR_2();
			
			break;

		case PageID.VSCLUB:
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();

			rankHome.TabChange_VSCLUB_1();

			break;

		case PageID.VSCLUB_2:
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();
			
			rankHome.TabChange_VSCLUB_2();
			
			break;

		case PageID.INCLUB :
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();

			rankHome.TabChange_INCLUB_1();

			break;

		case PageID.INCLUB_2 :
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();

			rankHome.TabChange_INCLUB_2();

			break;

		case PageID.INCLUB_3 :
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();
			
			rankHome.TabChange_INCLUB_3();
			
			break;

		case PageID.TOTAL:
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();

			rankHome.TabChange_TOTAL_1();

			break;

		case PageID.TOTAL_2:
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();
			
			rankHome.TabChange_TOTAL_2();
			
			break;

		case PageID.TOTAL_3 :
			Clear();
			NGUITools.SetActive(objHome,true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();
			
			rankHome.TabChange_TOTAL_3();
			
			break;
            
		// Shows the profile panel instead of home and loads the profile for UserProfileUID, which
		// is -1 if SetUserProfileUID was never called.
		case PageID.PROFILE:
			Clear();
			NGUITools.SetActive(objProfile, true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();

			ProfileScript.instance.SetProfileInfo(UserProfileUID);

			break;
		}

	}

	public void SetUserProfileUID(long _uid)
	{
		UserProfileUID = _uid;
	}
}
