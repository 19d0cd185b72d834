/*
 * Shows nearby recommended users one at a time or as a scrollable grid. RecallServer picks one of
 * three paths: redisplay the kept list, rebuild it from the shared GAME_DATA.listRecommendedUsers,
 * or ask NetworkManager for users once GPS coordinates exist. SetRecommendedUsers sorts the shared
 * list with CompareUsers and keeps at most 20 entries in listRecommended. SetUserInfo and the
 * Prev/Next handlers page through that list via indexRUI. SetRecommendedUsersScrollList builds one
 * prefab item per entry, and each item's name carries the user id that ClickRecommendedUser reads.
 */
using UnityEngine;
using System.Globalization;
using System.Collections.Generic;
using System;
using System.Text;

public class RecommendedUsersScript : MonoBehaviour {
	public static RecommendedUsersScript instance = null;

	public UISprite sprTitle;
	public List<Raldavik.USER_PROFILE> listRecommended = new List<Raldavik.USER_PROFILE>();

	public GameObject objScrollView;
	public GameObject objGrid;

	public GameObject objRUI;
	public GameObject objPrev;
	public GameObject objNext;

	public GameObject objWaiting;
	public GameObject objFail;

	/// <summary>
	/// Position in listRecommended of the user shown in the single-card view; the arrow buttons are
	/// enabled from this value, not from the argument passed to SetUserInfo.
	/// </summary>
	int indexRUI;
	GameObject rui;
	/// <summary>
	/// Set after the first user request so later RecallServer calls or location results do not send
	/// it again; nothing shown here clears it.
	/// </summary>
	bool isCalled;

	void Awake() {
		if(instance == null) instance = this;
		rui = Resources.Load("Prefabs/RecommendedUsersItem") as GameObject;
	}
	
	void Start () {
		indexRUI = 0;
		Clear();
	}
	
	void Update () {
	
	}

	public void Clear() {
		NGUITools.SetActive(objWaiting, false);
		NGUITools.SetActive(objFail, false);
		NGUITools.SetActive(objRUI, false);
		NGUITools.SetActive(objPrev, false);
		NGUITools.SetActive(objNext, false);
	}

	public void RecallServer() {
		bool isGo = true;

		// 현재 표시중인 유저 목록이 있으면, 다시 로딩하지 않음
		if(listRecommended != null && listRecommended.Count > 0) {
			Clear();
			// A kept index past the end, e.g. 7 when the list now has 5 entries, falls back to the
			// first user.
			if(indexRUI < 0 || indexRUI > listRecommended.Count-1) {
				indexRUI = 0;
			}
			SetUserInfo(indexRUI);
		}
		else if(Raldavik.GAME_DATA.listRecommendedUsers.Count > 0) {
			SetRecommendedUsers();
		}
		else {
			isGo = false;
		}
		
		// 1. 위치정보 수신이 완료되었으면 서버 요청 Go
		if(GPSManager.instance.IsGetData()) {
			Raldavik.GAME_DATA.latitude = GPSManager.latitude;
			Raldavik.GAME_DATA.longitude = GPSManager.longitude;
			
			if(!isCalled && Raldavik.GAME_DATA.listRecommendedUsers.Count <= 0) {
				NetworkManager.instance.GetRecommendedUsers();
				isCalled = true;
			}
		}
		// 2. GPS 정보를 가져오지 않았으면 정보 가져오기
		else {
			// No request is made on this path; OnLocationComplete sends it when given 1.
			GPSManager.instance.GetLocation(10);
		}
	}

	// 성공시 서버 부르기
	public void OnLocationComplete(int _res) {
		// 위치정보 획득 실패시 오류 메세지
		if(_res == 2) {
			// Result 2 and every value other than 1 hide all panels and show the failure panel.
			Clear();
			NGUITools.SetActive(objFail, true);
		}
		// 성공시 유저 목록 요청
		else if(_res == 1) {
			if(!isCalled && Raldavik.GAME_DATA.listRecommendedUsers.Count <= 0) {
				NetworkManager.instance.GetRecommendedUsers();
				isCalled = true;
			}
		}
		// 우선 0으로 리턴되는 값 없이 일단 다 통신 생각
		else {
			Clear();
			NGUITools.SetActive(objFail, true);
		}
	}

