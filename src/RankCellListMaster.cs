/*
 * Builds the ranking screen's scrolling list from ranking lists already held in
 * Raldavik.GAME_DATA, and updates the player's own rank bar on RankHome. ChangeList starts the
 * SetListItem coroutine. After half a second it picks the list that matches a numeric list type,
 * writes 1-based rank numbers into it (sorting only the friend and nearby lists), and hands the
 * row count and a cell-filling callback to UIScrollView2. NearFriendAddRefresh is called
 * separately to redraw the one nearby-list row whose user matches Raldavik.FLAG.AddFriendUid.
 */
using UnityEngine;
using System.Globalization;
using System.Collections;

/// <summary>
/// ランキングセルリストマスター
/// </summary>
public class RankCellListMaster : MonoBehaviour
{
	/// <summary>
	/// Current list type; it starts at 0 and is overwritten on each SetListItem run after being
	/// compared with the requested type.
	/// </summary>
	private int				 ListType;
	public  GameObject 		 objScrollView;
	/// <summary>
	/// Row prefab loaded in Awake and passed to every scrollview.Init call.
	/// </summary>
	private GameObject 		 objPF;
	/// <summary>
	/// Number of rows for the current list, taken from the selected list's Count.
	/// </summary>
	private int				 RequestUserNumber = 0;
	private RankHome		 rankHome;
	private bool			 FirstSettingYet				= true;
	
