/*
 * Drives the ranking screen's sub-tabs and its own-rank bar. Each TabChange method records a
 * numeric ListType, hides every sub-tab and the bar through Clear, restyles one sub-tab group and
 * then calls ServerRequest. ServerRequest turns ListType into a NetworkManager fetch and shows the
 * matching GAME_DATA list through rankCellListMaster when that list already has entries. It then
 * stores a page ID on RankUIManager. The LeftTopTab buttons read that page ID back to choose a
 * sibling tab, so the IDs written in ServerRequest and the cases read there must stay in step.
 */
using UnityEngine;

public class RankHome : MonoBehaviour 
{
	/// <summary>
	/// Selects the list that ServerRequest fetches and ServerCallback_RankingList redraws: 0 and 1
	/// map to the FRIEND pages, 2 and 11 to NEAR, 3 and 4 to VSCLUB, 5 to 7 to INCLUB, and 8 to 10
	/// to TOTAL. Any other value matches no case, so nothing is fetched or shown.
	/// </summary>
	public int ListType;
	public GameObject GameObject_MyRanking;
	public UILabel UILabel_MyRanking_Level;
	public UILabel UILabel_MyRanking_Rank;
	public GameObject GameObject_MyRanking_Score;
	/// <summary>
	/// Its sprite is swapped per tab to recolour the own-rank bar, for example "myrankpanel_pink"
	/// on the second friend tab.
	/// </summary>
	public UISprite GameObject_MyRanking_BackPannel;
	public UILabel UILabel_MyRanking_Score;
	public GameObject GameObject_MyRanking_Gear;
	public UILabel UILabel_MyRanking_Gear;
	public GameObject GameObject_MyRanking_Heart;
	public UILabel UILabel_MyRanking_Heart;
	
	public GameObject GameObject_SubTab_1;
	public UIButton UISprite_SubTab_1_GameRank;
	public UIButton UISprite_SubTab_1_StarRank;
	public UISprite UISprite_SubTab_1_Text_1;
	public UISprite UISprite_SubTab_1_Text_2;

	public GameObject GameObject_SubTab_2;
	public UIButton UISprite_SubTab_2_GameRank;
	public UIButton UISprite_SubTab_2_StarRank;	
	public UIButton UISprite_SubTab_2_Contribute;	
	public UISprite UISprite_SubTab_2_Text_1;
	public UISprite UISprite_SubTab_2_Text_2;
	public UISprite UISprite_SubTab_2_Text_3;
	
	public GameObject GameObject_SubTab_3;
	public UIButton UISprite_SubTab_3_Official;
	public UIButton UISprite_SubTab_3_Normal;
	public UISprite UISprite_SubTab_3_Text_1;
	public UISprite UISprite_SubTab_3_Text_2;

	public GameObject GameObject_SubTab_4;
	public UIButton UISprite_SubTab_4_GameRank;
	public UIButton UISprite_SubTab_4_StarRank;	
	public UIButton UISprite_SubTab_4_RichRank;	
	public UISprite UISprite_SubTab_4_Text_1;
	public UISprite UISprite_SubTab_4_Text_2;
	public UISprite UISprite_SubTab_4_Text_3;
	
	public GameObject GameObject_SubTab_5;
	public UIButton UIButton_SubTab_5_BoyNear;
	public UIButton UIButton_SubTab_5_GirlNear;
	public UISprite UISprite_SubTab_5_BoyNear;
	public UISprite UISprite_SubTab_5_GirlNear;
	public UISprite UISprite_SubTab_5_Text_1;
	public UISprite UISprite_SubTab_5_Text_2;

	public RankCellListMaster rankCellListMaster;	
	public VipIconScript vipIconSc;

	/// <summary>
	/// Label colours for sub-tab text, gray for unselected and black for selected. A default Color
	/// has alpha 0, so Awake must fill in every channel, alpha included, before any tab uses these.
	/// </summary>
	private Color Color_Gray;
	private Color Color_Black;

