/*
 * Builds the song list shown in a scroll view from GAME_DATA.dicMusicList, filtering and ordering
 * it by the current sort type, and tracks which row is selected. The drop-down sort menu tweens
 * open and shut; isTweening blocks clicks mid-animation, and isSortMenuOpened changes only when a
 * tween finishes. A selection is held in gridIndexSelected, in each object's isSelected flag and
 * in PLAY_DATA.song_idx for TopRankerScript. Rows are found with FindChild by their list index as
 * a name, so row names must match positions in listMusicObject.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MusicListScript : MonoBehaviour {

	/// <summary>
	/// Filtered and sorted copy of the dictionary values; its positions are the grid indices used
	/// in row names and gridIndexSelected.
	/// </summary>
	public List<Raldavik.MUSIC_OBJECT> listMusicObject = new List<Raldavik.MUSIC_OBJECT>();

	public GameObject objTrunk;				// 앨범 목록
	public GameObject objScrollView;
	private GameObject objPF = null;

	public GameObject objDropMenu;			// 정렬 목록
	public GameObject objArrow;

	public GameObject objCurType;			// 현재 정렬 옵션

	private bool isTweening;				// 트위닝 중인지 아닌지
	private bool isSortMenuOpened;			// 정렬 목록이 열린 상태인지, 닫힌 상태인지

	private GameObject objRecommendedUser;      // 칭호 아이콘
	private GameObject objMusicListObject;	// 음원 오브젝트




	public static MusicListScript instance = null;

	public enum SORT_TYPE : int { ALL = 0, NEW, MYALBUM, ROUND, LEVEL, FREE }
	private SORT_TYPE curSortType;

	/// <summary>
	/// -1 means no row is selected; any other value indexes listMusicObject.
	/// </summary>
	private int gridIndexSelected = -1;
	


	void Awake(){

		if( instance == null )
		{
			instance = this;
		}

		objPF = Resources.Load("Prefabs/MusicListObject") as GameObject;

		gridIndexSelected = -1;
		// curSortType still holds its default ALL here, so the first build shows every song in ALL
		// order.
		InitMusicList();
		
		InitSortMenu();
		
		// Header sprite matching the default ALL type.
		string type = "sort6_allpopsong";
		objCurType.GetComponent<UISprite>().spriteName = type;
		objCurType.GetComponent<UIButton>().normalSprite = type;
	}

	// Use this for initialization
	void Start () {
		Debug.Log("[MusicListScript] Start");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public SORT_TYPE GetCurSortType() { 
		return curSortType; 
	}
	
	/// <summary>
	/// Only the stored type changes; the list and header sprite stay as they are until the list is
	/// rebuilt.
	/// </summary>
	public void SetSortType(int type) {
		curSortType = (SORT_TYPE)type;
	}
	
	public void InitSortMenu(){
		// Near-zero height and a 210 offset match the end state of CloseSortMenu, so OpenSortMenu
		// always tweens from the same start.
		objDropMenu.transform.localScale = new Vector3(1f, 0.0001f, 1f);
		objDropMenu.transform.localPosition = new Vector3(0f, 210f, 0f);
		isSortMenuOpened = false;
		isTweening = false;
		objDropMenu.SetActive(false);
	}

	public void InitMusicList() {
		// This list is cleared straight away by SortingListMusicObject, which refills it from the
		// dictionary under the current filter.
		listMusicObject = Raldavik.GAME_DATA.dicMusicList.Values.ToList();
		
		SetMusicList();
	}
	
	private void SetMusicList() {
		SortingListMusicObject();
		
		InitSortMenu();
	}
	
	private void SortingListMusicObject() {
		// MYALBUM keeps songs with buyID above 0, ROUND those with Season above 0, FREE those with
		// Cost 0; ALL, NEW and LEVEL keep every song and differ only in order.
		listMusicObject.Clear();

		foreach (KeyValuePair<int, Raldavik.MUSIC_OBJECT> kvp in Raldavik.GAME_DATA.dicMusicList) {
			if (curSortType == SORT_TYPE.MYALBUM) {
				if (kvp.Value.buyID > 0) {
					listMusicObject.Add(kvp.Value);
				}
			} else if (curSortType == SORT_TYPE.ROUND) {
				if (kvp.Value.Season > 0) {
					listMusicObject.Add(kvp.Value);
				}
			} else if (curSortType == SORT_TYPE.FREE) {
				if (kvp.Value.Cost == 0) {
					listMusicObject.Add(kvp.Value);
				}
			} else {
				listMusicObject.Add(kvp.Value);
			}
		}
		
		listMusicObject.Sort(CompareMusicObject);		// 리스트 재정렬
		
		SetListMusicObject();
	}

	public void SetListMusicObject(){
		//	uiscroll view 에 set 하기
		UIScrollView2 scroll = objScrollView.GetComponent<UIScrollView2>();
		int count = listMusicObject.Count;
		
		// The callback captures count and binds a row only for indices 0 to count-1.
		scroll.Init( count, delegate( UIListItem item, int index ) {
			
			MusicListObjectScript itemScript = item.Target.GetComponent<MusicListObjectScript>();
			
			if(0 <= index && index < count ){
				Raldavik.MUSIC_OBJECT mo = listMusicObject[index];				
				itemScript.SetData(mo);
			}
		},  objPF);
		
		scroll.ResetPosition();
	}

	public void UpdateMusicObject() {

		// For each listed song still in the dictionary, copies rank, score, Today, download, cost
		// and buy fields from the dictionary entry, then refreshes the row named by its list index
		// if it exists.
		for (int i = 0; i < listMusicObject.Count; i++) {

			int index = listMusicObject[i].Index;
			if (Raldavik.GAME_DATA.dicMusicList.ContainsKey(index)) {
				listMusicObject[i].myPlayRank = Raldavik.GAME_DATA.dicMusicList[index].myPlayRank;
				listMusicObject[i].myScore = Raldavik.GAME_DATA.dicMusicList[index].myScore;
				listMusicObject[i].Today = Raldavik.GAME_DATA.dicMusicList[index].Today;
				listMusicObject[i].isDownloaded = Raldavik.GAME_DATA.dicMusicList[index].isDownloaded;

				listMusicObject[i].Cost = Raldavik.GAME_DATA.dicMusicList[index].Cost;
				listMusicObject[i].buyID = Raldavik.GAME_DATA.dicMusicList[index].buyID;
				
				Transform tr = objScrollView.transform.FindChild(i.ToString());
				if (tr != null) {
					if(listMusicObject[i].isDownloaded == true) {
						NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objDownload, false);
					} else {
						NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objDownload, true);
					}

					// 투데이 프리적용, 금잔 보유함에 따라 free, lock 처리
					if (listMusicObject[i].Today > 0) {
						NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objTodayFree, true);
						NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objLock, false);
						NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objFree, false);
					} else {
						NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objTodayFree, false);
						
						if (listMusicObject[i].Cost > 0) {
							if (listMusicObject[i].buyID > 0 || UtilManager.instance.GetRemainTimeFromNow(Raldavik.GAME_DATA.song_voucher_utc) > 0) {
								NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objLock, false);
							} else {
								NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objLock, true);
								
								NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objDownload, false);
							}
							NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objFree, false);
						} else {
							NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objLock, false);
							NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objFree, true);
						}
					}
					
					UISprite sprRank = tr.GetComponent<MusicListObjectScript>().sprRank;
					sprRank.alpha = 1f;
					
					// Ranks 1 to 8 map to grades F up to SS; any other value, such as 0, hides the
					// sprite through alpha 0.
					switch (listMusicObject[i].myPlayRank) {
					case 1:
						sprRank.spriteName = "grade_F";
						break;
					case 2:
						sprRank.spriteName = "grade_E";
						break;
					case 3:
						sprRank.spriteName = "grade_D";
						break;
					case 4:
						sprRank.spriteName = "grade_C";
						break;
					case 5:
						sprRank.spriteName = "grade_B";
						break;
					case 6:
						sprRank.spriteName = "grade_A";
						break;
					case 7:
						sprRank.spriteName = "grade_S";
						break;
					case 8:
						sprRank.spriteName = "grade_SS";
						break;
					default:
						sprRank.alpha = 0f;
						break;
					}
					
					sprRank.MakePixelPerfect();
					
					UILabel lblScore = tr.GetComponent<MusicListObjectScript>().lblScore;
					// Pads to seven digits, e.g. 12345 shows as 0012345; a zero score is dimmed to
					// half alpha below.
					lblScore.text = listMusicObject[i].myScore.ToString("0000000");
					
					if (listMusicObject[i].myScore > 0) {
						lblScore.alpha = 1f;
					} else {
						lblScore.alpha = 0.5f;
					}

					// Applied last, so the badge shows only when Today is exactly 1, while any
					// Today above 0 has already hidden the lock and free badges.
					NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objTodayFree, listMusicObject[i].Today == 1 ? true : false);

				}
			}
		}
	}
	
	
	
	public void RestoreSelection(int musicIndex) {

		int gridIdx = -1;
		for (int i = 0; i < listMusicObject.Count; i++) {
			if (listMusicObject[i].Index == musicIndex) {
				gridIdx = i;
				// Setting i to Count ends the loop after the first match.
				i = listMusicObject.Count;
				
				listMusicObject[gridIdx].isSelected = true;
				
				if (gridIndexSelected != -1 && gridIndexSelected != gridIdx) {
					listMusicObject[gridIndexSelected].isSelected = false;
					
					Transform tr = objScrollView.transform.FindChild(gridIndexSelected.ToString());
					if (tr != null) {
						tr.GetComponent<MusicListObjectScript>().sprSelect.alpha = 0f;
					}
				}
				
				gridIndexSelected = gridIdx;
			}
		}

		// TopRankerScript gets PLAY_DATA.song_idx, not musicIndex.
		if (TopRankerScript.instance != null) {
			TopRankerScript.instance.SelectMusic(Raldavik.PLAY_DATA.song_idx);
		}
		
		// With no match gridIdx is still -1, and the lookup uses the name -1.
		Transform tr2 = objScrollView.transform.FindChild(gridIdx.ToString());
		if (tr2 != null) {
			tr2.GetComponent<MusicListObjectScript>().sprSelect.alpha = 1f;
		}
	}


	/// <summary>
	/// Changes only the row's icons: hides the lock and shows the download icon unless the song is
	/// already downloaded; list data is left unchanged.
	/// </summary>
	public void UnlockMusic(int musicIndex) {

		int gridIdx = -1;

		bool isDownloaded = false;
		
		for (int i = 0; i < listMusicObject.Count; i++) {
			if (listMusicObject[i].Index == musicIndex) {
				isDownloaded = listMusicObject[i].isDownloaded;

				gridIdx = i;
				i = listMusicObject.Count;				
			}
		}
		
		Transform tr = objScrollView.transform.FindChild(gridIdx.ToString());
		if (tr != null) {
			NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objLock, false);
			if (isDownloaded == true) {
				NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objDownload, false);
			} else {
				NGUITools.SetActive(tr.GetComponent<MusicListObjectScript>().objDownload, true);
			}
		}		
	}




	public void UpdateAllMusicDisplayObject() {

		SetListMusicObject();
	}
	
	
	public void ClickMusicObject(GameObject obj) {

		// A row click while the menu is open also closes it, unless a tween is running.
		if (isSortMenuOpened == true) {
			if(isTweening == false){
				CloseSortMenu();
			}
		}
		
		// The row's name is its list index; int.Parse throws if the name is not numeric.
		int index = int.Parse( obj.name );
		
		if (gridIndexSelected >= 0) {
			listMusicObject[gridIndexSelected].isSelected = false;
			
			Transform tr = objScrollView.transform.FindChild(gridIndexSelected.ToString());
			if (tr != null) {
				tr.GetComponent<MusicListObjectScript>().sprSelect.alpha = 0f;
			}
		}
		
		Raldavik.PLAY_DATA.song_idx = listMusicObject[index].Index;
		gridIndexSelected = index;
		listMusicObject[index].isSelected = true;
		
		Transform tr2 = objScrollView.transform.FindChild(index.ToString());
		if (tr2 != null) {
			tr2.GetComponent<MusicListObjectScript>().sprSelect.alpha = 1f;
		}

		if (TopRankerScript.instance != null) {
			TopRankerScript.instance.SelectMusic(Raldavik.PLAY_DATA.song_idx);
		}
	}
	
	
	
	public void ClickSorting(GameObject obj) {
		// Clicks during a tween are ignored; the first click opens the menu, and a click on an
		// entry while it is open applies that entry's name.
		if (isTweening == true) { return; }
		
		if (isSortMenuOpened == false) {
			OpenSortMenu();
		} else {
			SetSorting(obj.name);
		}
	}
	
	/// <summary>
	/// Each known name sets its type and header sprite only when it differs from the current one;
	/// an unknown name changes nothing but still closes the menu.
	/// </summary>
	public void SetSorting(string name) {
		bool isSortingChanged = false;
		
		if (name == "All") {				// "전체음원"
			if (curSortType == SORT_TYPE.ALL) {
				isSortingChanged = false;
			} else {
				isSortingChanged = true;
				curSortType = SORT_TYPE.ALL;
				
				string type = "sort6_allpopsong";
				objCurType.GetComponent<UISprite>().spriteName = type;
				objCurType.GetComponent<UIButton>().normalSprite = type;
			}
		} 
		else if (name == "New") {				// "신보"
			if (curSortType == SORT_TYPE.NEW) {
				isSortingChanged = false;
			} else {
				isSortingChanged = true;
				curSortType = SORT_TYPE.NEW;
				
				string type = "sort1_new";
				objCurType.GetComponent<UISprite>().spriteName = type;
				objCurType.GetComponent<UIButton>().normalSprite = type;
			}
		} 
		else if (name == "MyAlbum") {			// "My 앨범"
			if (curSortType == SORT_TYPE.MYALBUM) {
				isSortingChanged = false;
			} else {
				isSortingChanged = true;
				curSortType = SORT_TYPE.MYALBUM;
				
				string type = "sort2_myalbum";
				objCurType.GetComponent<UISprite>().spriteName = type;
				objCurType.GetComponent<UIButton>().normalSprite = type;
			}
		} 
		else if (name == "Round") {				// "시즌 회차별"
			if (curSortType == SORT_TYPE.ROUND) {
				isSortingChanged = false;
			} else {
				isSortingChanged = true;
				curSortType = SORT_TYPE.ROUND;
				
				string type = "sort3_tv";
				objCurType.GetComponent<UISprite>().spriteName = type;
				objCurType.GetComponent<UIButton>().normalSprite = type;
			}
		} 
		else if (name == "Level") {				// "난이도별"
			if (curSortType == SORT_TYPE.LEVEL) {
				isSortingChanged = false;
			} else {
				isSortingChanged = true;
				curSortType = SORT_TYPE.LEVEL;
				
				string type = "sort4_level";
				objCurType.GetComponent<UISprite>().spriteName = type;
				objCurType.GetComponent<UIButton>().normalSprite = type;
			}
		} 
		else if (name == "Free") {				// "FREE 리스닝"
			if (curSortType == SORT_TYPE.FREE) {
				isSortingChanged = false;
			} else {
				isSortingChanged = true;
				curSortType = SORT_TYPE.FREE;
				
				string type = "sort5_freemusic";
				objCurType.GetComponent<UISprite>().spriteName = type;
				objCurType.GetComponent<UIButton>().normalSprite = type;
			}
		}
		
		// Stored even when the sort is unchanged.
		Raldavik.GAME_DATA.musicSortType = (int)curSortType;

		// A new filter clears the selection and sets song_idx to 0, which also makes the ranking
		// panel refuse to open until a song is chosen again.
		if (isSortingChanged == true) {
			for (int i = 0, maxCount = listMusicObject.Count; i < maxCount; i++) {
				listMusicObject[i].isSelected = false;
			}
			
			gridIndexSelected = -1;
			Raldavik.PLAY_DATA.song_idx = 0;
			
			SortingListMusicObject();

			if (TopRankerScript.instance != null) {
				TopRankerScript.instance.UpdateNobody(Raldavik.PLAY_DATA.song_idx);
			}
		}
		
		// 정렬 메뉴 열려있으면 닫기
		if (isSortMenuOpened == true) {
			CloseSortMenu();
		}
	}


	/// <summary>
	/// Every key compares obj2 to obj1, so order is descending, with Index as the final tie-break.
	/// For booleans true sorts above false: if only obj1 is in the player's club,
	/// false.CompareTo(true) gives -1 and obj1 comes first.
	/// </summary>
	private int CompareMusicObject(Raldavik.MUSIC_OBJECT obj1, Raldavik.MUSIC_OBJECT obj2) {
		int compare = 0;

		if (GetCurSortType() == SORT_TYPE.ALL) {				// "전체음원"
			// 1. Embed에 따라 정렬
			compare = (obj2.Embed).CompareTo(obj1.Embed);
			
			// 2. 클럽 음원 우선노출
			if (compare == 0) {
				compare = (obj2.Clubid == Raldavik.GAME_DATA.club_id).CompareTo(obj1.Clubid == Raldavik.GAME_DATA.club_id);
			}

			// 3. 투데이 프리 노출
			if (compare == 0) {
				compare = (obj2.Today).CompareTo(obj1.Today);
			}

			// 4. 프리 음원 우선노출
			if (compare == 0) {
				compare = (obj2.Cost == 0).CompareTo(obj1.Cost == 0);
			}

			// 5. 2번 조건들을 만족할 경우, Date에 따라 정렬
			if (compare == 0) {
				compare = (obj2.Date).CompareTo(obj1.Date);
			}
		}
		else if (GetCurSortType() == SORT_TYPE.NEW) {			// "신보"
			compare = (obj2.Date).CompareTo(obj1.Date);
		}
		else if (GetCurSortType() == SORT_TYPE.MYALBUM) {		// "My 앨범"
			compare = (obj2.buyID).CompareTo(obj1.buyID);
		}
		else if (GetCurSortType() == SORT_TYPE.ROUND) {		// "시즌 회차별"
			compare = (obj2.Season).CompareTo(obj1.Season);
			if (compare == 0) {
				compare = (obj2.Round).CompareTo(obj1.Round);
			}
		}
		else if (GetCurSortType() == SORT_TYPE.LEVEL) {		// "난이도별"
			compare = (obj2.Normal).CompareTo(obj1.Normal);
			if (compare == 0) {
				compare = (obj2.Date).CompareTo(obj1.Date);
			}
		}
		else if (GetCurSortType() == SORT_TYPE.FREE) {		// "FREE 리스닝"
			compare = (obj2.Date).CompareTo(obj1.Date);
		}
		
		if (compare == 0) {
			return (obj2.Index).CompareTo(obj1.Index);
		}
		
		return compare;
	}
	
	

	
	private void OpenSortMenu() {
		
		objDropMenu.SetActive(true);
		// Both tweens take 0.1 seconds; the menu counts as open only once OnOpenTweenFinished
		// runs.
		TweenPosition.Begin(objDropMenu, 0.1f, new Vector3(0f, 0f, 0f));
		TweenScale tweenObj = TweenScale.Begin(objDropMenu, 0.1f, new Vector3(1f, 1f, 1f));
		tweenObj.SetOnFinished(OnOpenTweenFinished);
		
		isTweening = true;
	}

	private void CloseSortMenu() {
		TweenPosition.Begin(objDropMenu, 0.1f, new Vector3(0f, 210f, 0f));
		TweenScale tweenObj =  TweenScale.Begin(objDropMenu, 0.1f, new Vector3(1f, 0.0001f, 1f));
		tweenObj.SetOnFinished(OnCloseTweenFinished);

		isTweening = true;
	}
	
	public void OnOpenTweenFinished() {
		isSortMenuOpened = true;
		isTweening = false;
	}
	
	public void OnCloseTweenFinished() {
		isSortMenuOpened = false;
		isTweening = false;
		
		// Deactivated only after the collapse tween has finished, so the closing animation stays
		// visible.
		objDropMenu.SetActive(false);
	}
	

	public void ClickMusicRankTab() {
		if (isSortMenuOpened == true) {
			// Snaps the menu shut without a tween, which also clears isTweening.
			InitSortMenu();
		}
	}

}