	/// <summary>
	/// Builds the displayed list from the shared server list; a null or empty shared list shows the
	/// failure panel and leaves listRecommended as it was.
	/// </summary>
	public void SetRecommendedUsers() {
		Clear();
		
		if(Raldavik.GAME_DATA.listRecommendedUsers == null) {
			NGUITools.SetActive(objFail, true);
			return;
		}
		
		if(Raldavik.GAME_DATA.listRecommendedUsers.Count <= 0) {
			NGUITools.SetActive(objFail, true);
			return;
		}

		// Sorts the shared GAME_DATA list in place, so its order changes for every other reader of
		// that list too.
		Raldavik.GAME_DATA.listRecommendedUsers.Sort(CompareUsers);
		listRecommended.Clear();
		int count = Raldavik.GAME_DATA.listRecommendedUsers.Count;
		// GetRange copies the first entries into a new list: with 35 users from the server, count
		// is 35 and listRecommended gets the 20 best-ranked; with 8, all 8 are kept.
		listRecommended = Raldavik.GAME_DATA.listRecommendedUsers.GetRange(0, Math.Min(20, Raldavik.GAME_DATA.listRecommendedUsers.Count));
		
		Debug.Log(string.Format("RecommendedUsers : server response count {0}, SetUserInfo list count {1}", count, listRecommended.Count));

		indexRUI = 0;
		SetUserInfo(indexRUI);
	}
	/// <summary>
	/// Orders users by gender, then by having a photo, then by distance from the player, then by
	/// closeness of age to the player, and finally by descending user_uid. With gender values 1 and
	/// 2, a player whose own gender is 1 gets gender 2 first, and any other player gets gender 1
	/// first.
	/// </summary>
	private int CompareUsers(Raldavik.USER_PROFILE obj1, Raldavik.USER_PROFILE obj2) {
		int res = 0;
		
		// 1. 성별이 다른 경우 (이성인 경우)
		if(Raldavik.GAME_DATA.gender == 1)
			res = obj2.gender.CompareTo(obj1.gender);
		else
			res = obj1.gender.CompareTo(obj2.gender);
		
		// 2. 성별이 같은 경우 => 사진이 있는 사람 (null, empty 가 false)
		if(res == 0)
			res = string.IsNullOrEmpty(obj1.photo).CompareTo(string.IsNullOrEmpty(obj2.photo));
		
		// 3. 모두 사진이 있는 경우 => 거리순.
		if(res == 0) {
			// Coordinates arrive as strings and are parsed with the invariant culture so a '.'
			// decimal separator is read the same on every device locale.
			float lat1 = float.Parse(obj1.latitude, CultureInfo.InvariantCulture);
			float lon1 = float.Parse(obj1.longitude, CultureInfo.InvariantCulture);
			float lat2 = float.Parse(obj2.latitude, CultureInfo.InvariantCulture);
			float lon2 = float.Parse(obj2.longitude, CultureInfo.InvariantCulture);
			
			res = (GPSManager.instance.GetDistanceFromMe(lat1, lon1)).CompareTo(GPSManager.instance.GetDistanceFromMe(lat2, lon2));
		}
		
		// 4. 거리가 비슷한 경우 => 대충 나이 차이가 작은 사람
		if(res == 0) {
			// Smaller absolute age gap to the player wins: with the player 25, ages 27 and 20 give
			// gaps 2 and 5, so the 27-year-old comes first.
			int age1 = UtilManager.instance.GetAgeFromBirth(obj1.birth);
			int age2 = UtilManager.instance.GetAgeFromBirth(obj2.birth);
			int myAge = UtilManager.instance.GetAgeFromBirth(Raldavik.GAME_DATA.birth);
			
			int diff1 = Mathf.Abs(myAge - age1);
			int diff2 = Mathf.Abs(myAge - age2);
			
			res = diff1.CompareTo(diff2);
		}
		
		// 5. 나이 차이도 비슷한 경우 => 랜덤 상태이므로, ID 큰 사람
		if(res == 0) {
			// Reversed comparison puts the larger user_uid first and gives users with different
			// ids a fixed order.
			res = obj2.user_uid.CompareTo(obj1.user_uid);
		}
		
		return res;
	}