	/// <summary>
	/// Makes the first ServerRequest skip copying its argument into ListType and skip clearing the
	/// cell list.
	/// </summary>
	private bool isFirst = true;
	/// <summary>
	/// Only the first instance to run Awake claims this; later instances leave it pointing at the
	/// first.
	/// </summary>
	public static RankHome instance = null;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		
		// Gray with r, g and b each 0.4705 and full alpha.
		this.Color_Gray.a = 1f;
		this.Color_Gray.r = 0.4705f;
		this.Color_Gray.g = 0.4705f;
		this.Color_Gray.b = 0.4705f;
		
		this.Color_Black.a = 1f;
		this.Color_Black.r = 0f;
		this.Color_Black.g = 0f;
		this.Color_Black.b = 0f;
	}

	/// <summary>
	/// Sets the VIP icon level from the player's cash_exp, converted through UtilManager.
	/// </summary>
	private void Start () 
	{
		// TOP BAR SETTING
		vipIconSc.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(Raldavik.GAME_DATA.cash_exp));
	}

	private void Update () 
	{

	}

	/// <summary>
	/// Only writes the labels and does not show the bar; TopBarOn does that. Each value is written
	/// as plain digits with no grouping, so a rank of 1234 shows as "1234".
	/// </summary>
	public void TopBarSetting(int _LV, long _RANK, long _SCORE, long _GEAR, long _HEART)
	{
		UILabel_MyRanking_Level.text = string.Format("{0}", _LV);
		UILabel_MyRanking_Rank.text = string.Format("{0}", _RANK);
		UILabel_MyRanking_Score.text = string.Format("{0}", _SCORE);
		UILabel_MyRanking_Gear.text = string.Format("{0}", _GEAR);
		UILabel_MyRanking_Heart.text = string.Format("{0}", _HEART);
	}

	/// <summary>
	/// Shows the bar plus one detail row: 0 is score, 1 is gear and 2 is heart. Any other value
	/// shows the bar with no row. Other rows are never hidden here, so two calls with different
	/// types leave both rows visible until Clear runs.
	/// </summary>
	public void TopBarOn(int _Type)
	{
		Debug.Log("-------------------------------------------------------------> TopBarOn");

		GameObject_MyRanking.SetActive(true);
		
		switch(_Type)
		{
		case 0:
			GameObject_MyRanking_Score.SetActive(true);
			break;
		case 1:	
			GameObject_MyRanking_Gear.SetActive(true);
			break;
		case 2:
			GameObject_MyRanking_Heart.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Hides the bar, its three rows and all five sub-tab groups. Every TabChange method calls this
	/// first, so only the group it re-enables stays visible, and the bar stays hidden until
	/// TopBarOn runs again.
	/// </summary>
	public void Clear()
	{
		GameObject_MyRanking.SetActive(false);
		GameObject_MyRanking_Score.SetActive(false);
		GameObject_MyRanking_Gear.SetActive(false);
		GameObject_MyRanking_Heart.SetActive(false);

		GameObject_SubTab_1.SetActive(false);
		GameObject_SubTab_2.SetActive(false);
		GameObject_SubTab_3.SetActive(false);
		GameObject_SubTab_4.SetActive(false);
		GameObject_SubTab_5.SetActive(false);
	}

	private void ServerRequest(int _ListType)
	{
		// On the first call ListType keeps the value the caller already set and the list is left
		// as is. Later calls copy _ListType in and empty the cell list first, so the previous
		// tab's rows are not left on screen.
		if (isFirst)
		{
			isFirst = false;
		}
		else
		{
			ListType = _ListType;
			rankCellListMaster.ClearList();
		}
		
		// Each case starts a fetch, logs the current count and calls ChangeList only when that
		// list is already non-empty. An empty list leaves the view as ClearList left it, and the
		// page ID is set either way.
		switch(ListType)
		{
		case 0:
		{
			// RANKING
			NetworkManager.instance.GetFriendRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listFriendRanking.Count : " +
			          Raldavik.GAME_DATA.listFriendRanking.Count);
			// Cases 0 and 1 read the same friend list and differ only in the sort applied before
			// display: game ranking here, popularity in case 1.
			if (Raldavik.GAME_DATA.listFriendRanking.Count != 0)
			{
				Raldavik.GAME_DATA.SortListFriendGameRanking();
				rankCellListMaster.ChangeList(ListType);		
			}
			
			RankUIManager.instance.pageID = RankUIManager.PageID.FRIEND;
		}
			break;
		case 1:
		{
			// POPULARITY
			NetworkManager.instance.GetFriendRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listFriendRanking.Count : " +
			          Raldavik.GAME_DATA.listFriendRanking.Count);
			if (Raldavik.GAME_DATA.listFriendRanking.Count != 0)
			{
				Raldavik.GAME_DATA.SortListFriendPopularityRanking();
				rankCellListMaster.ChangeList(ListType);		
			}
			RankUIManager.instance.pageID = RankUIManager.PageID.FRIEND_2;
		}
			break;
		case 2:
		{
			// Which nearby list is used depends on gender. With gender 1, type 2 uses the
			// equal-gender list and type 11 the other-gender list. With gender 2 it is the
			// reverse. Any other gender gets the other-gender list for both. The page ID is NEAR
			// or NEAR_2 whatever the gender.
			if (Raldavik.GAME_DATA.gender == 1)
			{
				// EQUAL GENDER		
				NetworkManager.instance.GetFriendNearbyEqualGender();
				Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listFriendNearby.Count : " +
				          Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count);
				
				if (Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count != 0)
				{
					rankCellListMaster.ChangeList(ListType);		
				}
				RankUIManager.instance.pageID = RankUIManager.PageID.NEAR;
			}
			else
			{
				// OTHER GENDER		
				NetworkManager.instance.GetFriendNearbyOtherGender();
				Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listFriendNearby.Count : " +
				          Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count);
				
				if (Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count != 0)
				{
					rankCellListMaster.ChangeList(ListType);		
				}
				RankUIManager.instance.pageID = RankUIManager.PageID.NEAR;
			}
		}
			break;
		case 11:
		{
			// Mirror of case 2: here gender 2, not 1, selects the equal-gender list.
			if (Raldavik.GAME_DATA.gender == 2)
			{
				// EQUAL GENDER		
				NetworkManager.instance.GetFriendNearbyEqualGender();
				Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listFriendNearby.Count : " +
				          Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count);
				
				if (Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count != 0)
				{
					rankCellListMaster.ChangeList(ListType);		
				}
				RankUIManager.instance.pageID = RankUIManager.PageID.NEAR_2;
			}
			else
			{
				// OTHER GENDER		
				NetworkManager.instance.GetFriendNearbyOtherGender();
				Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listFriendNearby.Count : " +
				          Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count);
				
				if (Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count != 0)
				{
					rankCellListMaster.ChangeList(ListType);		
				}
				RankUIManager.instance.pageID = RankUIManager.PageID.NEAR_2;
			}
		}
			break;
		case 3:
		{
			NetworkManager.instance.GetGmClubRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listGmClubRanking.Count : " +
			          Raldavik.GAME_DATA.listGmClubRanking.Count);
			if (Raldavik.GAME_DATA.listGmClubRanking.Count != 0)
			{
				rankCellListMaster.ChangeList(ListType);		
			}
			RankUIManager.instance.pageID = RankUIManager.PageID.VSCLUB;
		}
			break;
		case 4:
		{
			NetworkManager.instance.GetClubRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listClubRanking.Count : " +
			          Raldavik.GAME_DATA.listClubRanking.Count);
			if (Raldavik.GAME_DATA.listClubRanking.Count != 0)
			{
				rankCellListMaster.ChangeList(ListType);		
			}
			RankUIManager.instance.pageID = RankUIManager.PageID.VSCLUB_2;
		}
			break;
		case 5:
		{
			// GAME_SCORE_RANK
			NetworkManager.instance.GetInClubGameRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listInClubGameRanking.Count : " +
			          Raldavik.GAME_DATA.listInClubGameRanking.Count);
			if (Raldavik.GAME_DATA.listInClubGameRanking.Count != 0)
			{
				rankCellListMaster.ChangeList(ListType);		
			}
			RankUIManager.instance.pageID = RankUIManager.PageID.INCLUB;
		}
			break;
		case 6:
		{
			// POPULARITY
			NetworkManager.instance.GetInClubPopularityRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listInClubPopularityRanking.Count : " +
			          Raldavik.GAME_DATA.listInClubPopularityRanking.Count);
			if (Raldavik.GAME_DATA.listInClubPopularityRanking.Count != 0)
			{
				rankCellListMaster.ChangeList(ListType);
			}

			RankUIManager.instance.pageID = RankUIManager.PageID.INCLUB_2;
		}
			break;
		case 7:
		{
			// MEDAL
			NetworkManager.instance.GetInClubMedalRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listInClubMedalRanking.Count : " +
			          Raldavik.GAME_DATA.listInClubMedalRanking.Count);
			if (Raldavik.GAME_DATA.listInClubMedalRanking.Count != 0)
			{
				rankCellListMaster.ChangeList(ListType);		
			}
			RankUIManager.instance.pageID = RankUIManager.PageID.INCLUB_3;
		}
			break;
		case 8:
		{
			// SCORE
			NetworkManager.instance.GetAllGameScoreRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listAllGameScoreRanking.Count : " +
			          Raldavik.GAME_DATA.listAllGameScoreRanking.Count);
			if (Raldavik.GAME_DATA.listAllGameScoreRanking.Count != 0)
			{
				rankCellListMaster.ChangeList(ListType);		
			}
			RankUIManager.instance.pageID = RankUIManager.PageID.TOTAL;
		}
			break;
		case 9:
		{
			// POPULARITY
			NetworkManager.instance.GetAllPopularityRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listAllPopularityRanking.Count : " +
			          Raldavik.GAME_DATA.listAllPopularityRanking.Count);
			if (Raldavik.GAME_DATA.listAllPopularityRanking.Count != 0)
			{
				rankCellListMaster.ChangeList(ListType);		
			}
			RankUIManager.instance.pageID = RankUIManager.PageID.TOTAL_2;
		}
			break;
		case 10:
		{
			// RICH
			NetworkManager.instance.GetCashRanking();
			Debug.Log("RankHome -> ServerRequest() ListType:" + ListType + " -> GAME_DATA.listCashRanking.Count : " +
			          Raldavik.GAME_DATA.listCashRanking.Count);
			if (Raldavik.GAME_DATA.listCashRanking.Count != 0)
			{
				rankCellListMaster.ChangeList(ListType);		
			}
			RankUIManager.instance.pageID = RankUIManager.PageID.TOTAL_3;
		}
			break;
		}
	}

	/// <summary>
	/// Redraws the cell list for the current ListType without fetching, clearing or applying the
	/// sort that cases 0 and 1 apply in ServerRequest.
	/// </summary>
	public void ServerCallback_RankingList()
	{
		Debug.Log("RankHome -> ServerCallback_RankingList()");
		this.rankCellListMaster.ChangeList(this.ListType);
	}