	/// <summary>
	/// Holds the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static RankCellListMaster instance = null;
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		// プレハブ取得
		objPF = Resources.Load("Prefabs/ZR_RankingListSlot") as GameObject;
	}
	
	void Start()
	{
	    // Relies on an object named RankHome_Absolute existing when Start runs; if it is absent,
	    // Find returns null and the .transform access throws.
	    rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
	}

	/// <summary>
	/// Sort comparer for the nearby lists: ascending distance, with ties ordered by descending
	/// user_uid because the operands are swapped. For example, two users at the same distance with
	/// uids 5 and 9 sort as 9 then 5.
	/// </summary>
	private int CompareNearby(Raldavik.USER_PROFILE obj1, Raldavik.USER_PROFILE obj2)
	{
		int ret = obj1.distance.CompareTo(obj2.distance);
		if (ret == 0)
		{
			ret = obj2.user_uid.CompareTo(obj1.user_uid);
		}
		return ret;
	}
	
	/// <summary>
	/// Redraws the row for the user just added as a friend on a nearby page. &amp;&amp; binds
	/// tighter than ||, so each test reads as (page NEAR and gender X) or (page NEAR_2 and gender
	/// Y). These pairings pick the same gendered list that SetListItem shows for list types 2 and
	/// 11.
	/// </summary>
	public void NearFriendAddRefresh()
	{
		if(RankUIManager.instance.pageID==RankUIManager.PageID.NEAR && Raldavik.GAME_DATA.gender==2 || RankUIManager.instance.pageID==RankUIManager.PageID.NEAR_2 && Raldavik.GAME_DATA.gender==1)
		{
			int FriendSlotNum = 0;
			for(int i=0; i<Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count; i++)
			{
				// Finds the list position of the added user. If no entry matches, the index stays
				// 0, so the child named "0" is the one refreshed.
				if(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].user_uid == Raldavik.FLAG.AddFriendUid)
				{
					FriendSlotNum = i;
					break;
				}
			}
			// Looks up the scroll item by the list index written as a string; when no child has
			// that name, nothing is refreshed.
			Transform scrollitem = objScrollView.transform.FindChild(FriendSlotNum.ToString());
			if(scrollitem != null)
			{
				scrollitem.GetComponent<RankCellList>().SelectedRefresh();
			}
		}
		if(RankUIManager.instance.pageID==RankUIManager.PageID.NEAR && Raldavik.GAME_DATA.gender==1 || RankUIManager.instance.pageID==RankUIManager.PageID.NEAR_2 && Raldavik.GAME_DATA.gender==2)
		{
			int FriendSlotNum = 0;
			for(int i=0; i<Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count; i++)
			{
				if(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].user_uid == Raldavik.FLAG.AddFriendUid)
				{
					FriendSlotNum = i;
					break;
				}
			}
			Transform scrollitem = objScrollView.transform.FindChild(FriendSlotNum.ToString());
			if(scrollitem != null)
			{
				scrollitem.GetComponent<RankCellList>().SelectedRefresh();
			}
		}
	}
	
	/// <summary>
	/// Coroutine that recomputes the list selected by _listType and rebuilds the scroll view. It
	/// waits 0.5 seconds first, so rapid ChangeList calls each run on their own delay.
	/// </summary>
	private IEnumerator SetListItem(int _listType)
	{
		yield return new WaitForSeconds(0.5f);
		
	    // サーバーから来るデータ
	    RequestUserNumber = 0;
		//----------リストタイプに合わせてリストからデータを引っ張り出す------------
		
		bool ChangedListType = false;
		// This comparison must come before ListType is overwritten; otherwise the scroll view
		// would never be cleared on a type change.
		if (ListType != _listType)
		{
			ChangedListType = true;
		}
		ListType = _listType;
		switch(ListType)
		{
			// フレンドのゲームランキング
			case 0:
				// The player's friend rank is reset to 0 and stays 0 unless the player's uid is
				// found. In that case the top bar is not switched on, but TopBarSetting still
				// receives rank 0.
				Raldavik.GAME_DATA.gamerank_friend = 0;
				RequestUserNumber = Raldavik.GAME_DATA.listFriendRanking.Count;
				// This is one of only two lists sorted here; the other non-nearby lists keep their
				// existing order, and rank is simply their position plus one.
				Raldavik.GAME_DATA.SortListFriendGameRanking();
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listFriendRanking[i].rank = i+1;
					if(Raldavik.GAME_DATA.listFriendRanking[i].user_uid == Raldavik.ACCOUNT_DATA.user_uid)
					{
						Raldavik.GAME_DATA.gamerank_friend = i+1;
						Raldavik.GAME_DATA.gamescore = Raldavik.GAME_DATA.listFriendRanking[i].top_game_score;
					}
				}
				//順位があるならTOPBARを表示
				if (Raldavik.GAME_DATA.gamerank_friend>0)
				{
					// TopBarOn receives 0 for game-score lists, 1 for medal lists and 2 for
					// popularity lists.
					rankHome.TopBarOn(0);
				}
				//自分の順位をセット
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp((Raldavik.GAME_DATA.exp)), Raldavik.GAME_DATA.gamerank_friend, Raldavik.GAME_DATA.gamescore, 0, 0);
				break;
		
			// フレンドの人気度ランキング
			case 1:
				Raldavik.GAME_DATA.popularityrank_friend = 0;
				RequestUserNumber = Raldavik.GAME_DATA.listFriendRanking.Count;
				Raldavik.GAME_DATA.SortListFriendPopularityRanking();				
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listFriendRanking[i].rank = i+1;
					if(Raldavik.GAME_DATA.listFriendRanking[i].user_uid == Raldavik.ACCOUNT_DATA.user_uid)
					{
						Raldavik.GAME_DATA.popularityrank_friend = i+1;
						Raldavik.GAME_DATA.popularity = Raldavik.GAME_DATA.listFriendRanking[i].popularity;
					}
				}
				//順位があるならTOPBARを表示
				if (Raldavik.GAME_DATA.popularityrank_friend>0)
				{
					rankHome.TopBarOn(2);
				}
				//自分の順位をセット
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp((Raldavik.GAME_DATA.exp)), Raldavik.GAME_DATA.popularityrank_friend, 0, 0, Raldavik.GAME_DATA.popularity);
				break;
		
			// フレンドの近くにいる(自分と異性)ランキング
			case 2:
				// Gender 2 uses the other-gender list here and gender 1 uses it in case 11. The
				// cell callback below mirrors these choices, so rows are read from the list that
				// was sorted.
				if(Raldavik.GAME_DATA.gender==2)
				{
					RequestUserNumber = Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count;
					for(int i=0; i<RequestUserNumber; ++i)
					{
						// ここで緯度経度を数値に変換
						float latitude = float.Parse(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].latitude, CultureInfo.InvariantCulture);
						float longitude = float.Parse(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].longitude, CultureInfo.InvariantCulture);
						Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].distance = GPSManager.instance.GetDistanceFromMe(latitude, longitude);
					}
					// Sorted after every distance is written, so the order reflects the current
					// position returned by GPSManager.
					Raldavik.GAME_DATA.listFriendNearbyOtherGender.Sort(CompareNearby);
				}
				else
				{
					RequestUserNumber = Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count;
					for(int i=0; i<RequestUserNumber; ++i)
					{
						// ここで緯度経度を数値に変換
						float latitude = float.Parse(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].latitude, CultureInfo.InvariantCulture);
						float longitude = float.Parse(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].longitude, CultureInfo.InvariantCulture);
						Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].distance = GPSManager.instance.GetDistanceFromMe(latitude, longitude);
					}
					Raldavik.GAME_DATA.listFriendNearbyEqualGender.Sort(CompareNearby);
				}
				break;
			
			// フレンドの近くにいる(自分と同性)ランキング
			case 11:
				if(Raldavik.GAME_DATA.gender==1)
				{
					RequestUserNumber = Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count;
					for(int i=0; i<RequestUserNumber; ++i)
					{
						// ここで緯度経度を数値に変換
						float latitude = float.Parse(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].latitude, CultureInfo.InvariantCulture);
						float longitude = float.Parse(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].longitude, CultureInfo.InvariantCulture);
						Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].distance = GPSManager.instance.GetDistanceFromMe(latitude, longitude);
					}
					Raldavik.GAME_DATA.listFriendNearbyOtherGender.Sort(CompareNearby);
				}
				else
				{
					RequestUserNumber = Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count;
					for(int i=0; i<RequestUserNumber; ++i)
					{
						// ここで緯度経度を数値に変換
						float latitude = float.Parse(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].latitude, CultureInfo.InvariantCulture);
						float longitude = float.Parse(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].longitude, CultureInfo.InvariantCulture);
						Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].distance = GPSManager.instance.GetDistanceFromMe(latitude, longitude);
					}
					Raldavik.GAME_DATA.listFriendNearbyEqualGender.Sort(CompareNearby);
				}
				break;
		
			// 部活動リストのゲームクラブミッション
			case 3:
				// Club lists have no rank bar; rank is position plus one in the order already
				// held.
				RequestUserNumber = Raldavik.GAME_DATA.listGmClubRanking.Count;
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listGmClubRanking[i].rank = i+1;
				}
				break;
			
			// 部活動リストをクリックするとでてくる部活動のクリアランキング
			case 4:
				RequestUserNumber = Raldavik.GAME_DATA.listClubRanking.Count;
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listClubRanking[i].rank = i+1;
				}
				break;
		
			// 部内のゲームランキング
			case 5:
				RequestUserNumber = Raldavik.GAME_DATA.listInClubGameRanking.Count;
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listInClubGameRanking[i].rank = i+1;
				}
				//自分の順位をセット
				if (Raldavik.GAME_DATA.gamerank_inclub>0)
				{
					rankHome.TopBarOn(0);
				}
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp((Raldavik.GAME_DATA.exp)), Raldavik.GAME_DATA.gamerank_inclub, Raldavik.GAME_DATA.gamescore, 0, 0);
				break;
			
			// 部内の人気度ランキング
			case 6:
				RequestUserNumber = Raldavik.GAME_DATA.listInClubPopularityRanking.Count;
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listInClubPopularityRanking[i].rank = i+1;
				}
				if (Raldavik.GAME_DATA.popularityrank_inclub>0)
				{
					rankHome.TopBarOn(2);
				}
				//自分の順位をセット
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp((Raldavik.GAME_DATA.exp)), Raldavik.GAME_DATA.popularityrank_inclub, 0, 0, Raldavik.GAME_DATA.popularity);
				break;
			
			// 部内のメダル献上数ランキング				
			case 7:
				RequestUserNumber = Raldavik.GAME_DATA.listInClubMedalRanking.Count;
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listInClubMedalRanking[i].rank = i+1;
				}
				if (Raldavik.GAME_DATA.medalrank_inclub>0)
				{
					rankHome.TopBarOn(1);
				}
				//自分の順位をセット
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp((Raldavik.GAME_DATA.exp)), Raldavik.GAME_DATA.medalrank_inclub, 0, Raldavik.GAME_DATA.medaldonation, 0);
				break;
		
			// 全体のゲームスコアランキング
			case 8:
				RequestUserNumber = Raldavik.GAME_DATA.listAllGameScoreRanking.Count;
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listAllGameScoreRanking[i].rank = i+1;
				}
				//順位があるならTOPBARを表示
				if (Raldavik.GAME_DATA.gamerank>0)
				{
					rankHome.TopBarOn(0);
				}
				//ログの確認用
				Debug.Log("a0a0aaa : " +  Raldavik.GAME_DATA.exp);
				Debug.Log("a0a0aaa : " +  Raldavik.GAME_DATA.gamerank);
				Debug.Log("a0a0aaa : " +  Raldavik.GAME_DATA.gamescore);
				//自分の順位をセット
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp((Raldavik.GAME_DATA.exp)), Raldavik.GAME_DATA.gamerank,  Raldavik.GAME_DATA.gamescore, 0, 0	);
				break;
			// 全体の人気度ランキング
			case 9:
				RequestUserNumber = Raldavik.GAME_DATA.listAllPopularityRanking.Count;
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listAllPopularityRanking[i].rank = i+1;
				}
				//順位があるならTOPBARを表示
				if (Raldavik.GAME_DATA.popularityrank>0)
				{
					rankHome.TopBarOn(2);
				}
				//自分の順位をセット
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp((Raldavik.GAME_DATA.exp)), Raldavik.GAME_DATA.popularityrank, 0, 0, Raldavik.GAME_DATA.popularity);
				break;
			case 10:
				// 課金ランキング
				RequestUserNumber = Raldavik.GAME_DATA.listCashRanking.Count;
				for(int i=0; i<RequestUserNumber; ++i)
				{
					Raldavik.GAME_DATA.listCashRanking[i].rank = i+1;
				}
				break;
		}
		
		//----------------------スクロールビューの初期化---------------------
		UIScrollView2 scrollview = objScrollView.GetComponent<UIScrollView2>();
		
		//リストタイプをチェンジしたならリストビューの中を空にする
		if (ChangedListType)
		{
			scrollview.RemoveAll();
		}
		
		// The count is copied into a local so the callbacks capture this run's value. ListType is
		// a field, so the callbacks read whatever value it holds when each cell is filled.
		int count = RequestUserNumber;
		//部活動のリストビュー
		if(ListType == 3 || ListType == 4)
		{
			// Club rows use a taller cell (230) than user rows (168).
			scrollview.cellHeight = 230;
			scrollview.Init(count, (item, index) => {
				// コンポーネント取得
				RankCellList rlc = item.Target.GetComponent<RankCellList>();
				// Guards against indexes outside the row count given to Init.
				if (0 <= index && index < count)
				{
					if(ListType==3)
					{
						rlc.SetDataClubProfile(Raldavik.GAME_DATA.listGmClubRanking[index], ListType);
					}
					else if(ListType==4)
					{
						rlc.SetDataClubProfile(Raldavik.GAME_DATA.listClubRanking[index], ListType);
					}
				}
			}, objPF);
		}
		//のこりのリストビュー
		else
		{
			scrollview.cellHeight = 168;
			scrollview.Init(count, (item, index) => {
				// コンポーネント取得
				RankCellList rlc = item.Target.GetComponent<RankCellList>();
				if (0 <= index && index < count)
				{
					if(ListType==0)
					{
						rlc.SetDataUserProfile(Raldavik.GAME_DATA.listFriendRanking[index], ListType);
					}
					else if(ListType==1)
					{
						rlc.SetDataUserProfile(Raldavik.GAME_DATA.listFriendRanking[index], ListType);
					}
					else if(ListType==2)
					{
						// Gender 1 reads the equal-gender list and any other value reads the
						// other-gender list, matching the branches of case 2.
						if(Raldavik.GAME_DATA.gender==1)
						{
							rlc.SetDataUserProfile(Raldavik.GAME_DATA.listFriendNearbyEqualGender[index], ListType);
						}
						else
						{
							rlc.SetDataUserProfile(Raldavik.GAME_DATA.listFriendNearbyOtherGender[index], ListType);
						}
					}
					else if(ListType==11)
					{
						if(Raldavik.GAME_DATA.gender==2)
						{
							rlc.SetDataUserProfile(Raldavik.GAME_DATA.listFriendNearbyEqualGender[index], ListType);
						}
						else
						{
							rlc.SetDataUserProfile(Raldavik.GAME_DATA.listFriendNearbyOtherGender[index], ListType);
						}
					}
					else if(ListType==5)
					{
						rlc.SetDataUserProfile(Raldavik.GAME_DATA.listInClubGameRanking[index], ListType);
					}
					else if(ListType==6)
					{
						rlc.SetDataUserProfile(Raldavik.GAME_DATA.listInClubPopularityRanking[index], ListType);
					}
					else if(ListType==7)
					{
						rlc.SetDataUserProfile(Raldavik.GAME_DATA.listInClubMedalRanking[index], ListType);
					}
					else if(ListType==8)
					{
						rlc.SetDataUserProfile(Raldavik.GAME_DATA.listAllGameScoreRanking[index], ListType);
					}
					else if(ListType==9)
					{
						rlc.SetDataUserProfile(Raldavik.GAME_DATA.listAllPopularityRanking[index], ListType);
					}
					else if(ListType==10)
					{
						rlc.SetDataUserProfile(Raldavik.GAME_DATA.listCashRanking[index], ListType);
					}
				}
			}, objPF);
		}
		
		// Called after Init so the view starts at its reset position for the new contents.
		scrollview.ResetPosition();
	}
	
	/// <summary>
	/// Copies RankHome's list type into ListType once; FirstSettingYet prevents later calls from
	/// overwriting it.
	/// </summary>
	void FirstSetting()
	{
		if(FirstSettingYet){
			RankHome home = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
			ListType = home.ListType;
			FirstSettingYet = false;
		}
	}
	
	//　外部参照用
	public void ChangeList(int _listType)
	{
		// Public entry point; the list is rebuilt only after the coroutine's delay, not when this
		// call returns.
		StartCoroutine(SetListItem(_listType));
	}
	
	public void ClearList()
	{
	}
}