	// index 번째의 데이터로 정보 표시
	public void SetUserInfo(int i) {
		// An empty list leaves the panels untouched; an out-of-range index shows the first user
		// and also resets indexRUI.
		if(listRecommended.Count <= 0) return;

		if(i < 0 || i > listRecommended.Count-1) {
			indexRUI = 0;
			i = 0;
		}
		
		NGUITools.SetActive(objWaiting, false);
		NGUITools.SetActive(objFail, false);
		NGUITools.SetActive(objRUI, true);
		
		// 1. Gender Frame
		UISprite spr = objRUI.transform.FindChild("Frame").GetComponent<UISprite>();
		if(listRecommended[i].gender == 1)
			spr.spriteName = "userpanel-middle-boy";
		else
			spr.spriteName = "userpanel-middle-girl";
		
		//2. nickname
		UILabel lbl = objRUI.transform.FindChild("Nickname").GetComponent<UILabel>();
		lbl.text = listRecommended[i].nickname;
		if(listRecommended[i].gender == 1) lbl.color = new Color32(20, 148, 238, 255);
		else lbl.color = new Color32(219, 40, 94, 255);
		
		// 3. image
		UITexture tex = objRUI.transform.FindChild("Texture").GetComponent<UITexture>();
		tex.mainTexture = PhotoManager.instance.GetDefaultPhoto(listRecommended[i].gender);
		// 3-2. image change
		PhotoManager.instance.GetPhoto(listRecommended[i].photo, tex);
		
		// 4. data
		// 별자리, 혈액형, 나이, 지역, 거리
		StringBuilder sb = new StringBuilder();
		UILabel lblPro = objRUI.transform.FindChild("Profile").GetComponent<UILabel>();
		// constellation and areano are 1-based, so 1 reads element 0 of each resource string list.
		string strConstellation = ResourceManager.instance.listStrConstellation[listRecommended[i].constellation - 1];
		int age = UtilManager.instance.GetAgeFromBirth(listRecommended[i].birth);
		string strLocation = ResourceManager.instance.listStrLocation[listRecommended[i].areano - 1];
		float distance = GPSManager.instance.GetDistanceFromMe(float.Parse(listRecommended[i].latitude, CultureInfo.InvariantCulture), float.Parse(listRecommended[i].longitude, CultureInfo.InvariantCulture));
		// Distances over 9999 km show as 9999, and those over 1000 km are rounded up to whole
		// kilometres so they print without a decimal.
		if(distance > 9999f) distance = 9999f;
		else if(distance > 1000f) distance = Mathf.Ceil(distance);
		// One decimal is shown only when the fraction is at least 0.1: 3.47 prints as 3.5Km, 12.04
		// as 12Km, and 1500.3 becomes 1501Km. The [20f930]...[-] markup colours the distance in
		// the NGUI label.
		if(distance % 1f >= 0.1f) sb.AppendFormat("{0} {1} {2} {3} [20f930]{4:0.0}Km[-]", strConstellation, listRecommended[i].blood_type, age, strLocation, distance);
		else sb.AppendFormat("{0} {1} {2} {3} [20f930]{4:0}Km[-]", strConstellation, listRecommended[i].blood_type, age, strLocation, distance);
		lblPro.text = sb.ToString();
		
		// 5. arrow. 0 : disable prev, count-1 : disable next
		if(indexRUI == 0)
			NGUITools.SetActive(objPrev, false);
		else
			NGUITools.SetActive(objPrev, true);
		
		// Prev is hidden on the first user and Next on the last; with a single user both are
		// hidden.
		if(indexRUI == listRecommended.Count-1)
			NGUITools.SetActive(objNext, false);
		else
			NGUITools.SetActive(objNext, true);
	}