#region FRIEND
	/// <summary>
	/// ListType is set before Clear and ServerRequest because the first ServerRequest call reads
	/// the field rather than its argument. The selected button gets "submenu2_on" with black text,
	/// and the other gets "submenu2_off" with gray text.
	/// </summary>
	public void TabChange_FRIEND_1()
	{	
		ListType = 0;
		Clear();
		Debug.Log("TabChange_FRIEND_1()");
		GameObject_SubTab_1.SetActive(true);
		UISprite_SubTab_1_GameRank.normalSprite = "submenu2_on";
		UISprite_SubTab_1_StarRank.normalSprite = "submenu2_off";
		
		UISprite_SubTab_1_Text_1.color = Color_Black;
		UISprite_SubTab_1_Text_2.color = Color_Gray;
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_blue";

		ServerRequest(ListType);
	}

	/// <summary>
	/// Same layout as the first friend tab with the selection reversed and a pink back panel.
	/// </summary>
	public void TabChange_FRIEND_2()
	{
		ListType = 1;
		Debug.Log("TabChange_FRIEND_2()");
		Clear();		
		GameObject_SubTab_1.SetActive(true);
		UISprite_SubTab_1_GameRank.normalSprite = "submenu2_off";
		UISprite_SubTab_1_StarRank.normalSprite = "submenu2_on";
		UISprite_SubTab_1_Text_1.color = Color_Gray;
		UISprite_SubTab_1_Text_2.color = Color_Black;
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_pink";
		
		ServerRequest(ListType);
	}
