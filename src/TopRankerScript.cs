/*
 * Shows the top-ranked player for the selected song, or a nobody panel when there is none.
 * SelectMusic displays any cached entry from GAME_DATA.dicMusicTop1List and requests a fresh one.
 * UpdateTop1 and UpdateNobody then redraw only when the response matches the song in
 * PLAY_DATA.song_idx, and ClickMusicTop1 opens that player's profile.
 */
using UnityEngine;
using System.Globalization;
using System.Text;

public class TopRankerScript : MonoBehaviour {
	public static TopRankerScript instance = null;
	public GameObject objNobody;
	public GameObject objTop1;

	int indexMusicTop1;
	Raldavik.USER_PROFILE ufTop1 = new Raldavik.USER_PROFILE();
	
	void Awake() {
		if(instance == null) instance = this;
	}
	
	void Start () {
		NGUITools.SetActive(objNobody, false);
		NGUITools.SetActive(objTop1, false);
	}
	
	void Update () {
	
	}

	public void Clear() {
		NGUITools.SetActive(objNobody, false);
		NGUITools.SetActive(objTop1, false);
	}

	public void SelectMusic(int indexSelect) {
		Debug.Log(string.Format("TopRanker-SelectMusic : MusicID={0}, PlayID={1}", indexSelect, Raldavik.PLAY_DATA.song_idx));
		if(Raldavik.GAME_DATA.dicMusicTop1List.ContainsKey(indexSelect)) {
			SetTop1Info(indexSelect);
		}
		// The request is sent even when a cached entry was just shown, so the view may be redrawn
		// from the newer data.
		NetworkManager.instance.GetMusicTop1(indexSelect);
	}

	// ResultFirstRank의 조건적 통신 시, 통신 결과가 Ranker가 없을 때
	public void UpdateNobody(int indexUpdate) {
		Debug.Log("Server Response or Sort List : No Ranker");

		// 1. 서버에서 넘어온 Index가 없는 경우
		if(Raldavik.PLAY_DATA.song_idx == indexUpdate || indexUpdate == 0) {
			// Applies for the currently played song or for index 0; a response for another song
			// leaves the panels alone.
			NGUITools.SetActive(objNobody, true);
			NGUITools.SetActive(objTop1, false);
		}
	}

	public void UpdateTop1(int indexUpdate) {
		// Results for a song other than the current one are ignored, so a late reply cannot
		// overwrite the shown player.
		if(Raldavik.PLAY_DATA.song_idx == indexUpdate) {
			SetTop1Info(indexUpdate);
		}
	}
	
	public void SetTop1Info(int index) {
		// A missing key and a null entry both show the nobody panel.
		if(!Raldavik.GAME_DATA.dicMusicTop1List.ContainsKey(index) || Raldavik.GAME_DATA.dicMusicTop1List[index] == null) {
			NGUITools.SetActive(objNobody, true);
			NGUITools.SetActive(objTop1, false);
		}
		else {
			Raldavik.USER_PROFILE up = Raldavik.GAME_DATA.dicMusicTop1List[index];
			NGUITools.SetActive(objNobody, false);
			NGUITools.SetActive(objTop1, true);
			
			// 3-1-1. Profile Frame
			UISprite spr = objTop1.transform.FindChild("Frame").GetComponent<UISprite>();
			if(up.gender == 1)
				spr.spriteName = "userpanel-middle-boy";
			else
				spr.spriteName = "userpanel-middle-girl";
			
			// 3-1-2. nickname
			UILabel lbl = objTop1.transform.FindChild("Nickname").GetComponent<UILabel>();
			lbl.text = up.nickname;
			if(up.gender == 1) lbl.color = new Color32(20, 148, 238, 255);
			else lbl.color = new Color32(219, 40, 94, 255);
			
			// 3-1-3. score
			UILabel lblSc = objTop1.transform.FindChild("Score").GetComponent<UILabel>();
			// Score is zero-padded to seven digits: 12345 prints as 0012345.
			lblSc.text = up.song_score.ToString("0000000");
			
			// 3-1-4. image
			UITexture tex = objTop1.transform.FindChild("Texture").GetComponent<UITexture>();
			tex.mainTexture = PhotoManager.instance.GetDefaultPhoto(up.gender);
			// 3-1-5. image change
			PhotoManager.instance.GetPhoto(up.photo, tex);
			
			// 3-1-6. data
			// 별자리, 혈액형, 나이, 지역, 거리
			StringBuilder sb = new StringBuilder();
			UILabel lblPro = objTop1.transform.FindChild("Profile").GetComponent<UILabel>();
			string strConstellation = ResourceManager.instance.listStrConstellation[up.constellation - 1];
			int age = UtilManager.instance.GetAgeFromBirth(up.birth);
			string strLocation = ResourceManager.instance.listStrLocation[up.areano - 1];

			float distance = GPSManager.instance.GetDistanceFromMe(float.Parse(up.latitude, CultureInfo.InvariantCulture), float.Parse(up.longitude, CultureInfo.InvariantCulture));
			// Same distance clamping and one-decimal rule as the recommended users view, but laid
			// out on three lines: age, then area and distance, then blood type and constellation.
			if(distance > 9999f) distance = 9999f;				
			else if(distance > 1000f) distance = Mathf.Ceil(distance);
			if(distance % 1f >= 0.1f) sb.AppendFormat("{0}\n{1} [20f930]{2:0.0}Km[-]\n{3} {4} ", age, strLocation, distance, up.blood_type, strConstellation);
			else sb.AppendFormat("{0}\n{1} [20f930]{2:0}Km[-]\n{3} {4} ", age, strLocation, distance, up.blood_type, strConstellation);
			lblPro.text = sb.ToString();
		}
	}

	public void ClickMusicTop1() {
		// Reads the top player of the current song from the cache; cached profiles open at once
		// and refresh only when IsUserDetailRefreshOK allows, while others are fetched first.
		long uid = Raldavik.GAME_DATA.dicMusicTop1List[Raldavik.PLAY_DATA.song_idx].user_uid;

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
}