	public void SetRecommendedUsersScrollList() {
		//1. destroy all child
		for(int i=0, iMax=objGrid.transform.childCount; i<iMax; i++) {
			// Always removes child 0 because DestroyImmediate takes it out of the hierarchy at
			// once and the next child moves to index 0. iMax is read before the loop begins, so
			// the shrinking child count does not end it early.
			Transform childItem = objGrid.transform.GetChild(0);
			objGrid.GetComponent<UIGrid>().RemoveChild(childItem);
			GameObject.DestroyImmediate(childItem.gameObject);
		}
		
		//2. create all object to item
		GameObject obj;
		if(rui == null)
			rui = Resources.Load("Prefabs/RecommendedUsersItem") as GameObject;
		
		for(int i=0, iMax=listRecommended.Count; i<iMax; i++) {
			obj = Instantiate(rui) as GameObject;
			obj.layer = objGrid.layer;
			// The item name stores the user id as text; ClickRecommendedUser parses it back with
			// long.Parse.
			obj.name = listRecommended[i].user_uid.ToString();
			
			// 1. Gender Frame
			UISprite spr = obj.transform.FindChild("Frame").GetComponent<UISprite>();
			if(listRecommended[i].gender == 1)
				spr.spriteName = "userpanel-middle-boy";
			else
				spr.spriteName = "userpanel-middle-girl";
			
			//2. nickname
			UILabel lbl = obj.transform.FindChild("Nickname").GetComponent<UILabel>();
			lbl.text = listRecommended[i].nickname;
			if(listRecommended[i].gender == 1) lbl.color = new Color32(20, 148, 238, 255);
			else lbl.color = new Color32(219, 40, 94, 255);
			
			// 3. image
			UITexture tex = obj.transform.FindChild("Texture").GetComponent<UITexture>();
			tex.mainTexture = PhotoManager.instance.GetDefaultPhoto(listRecommended[i].gender);
			// 3-2. image change
			PhotoManager.instance.GetPhoto(listRecommended[i].photo, tex);

			// 4. data
			// 별자리, 혈액형, 나이, 지역, 거리
			StringBuilder sb = new StringBuilder();
			UILabel lblPro = obj.transform.FindChild("Profile").GetComponent<UILabel>();
			string strConstellation = ResourceManager.instance.listStrConstellation[listRecommended[i].constellation - 1];
			int age = UtilManager.instance.GetAgeFromBirth(listRecommended[i].birth);
			string strLocation = ResourceManager.instance.listStrLocation[listRecommended[i].areano - 1];
			float distance = GPSManager.instance.GetDistanceFromMe(float.Parse(listRecommended[i].latitude, CultureInfo.InvariantCulture), float.Parse(listRecommended[i].longitude, CultureInfo.InvariantCulture));
			if(distance > 9999f) distance = 9999f;
			else if(distance > 1000f) distance = Mathf.Ceil(distance);
			if(distance % 1f >= 0.1f) sb.AppendFormat("{0} {1} {2} {3} [20f930]{4:0.0}Km[-]", strConstellation, listRecommended[i].blood_type, age, strLocation, distance);
			else sb.AppendFormat("{0} {1} {2} {3} [20f930]{4:0}Km[-]", strConstellation, listRecommended[i].blood_type, age, strLocation, distance);
			lblPro.text = sb.ToString();

			// 5. Grid Add
			objGrid.GetComponent<UIGrid>().AddChild(obj.transform);
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			// 6. Add Onclick Event
			EventDelegate ed = new EventDelegate();
			// The delegate targets ClickRecommendedUser by name and binds its single GameObject
			// parameter to this item, so each button reports which user was clicked.
			ed.Set(this, "ClickRecommendedUser");
			ed.parameters[0].obj = obj;
			obj.GetComponent<UIButton>().onClick.Add(ed);
		}
		
		// 3. Reset Scroll Bar Position
		objScrollView.GetComponent<UIScrollView>().ResetPosition();
		objGrid.GetComponent<UIGrid>().Reposition();
		// Removing before adding keeps one subscription even when the list is rebuilt several
		// times; OnFinishedRecommendedUser also removes itself after the first call.
		objGrid.GetComponent<UICenterOnChild>().onFinished -= OnFinishedRecommendedUser;
		objGrid.GetComponent<UICenterOnChild>().onFinished += OnFinishedRecommendedUser;
		objGrid.GetComponent<UICenterOnChild>().Recenter();
	}

	public void OnFinishedRecommendedUser() {
		// Fades the scroll view to full opacity over one second if it is still partly transparent,
		// then lays the grid out again.
		if(objScrollView.GetComponent<UIPanel>().alpha < 1f) {
			TweenAlpha.Begin(objScrollView, 1f, 1f);
		}
		objGrid.GetComponent<UICenterOnChild>().onFinished -= OnFinishedRecommendedUser;
		objGrid.GetComponent<UIGrid>().Reposition();
	}
	
	public void ClickRecommendedUser(GameObject obj) {
		long uid = long.Parse(obj.name);

		NetworkManager.instance.GetProfileInfo(uid);
	}

	// Click (RUI : ReCommended User Info)
	public void ClickRUI() {
		// Opens the profile at once from cached details when present, fetching again only if
		// IsUserDetailRefreshOK accepts the cached refresh_time; uncached users are fetched first.
		long uid = listRecommended[indexRUI].user_uid;
		
		if(Raldavik.GAME_DATA.dicUserDetailList.ContainsKey(uid)) {
			MainUIManager.instance.LoadPage(MainUIManager.PageID.PROFILE);
			ProfileScript.instance.SetProfileInfo(uid);
			
			long time = Raldavik.GAME_DATA.dicUserDetailList[uid].refresh_time;
			if(NetworkManager.instance.IsUserDetailRefreshOK(time)) {
				NetworkManager.instance.GetProfileInfo(uid);
			}
		}
		else {
			NetworkManager.instance.GetProfileInfo(uid);
		}
	}
	/// <summary>
	/// Stops at the first user; ClickNextRUI likewise stops at the last, so indexRUI stays in
	/// range.
	/// </summary>
	public void ClickPrevRUI() {
		if(indexRUI > 0)
		{
			indexRUI--;
			SetUserInfo(indexRUI);
		}
	}
	public void ClickNextRUI() {
		if(indexRUI < listRecommended.Count-1)
		{
			indexRUI++;
			SetUserInfo(indexRUI);
		}
	}
}