#endregion
#region NEAR	
	/// <summary>
	/// Unlike the other tabs, this one calls ServerRequest before styling sub-tab 5. It sets both
	/// the UISprite spriteName and the UIButton normalSprite, and it leaves the back panel sprite
	/// as the previous tab set it.
	/// </summary>
	public void TabChange_NEAR_1()
	{
		ListType = 2;
		Clear();
		ServerRequest(ListType);		
		GameObject_SubTab_5.SetActive(true);
		UISprite_SubTab_5_BoyNear.spriteName = "submenu2_on";
		UISprite_SubTab_5_GirlNear.spriteName = "submenu2_off";

		UIButton_SubTab_5_BoyNear.normalSprite = "submenu2_on";
		UIButton_SubTab_5_GirlNear.normalSprite = "submenu2_off";

		UISprite_SubTab_5_Text_1.color = Color_Black;
		UISprite_SubTab_5_Text_2.color = Color_Gray;	
	}

	/// <summary>
	/// Uses ListType 11 because 3 to 10 already belong to other tabs. ServerRequest maps 11 to page
	/// NEAR_2.
	/// </summary>
	public void TabChange_NEAR_2()
	{
		ListType = 11;
		Clear();
		ServerRequest(ListType);
		GameObject_SubTab_5.SetActive(true);
		UISprite_SubTab_5_BoyNear.spriteName = "submenu2_off";
		UISprite_SubTab_5_GirlNear.spriteName = "submenu2_on";
		
		UIButton_SubTab_5_BoyNear.normalSprite = "submenu2_off";
		UIButton_SubTab_5_GirlNear.normalSprite = "submenu2_on";
		
		UISprite_SubTab_5_Text_1.color = Color_Gray;
		UISprite_SubTab_5_Text_2.color = Color_Black;		
	}
