/*
 * Handles the side menu buttons, routing each tap either to a page within the current scene or to
 * a scene load through SceneManager. It keeps the play button sprite and the new-message badge in
 * step with MainUIManager and GAME_DATA. ClickPlay walks the main-scene flow from music list to
 * music info to the play scene, checking song access, points, note symbols and download state. The
 * popup callbacks finish the OK_CANCEL dialogs it opens and act only when handed result 0.
 */
using UnityEngine;
using System.Collections;

public class SideMenuManager : MonoBehaviour
{
	
	public static SideMenuManager instance;
	
	public GameObject objGamePlay;
	public UIPlaySound soundPlay;
	
	public AudioClip acClick;
	public AudioClip acStart;
	public GameObject GameIntroAnimation;
	
	public GameObject objNewMessage;
	
	void Awake ()
	{
		if (instance == null)
			instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
	
	public void UpdateSideMenu ()
	{
		//Play Button Change
		if (MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.RESULT) {
			// On the result page the play button shows the music-select sprite, and every other
			// page shows the play sprite; the background and the button's normal sprite are set
			// together so they match.
			objGamePlay.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "musicselect";
			objGamePlay.transform.FindChild ("Button").GetComponent<UIButton> ().normalSprite = "musicselect";
		} else {
			objGamePlay.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "play";
			objGamePlay.transform.FindChild ("Button").GetComponent<UIButton> ().normalSprite = "play";
		}
		
		//New Message
		if(Raldavik.GAME_DATA.isNewMessage) {
			NGUITools.SetActive(objNewMessage, true);
		}
		else {
			NGUITools.SetActive(objNewMessage, false);
		}
	}
	
	public void ClickShop ()
	{
		if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN) {
			if (MainUIManager.instance.GetCurPageID () != MainUIManager.PageID.SHOP) {
				MainUIManager.instance.LoadPage (MainUIManager.PageID.SHOP);
			}
		} else {
			// Outside the main scene, the main scene is loaded with the shop page and its diamond
			// sub-page.
			SceneManager.instance.LoadSceneAndPage (SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
		}
	}
	
	public void ClickRanking ()
	{
		Raldavik.FLAG.rank_home_flag = 0;
		SceneManager.instance.LoadScene (SceneManager.SceneID.RANK);
	}
	
	public void ClickClub ()
	{
		// Only a member with a positive club_id fetches club home data; others get in-game message
		// 41 as a popup.
		if (Raldavik.GAME_DATA.club_id > 0) {
			NetworkManager.instance.GetClubHome (Raldavik.GAME_DATA.club_id);
		} else {
			PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [41]);
		}
	}

	public void EnterClub (long _clubId)
	{
		Raldavik.FLAG.club_home_id = _clubId;
		NetworkManager.instance.GetClubHome (Raldavik.FLAG.club_home_id);
	}

	public void CallbackClubHomeData (long _clubId, int _gm_club_type)
	{
		Debug.Log ("SideMenuManager -> CallbackClubHomeData() -> GAME_DATA.club_id : " + Raldavik.GAME_DATA.club_id + " _clubId : " + _clubId);
		Raldavik.FLAG.club_home_id = _clubId;
		Raldavik.FLAG.club_home_flag = 0;
		
		// A type of 1 marks the club as official and 0 as not; any other value keeps the previous
		// flag.
		if (_gm_club_type == 1) {
			Raldavik.FLAG.club_now_view_official = true;
		}
		
		if (_gm_club_type == 0) {
			Raldavik.FLAG.club_now_view_official = false;
		}
				
		SceneManager.instance.LoadScene (SceneManager.SceneID.CLUB);
	}