#endregion

#region VS CLUB
	/// <summary>
	/// Both club-versus-club tabs use the green back panel. Only the button sprites and text
	/// colours differ.
	/// </summary>
	public void TabChange_VSCLUB_1()
	{
		ListType = 3;
		Debug.Log("TabChange_VSCLUB_1()");
		Clear();
		GameObject_SubTab_3.SetActive(true);
		UISprite_SubTab_3_Official.normalSprite = "submenu2_on";
		UISprite_SubTab_3_Normal.normalSprite = "submenu2_off";
		
		UISprite_SubTab_3_Text_1.color = Color_Black;
		UISprite_SubTab_3_Text_2.color = Color_Gray;
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_green";
		ServerRequest(ListType);
	}

	public void TabChange_VSCLUB_2()
	{
		ListType = 4;
		Debug.Log("TabChange_VSCLUB_2()");
		Clear();
		GameObject_SubTab_3.SetActive(true);
		UISprite_SubTab_3_Official.normalSprite = "submenu2_off";
		UISprite_SubTab_3_Normal.normalSprite = "submenu2_on";
		
		UISprite_SubTab_3_Text_1.color = Color_Gray;
		UISprite_SubTab_3_Text_2.color = Color_Black;		
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_green";
		ServerRequest(ListType);
	}
#endregion
#region IN CLUB
	/// <summary>
	/// The three in-club tabs share sub-tab 2 and give the back panel blue, pink and green for
	/// ListType 5, 6 and 7.
	/// </summary>
	public void TabChange_INCLUB_1()
	{
		ListType = 5;
		Clear();
		GameObject_SubTab_2.SetActive(true);
		UISprite_SubTab_2_GameRank.normalSprite = "submenu2_on";
		UISprite_SubTab_2_StarRank.normalSprite = "submenu2_off";
		UISprite_SubTab_2_Contribute.normalSprite = "submenu2_off";

		UISprite_SubTab_2_Text_1.color = Color_Black;
		UISprite_SubTab_2_Text_2.color = Color_Gray;
		UISprite_SubTab_2_Text_3.color = Color_Gray;
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_blue";
		ServerRequest(ListType);
	}

	public void TabChange_INCLUB_2()
	{
		ListType = 6;
		Clear();
		GameObject_SubTab_2.SetActive(true);
		UISprite_SubTab_2_GameRank.normalSprite = "submenu2_off";
		UISprite_SubTab_2_StarRank.normalSprite = "submenu2_on";
		UISprite_SubTab_2_Contribute.normalSprite = "submenu2_off";

		UISprite_SubTab_2_Text_1.color = Color_Gray;
		UISprite_SubTab_2_Text_2.color = Color_Black;
		UISprite_SubTab_2_Text_3.color = Color_Gray;
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_pink";
		ServerRequest(ListType);
	}

	public void TabChange_INCLUB_3()
	{
		ListType = 7;
		Clear();
		GameObject_SubTab_2.SetActive(true);
		UISprite_SubTab_2_GameRank.normalSprite = "submenu2_off";
		UISprite_SubTab_2_StarRank.normalSprite = "submenu2_off";
		UISprite_SubTab_2_Contribute.normalSprite = "submenu2_on";

		UISprite_SubTab_2_Text_1.color = Color_Gray;
		UISprite_SubTab_2_Text_2.color = Color_Gray;
		UISprite_SubTab_2_Text_3.color = Color_Black;
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_green";
		ServerRequest(ListType);
	}
#endregion

#region TOTAL	
	/// <summary>
	/// The three overall tabs share sub-tab 4 and use ListType 8, 9 and 10.
	/// </summary>
	public void TabChange_TOTAL_1()
	{
		ListType = 8;
		Clear();
		GameObject_SubTab_4.SetActive(true);
		UISprite_SubTab_4_GameRank.normalSprite = "submenu2_on";
		UISprite_SubTab_4_StarRank.normalSprite = "submenu2_off";
		UISprite_SubTab_4_RichRank.normalSprite = "submenu2_off";
		
		UISprite_SubTab_4_Text_1.color = Color_Black;
		UISprite_SubTab_4_Text_2.color = Color_Gray;
		UISprite_SubTab_4_Text_3.color = Color_Gray;
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_blue";
		ServerRequest(ListType);
	}
	
	public void TabChange_TOTAL_2()
	{
		ListType = 9;
		Clear();
		GameObject_SubTab_4.SetActive(true);
		UISprite_SubTab_4_GameRank.normalSprite = "submenu2_off";
		UISprite_SubTab_4_StarRank.normalSprite = "submenu2_on";
		UISprite_SubTab_4_RichRank.normalSprite = "submenu2_off";
		
		UISprite_SubTab_4_Text_1.color = Color_Gray;
		UISprite_SubTab_4_Text_2.color = Color_Black;
		UISprite_SubTab_4_Text_3.color = Color_Gray;
		GameObject_MyRanking_BackPannel.spriteName = "myrankpanel_pink";
		ServerRequest(ListType);
	}
	
	/// <summary>
	/// Does not set the back panel sprite, so it keeps whatever the previous tab chose.
	/// </summary>
	public void TabChange_TOTAL_3()
	{
		ListType = 10;
		Clear();
		GameObject_SubTab_4.SetActive(true);
		UISprite_SubTab_4_GameRank.normalSprite = "submenu2_off";
		UISprite_SubTab_4_StarRank.normalSprite = "submenu2_off";
		UISprite_SubTab_4_RichRank.normalSprite = "submenu2_on";
		UISprite_SubTab_4_Text_1.color = Color_Gray;
		UISprite_SubTab_4_Text_2.color = Color_Gray;
		UISprite_SubTab_4_Text_3.color = Color_Black;
		ServerRequest(ListType);
	}