	public void ClickFriends ()
	{
		if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE) {
			MessageUIManager.instance.LoadPage (MessageUIManager.PageID.FRIENDLIST);
		} else {
			SceneManager.instance.LoadSceneAndPage (SceneManager.SceneID.MESSAGE, (int)MessageUIManager.PageID.FRIENDLIST);
		}
	}
	
	public void ClickMessage ()
	{
		if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE) {
			MessageUIManager.instance.LoadPage (MessageUIManager.PageID.CHATLIST);
		} else {
			SceneManager.instance.LoadSceneAndPage (SceneManager.SceneID.MESSAGE, (int)MessageUIManager.PageID.CHATLIST);
		}
	}
	
	public void ClickPlay ()
	{
		// Without network the tap is only logged and ignored, before any sound or page change.
		if (Application.internetReachability == NetworkReachability.NotReachable){
			Debug.LogError("Network is NotReachable.");
			return;
		}
		
		soundPlay.audioClip = acClick;
		//1. play page 아닌데 눌러지면 play page로 옮겨서 로딩처리
		if (SceneManager.instance.sceneID == SceneManager.SceneID.MAIN) {
			if (MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.MUSICLIST) {
				// A song_idx of 0 or less means no song is chosen, which shows message 7 instead.
				if (Raldavik.PLAY_DATA.song_idx > 0) {
					bool isGo = false;
					// Play is allowed while the voucher still has time, when Today is positive,
					// for songs with no positive Cost, or for paid songs with a positive buyID.
					// Only a paid song without a buyID opens the buy menu for the selected song.
					if (UtilManager.instance.GetRemainTimeFromNow(Raldavik.GAME_DATA.song_voucher_utc) > 0) {
						isGo = true;
					} else if (Raldavik.GAME_DATA.dicMusicList [Raldavik.PLAY_DATA.song_idx].Today > 0) {
						isGo = true;
					} else if (Raldavik.GAME_DATA.dicMusicList [Raldavik.PLAY_DATA.song_idx].Cost > 0) {
						if (Raldavik.GAME_DATA.dicMusicList [Raldavik.PLAY_DATA.song_idx].buyID > 0) {
							isGo = true;
						} else {
							isGo = false;
						}
					} else {
						isGo = true;
					}

					if (isGo) {
						MainUIManager.instance.LoadPage (MainUIManager.PageID.MUSICINFO);
					} else {
						PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.SONG_BUY);
						SongBuyPopupMaster.instance.SetDisplayData(Raldavik.PLAY_DATA.song_idx);
					}
				} else {
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [7]);   //7 : 곡 선택을 해주세요.
				}	
			} else if (MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.MUSICINFO) {
				//1. 포인트 check
				if (Raldavik.GAME_DATA.point < Raldavik.PLAY_DATA.use_item_cost) {
					// Checks run in the order points, note symbols, then download, and only the
					// first failing check shows its popup; each popup's callback acts on result 0.
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [27], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject (CallbackMoveToPointShop));
				}
				//2. 노트 check
				else if (Raldavik.GAME_DATA.notesymbols <= 0) {
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [28], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject (CallbackMoveToNoteShop));
				} else if(Raldavik.GAME_DATA.dicMusicList[Raldavik.PLAY_DATA.song_idx].isDownloaded == false) {
					PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[128], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject(MusicDownloadComfirm));
				} else {
					// All checks passed: background music stops and StartDelay plays the intro
					// before the play scene loads.
					SceneManager.instance.StopBGM ();
					SoundManager.instance.PlaySound ((int)SoundManager.SoundID.BTN_START);
					StartCoroutine (StartDelay ());		
				}
			} else {
				if (Raldavik.OPTION_DATA.TutorialCompleted == true) {
					//2. 아니면 일단 MusicList로 이동
					MainUIManager.instance.LoadPage (MainUIManager.PageID.MUSICLIST);
				} else {
					// Until the tutorial flag is set, other main-scene pages offer the tutorial
					// instead of opening the music list.
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [104],
				                                 PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject (TutorialOK));
				}
			}
		}
		//3. play page면서 play 페이지 일때는 바로 이동해서 시작
		else {
			// From any other scene the tap only loads the main scene at the music list page.
			SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.MUSICLIST);
		}
	}

	void MusicDownloadComfirm(int result) {
		if(result == 0) {
			PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.DOWNLOAD_MUSIC);
			// Opens the download menu and requests the file for the selected song's Index.
			CsMusicDownLoader.instance.DownLoadRequest(Raldavik.GAME_DATA.dicMusicList[Raldavik.PLAY_DATA.song_idx].Index, true);
		}
	}

	IEnumerator StartDelay ()
	{
		GameIntroAnimation.SetActive (true);
		Raldavik.FLAG.NowIntroAnimation = true;
		// The intro animation and the NowIntroAnimation flag stay set while this wait runs; the
		// play scene loads only after 3.05 seconds.
		yield return new WaitForSeconds (3.05f);
		SceneManager.instance.LoadScene (SceneManager.SceneID.PLAY);
	}
	
	public void TutorialOK (int result)
	{
		//튜토리얼 완료 여부에 따라 노출되지 않도록 처리
		if (result == 0) {
			// Either answer marks the tutorial completed and saves it, so ClickPlay stops offering
			// it after any answer; only result 0 also starts the play scene in tutorial mode.
			Raldavik.OPTION_DATA.TutorialCompleted = true;
			UtilManager.instance.SavePlayData ();
			SoundManager.instance.PlaySound ((int)SoundManager.SoundID.BTN_START);
			Raldavik.FLAG.tutorial_mode = true;
			SceneManager.instance.LoadScene (SceneManager.SceneID.PLAY);
		} else {
			//튜토리얼 오픈하지 않을 경우, true 값 저장
			Raldavik.OPTION_DATA.TutorialCompleted = true;
			UtilManager.instance.SavePlayData ();
		}
	}
	
	//포인트 샵으로 이동
	public void CallbackMoveToPointShop (int result)
	{
		//클릭 여부 체크
		if (result == 0) {
			MainUIManager.instance.LoadPage (MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_POINT);
		}
	}
	
	//노트 샵으로 이동
	public void CallbackMoveToNoteShop (int result)
	{
		//클릭 여부 체크
		if (result == 0) {
			MainUIManager.instance.LoadPage (MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_NOTE);
		}
	}
	
	public void GameOverPopup (int result)
	{
		// The popup result is ignored; the result page always loads.
		MainUIManager.instance.LoadPage (MainUIManager.PageID.RESULT);
	}
}