#endregion

	/// <summary>
	/// Opens the first tab of the current group when a second or third page is showing. On a first
	/// page, or any other ID, nothing happens. Example: from INCLUB_3 it runs TabChange_INCLUB_1.
	/// </summary>
	public void LeftTopTab_1Button()
	{
		Debug.Log("LeftTopTab_1Button");
		switch(RankUIManager.instance.pageID)
		{		
		case RankUIManager.PageID.FRIEND_2:
			TabChange_FRIEND_1();
			break;
		case RankUIManager.PageID.NEAR_2:
			TabChange_NEAR_1();
			break;
		case RankUIManager.PageID.VSCLUB_2:
			TabChange_VSCLUB_1();
			break;
		case RankUIManager.PageID.INCLUB_2:
		case RankUIManager.PageID.INCLUB_3:
			TabChange_INCLUB_1();
			break;
		case RankUIManager.PageID.TOTAL_2:
		case RankUIManager.PageID.TOTAL_3:
			TabChange_TOTAL_1();
			break;		
		}	
	}

	/// <summary>
	/// Opens the second tab from the group's first or third page. From FRIEND_2, NEAR_2, VSCLUB_2,
	/// INCLUB_2 or TOTAL_2 nothing happens.
	/// </summary>
	public void LeftTopTab_2Button()
	{
		Debug.Log("LeftTopTab_2Button");
		switch(RankUIManager.instance.pageID)
		{		
		case RankUIManager.PageID.FRIEND:
			Debug.Log("RankUIManager.instance.pageID = RankUIManager.PageID.FRIEND");
			TabChange_FRIEND_2();
			break;
		case RankUIManager.PageID.NEAR:
			TabChange_NEAR_2();
			break;
		case RankUIManager.PageID.VSCLUB:
			TabChange_VSCLUB_2();
			break;
		case RankUIManager.PageID.INCLUB:
		case RankUIManager.PageID.INCLUB_3:
			TabChange_INCLUB_2();
			break;
		case RankUIManager.PageID.TOTAL:
		case RankUIManager.PageID.TOTAL_3:
			TabChange_TOTAL_2();
			break;
		}
		
	}

	/// <summary>
	/// Only the INCLUB and TOTAL groups have a third tab. The FRIEND, NEAR and VSCLUB cases break
	/// without action, and NEAR_2 matches no case.
	/// </summary>
	public void LeftTopTab_3Button()
	{
		Debug.Log("LeftTopTab_3Button");
		switch(RankUIManager.instance.pageID)
		{		
		case RankUIManager.PageID.FRIEND:
		case RankUIManager.PageID.FRIEND_2:
			break;
		case RankUIManager.PageID.NEAR:
			break;
		case RankUIManager.PageID.VSCLUB:
		case RankUIManager.PageID.VSCLUB_2:
			break;
		case RankUIManager.PageID.INCLUB:
		case RankUIManager.PageID.INCLUB_2:
			TabChange_INCLUB_3();
			break;
		case RankUIManager.PageID.TOTAL:
		case RankUIManager.PageID.TOTAL_2:
			TabChange_TOTAL_3();
			break;
		}
		
	}
}
