/*
 * Manages the game's scene flow and background music from one object that survives scene loads,
 * and turns the Escape key into a back action for whichever scene and page is showing. LoadScene,
 * LoadSceneAndPage, NextScene and PrevScene all start the _LoadLevel coroutine, which drives the
 * progress bar; OnLevelWasLoaded then finishes the bar and, when a page was requested, opens it
 * through that scene's UI manager. Each of these entry points sets sceneID (and loadingPageID)
 * before calling PlayBGMByScene, which picks the track from those two values. ClickBackButton
 * reads the current page from the per-scene UI managers and either moves back a page, changes
 * scene, or offers to quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Raldavik;

/// <summary>
/// ゲーム全体におけるマネージャー
/// シーン管理、システム共通(BottomMenu)管理
/// </summary>
public class SceneManager : MonoBehaviour
{
	private static SceneManager _instance = null;
	/// <summary>
	/// Logs an error when no instance has registered yet, but still returns the null value, so
	/// callers must not run before Awake.
	/// </summary>
	public static SceneManager instance
	{
		get
		{
			if(_instance == null)
			{
				Debug.LogError("SceneManager is null.");
			}
			return _instance;
		}
	}

	/// <summary>
	/// The integer values are passed directly to Application.LoadLevelAsync as build indices, so
	/// TITLE loads level 1 and CLUB loads level 6.
	/// </summary>
	public enum SceneID
	{
		TITLE = 1,		//イントロ
		LOGIN,
		MAIN,			//メインメニュー
		PLAY,			//プレイ画面
		SPIRIT,
		CLUB,
		RANK,
		MESSAGE,

		/// <summary>
		/// Upper bound for NextScene; moving forward from MESSAGE (8) yields 9, which equals END,
		/// so no load happens.
		/// </summary>
		END,
	};

	public SceneID sceneID;

	/// <summary>
	/// loadingSceneID, loadingPageID and loadingSubPageID are filled by LoadSceneAndPage and read
	/// by OnLevelWasLoaded; loadingPageID is also read by PlayBGMByScene to pick the MAIN scene's
	/// track.
	/// </summary>
	private int loadingSceneID;
	private int loadingPageID;
	private int loadingSubPageID;
	public bool isCallPageAfterLoad;

	/// <summary>
	/// Each value is used as an index into bgmList, so the inspector array must follow this order.
	/// </summary>
	public enum BgmID
	{
		TITLE = 0,
		MUSIC_SELECT,
		RESULT,
		LOBBY,
		SHOP,
		CLUB,
		RANKING,
	};
	public BgmID bgmID;

	public AudioClip[] bgmList;
	private AudioSource asBGM;

	/// <summary>
	/// isOncePlaying and idLoopAfterOnce are set by PlayBGMOnceAndLoop and polled in Update to
	/// start the looping track once the one-shot clip ends.
	/// </summary>
	private bool isOncePlaying;
	private int idLoopAfterOnce;
	/// <summary>
	/// Stops the quit popup from being opened again while one is showing; OnGameExitPopup clears it
	/// on cancel and _LoadLevel clears it when a load completes.
	/// </summary>
	private bool isQuitPopup;
	public bool isAutoLogin;

	public struct _PAGE_HISTORY
	{
		public int scene;
		public int page;
		public int subpage;
	}
	public List<_PAGE_HISTORY> listPageHistory = new List<_PAGE_HISTORY>();


	/// <summary>
	/// The first instance registers itself and persists across loads; a later copy destroys its
	/// GameObject.
	/// </summary>
	void Awake()
	{
		if(_instance == null)
		{
			Debug.Log("New SceneManager.");
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Debug.Log("SceneManager is duplicated.");
			Destroy(gameObject);
		}

		sceneID = SceneID.TITLE;
		bgmID = BgmID.TITLE;

		loadingSceneID = (int)SceneID.TITLE;
		loadingPageID = 0;
		loadingSubPageID = 0;
		isCallPageAfterLoad = false;

		isOncePlaying = false;
		isQuitPopup = false;
		isAutoLogin = false;

		// Background music goes through the AudioSource on this same GameObject.
		asBGM = gameObject.GetComponent<AudioSource>();
	}


	// Use this for initialization
	void Start()
	{
		PlayBGMByScene();
		// UtilManager must already exist here, since Start runs after every Awake in the first
		// scene.
		UtilManager.instance.LoadSoundVolume();
	}

	// Update is called once per frame
	void Update()
	{
		if(isOncePlaying)
		{
			// A one-shot clip is non-looping, so isPlaying turning false means it has ended; the
			// looping track then begins on that frame.
			if(!asBGM.loop && !asBGM.isPlaying)
			{
				PlayBGM(idLoopAfterOnce);
				isOncePlaying = false;
			}
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClickBackButton();
		}
	}

	void OnLevelWasLoaded(int level)
	{
		PopupManager.instance.SetProgressValue(1.0f);
		// The string must match the method name exactly; the short delay leaves the full bar
		// visible briefly before it is hidden.
		Invoke("DisableProgress", 0.2f);

		if(isCallPageAfterLoad == false)
			return;

		Debug.Log(string.Format("CallPageAfterLoad OK : sceneID={0} loadPage={1}", sceneID, loadingPageID));

		// The page is opened only when the loaded level is the requested one; any other level
		// leaves isCallPageAfterLoad set until the requested level arrives.
		if(loadingSceneID == level)
		{
			switch(loadingSceneID)
			{
				case (int)SceneID.LOGIN:
					LoginManager.instance.LoadPage((LoginManager.PageID)loadingPageID);
					break;
				case (int)SceneID.MAIN:
					// Only the MAIN scene forwards the sub-page; the other managers receive just
					// the page ID.
					MainUIManager.instance.LoadPage((MainUIManager.PageID)loadingPageID, loadingSubPageID);
					break;
				case (int)SceneID.CLUB:
					ClubUIManager.instance.LoadPage((ClubUIManager.PageID)loadingPageID);
					break;
				case (int)SceneID.RANK:
					RankUIManager.instance.LoadPage((RankUIManager.PageID)loadingPageID);
					break;
				case (int)SceneID.MESSAGE:
					MessageUIManager.instance.LoadPage((MessageUIManager.PageID)loadingPageID);
					break;
			}
			isCallPageAfterLoad = false;
		}
	}

	public void DisableProgress()
	{
		PopupManager.instance.EnableProgressBar(false);
		Debug.Log("progress : false");
	}

	public SceneID GetCurSceneID()
	{
		return sceneID;
	}

	public void PrevScene()
	{
		// From TITLE (1) this gives 0, so nothing loads, but the current scene's BGM is still
		// requested again.
		int prevID = (int)sceneID - 1;
		if(prevID > 0)
		{
			StartCoroutine(_LoadLevel(prevID));
			sceneID = (SceneID)prevID;
			loadingPageID = 0;
		}
		PlayBGMByScene();
	}

	public void NextScene()
	{
		int nextID = (int)sceneID + 1;
		if(nextID != (int)SceneID.END)
		{
			StartCoroutine(_LoadLevel(nextID));
			sceneID = (SceneID)nextID;
			loadingPageID = 0;
		}
		PlayBGMByScene();
	}

	public void LoadSceneAndPage(SceneID id, int nextPage)
	{
		LoadSceneAndPage(id, nextPage, 0);
	}

	/// <summary>
	/// loadingPageID is stored before PlayBGMByScene runs, so a MAIN target picks its track from
	/// the requested page, e.g. SHOP gives BgmID.SHOP.
	/// </summary>
	public void LoadSceneAndPage(SceneID id, int nextPage, int subPage)
	{
		isCallPageAfterLoad = true;
		loadingSceneID = (int)id;
		loadingPageID = nextPage;
		loadingSubPageID = subPage;
		StartCoroutine(_LoadLevel((int)id));
		sceneID = id;
		PlayBGMByScene();
	}

	public void LoadScene(SceneID id)
	{
		StartCoroutine(_LoadLevel((int)id));
		sceneID = id;
		// Resetting the page means a MAIN load through this method plays the track chosen for page
		// value 0.
		loadingPageID = 0;

		if(sceneID == SceneID.PLAY)
		{
			UtilManager.instance.SavePlayData();
		}
		else if(sceneID == SceneID.SPIRIT)
		{
			// Records the MAIN page being left so the back button in SPIRIT can return to it.
			FLAG.SpiritSceneBeforePage = (int)MainUIManager.instance.GetCurPageID();
		}

		PlayBGMByScene();
	}


	IEnumerator _LoadLevel(int id)
	{
		// The coroutine yields once per frame while copying the load progress into the popup's
		// progress bar.
		AsyncOperation _async = Application.LoadLevelAsync(id);

		PopupManager.instance.EnableProgressBar(true);

		while(!_async.isDone)
		{
			PopupManager.instance.SetProgressValue(_async.progress);
			yield return true;
		}

		Debug.Log("progress : done");
		PopupManager.instance.SetProgressValue(1.0f);
		isQuitPopup = false;
	}
	
	/// <summary>
	/// Scenes without a case, such as PLAY, stop the music; a MAIN page with no case, such as
	/// RESULT, leaves the current track unchanged.
	/// </summary>
	void PlayBGMByScene()
	{
		if(sceneID == SceneID.TITLE || sceneID == SceneID.LOGIN)
		{
			PlayBGM((int)BgmID.TITLE);
		}
		else if(sceneID == SceneID.CLUB)
		{
			PlayBGM((int)BgmID.CLUB);
		}
		else if(sceneID == SceneID.RANK)
		{
			PlayBGM((int)BgmID.RANKING);
		}
		else if(sceneID == SceneID.MESSAGE)
		{
			PlayBGM((int)BgmID.LOBBY);
		}
		else if(sceneID == SceneID.SPIRIT)
		{
			PlayBGM((int)BgmID.MUSIC_SELECT);
		}
		else if(sceneID == SceneID.MAIN)
		{
			if(loadingPageID == (int)MainUIManager.PageID.HOME)
			{
				PlayBGM((int)BgmID.LOBBY);
			}
			else if(loadingPageID == (int)MainUIManager.PageID.MUSICLIST)
			{
				PlayBGM((int)BgmID.MUSIC_SELECT);
			}
			else if(loadingPageID == (int)MainUIManager.PageID.MUSICINFO)
			{
				PlayBGM((int)BgmID.MUSIC_SELECT);
			}
			else if(loadingPageID == (int)MainUIManager.PageID.SHOP)
			{
				PlayBGM((int)BgmID.SHOP);
			}
			else if(loadingPageID == (int)MainUIManager.PageID.PROFILE)
			{
				PlayBGM((int)BgmID.LOBBY);
			}
		}
		else
		{
			StopBGM();
		}
	}

	public void PlayBGM(int index)
	{
		PlayBGM(index, false);
	}

	public void PlayBGM(int index, bool _evenSame)
	{
		if(index >= bgmList.Length)
		{
			return;
		}

		// Requesting the track that is already playing does nothing unless _evenSame is true, so
		// scene changes that share a track do not restart it.
		if(asBGM.isPlaying && !_evenSame && index == (int)bgmID)
		{
			return;
		}

		asBGM.Stop();
		asBGM.clip = bgmList[index];
		// Every track started here loops, and bgmID records it for the same-track check above.
		asBGM.loop = true;
		asBGM.Play();

		bgmID = (BgmID)index;
	}

	/// <summary>
	/// Unlike PlayBGM, this always restarts the clip, even when it is the track already playing.
	/// </summary>
	public void PlayBGMDelayed(int index, float _delay)
	{
		if(index >= bgmList.Length)
		{
			return;
		}

		asBGM.Stop();
		asBGM.clip = bgmList[index];
		asBGM.loop = true;
		asBGM.PlayDelayed(_delay);

		bgmID = (BgmID)index;
	}

	/// <summary>
	/// Both indices are range-checked first, so an out-of-range loop ID means the one-shot clip is
	/// not played either.
	/// </summary>
	public void PlayBGMOnceAndLoop(int _onceId, int _loopId)
	{
		if(_onceId >= bgmList.Length || _loopId >= bgmList.Length)
		{
			return;
		}
		
		asBGM.Stop();
		asBGM.clip = bgmList[_onceId];
		asBGM.loop = false;
		asBGM.Play();

		isOncePlaying = true;
		idLoopAfterOnce = _loopId;
		bgmID = (BgmID)_onceId;
	}

	public void StopBGM()
	{
		asBGM.Stop();
		// Clearing the flag keeps Update from starting the follow-up loop after a stop.
		isOncePlaying = false;
	}

	public void SetVolume(float _volume)
	{
		asBGM.volume = _volume;
	}

	public void SetLoop(bool _loop)
	{
		asBGM.loop = _loop;
	}

	/// <summary>
	/// The back action is ignored while a popup is open, a photo or network operation is running,
	/// the intro animation plays, or music is downloading.
	/// </summary>
	public void ClickBackButton()
	{
		if(PopupManager.instance.IsExistPopup())
		{
			return;
		}

		if(PhotoManager.instance.IsProcessing())
		{
			return;
		}

		if(NetworkManager.instance.IsProcessing())
		{
			return;
		}

		if(FLAG.NowIntroAnimation)
		{
			return;
		}

		if(FLAG.NowDownloadMusic)
		{
			return;
		}

		if(sceneID == SceneID.TITLE)
		{
			if(!isQuitPopup)
			{
				SoundManager.instance.PlaySound((int)SoundManager.SoundID.POPUP_QUIT);

				// With guest_login equal to 2 the game exits through the native layer at once
				// without asking; otherwise a confirm popup is shown and its answer arrives in
				// OnGameExitPopup.
				if(Raldavik.SYSTEM_CONFIG.guest_login == 2)
				{
					NativeManager.instance.NativeExit();
				}
				else
				{
					isQuitPopup = true;
					PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[1], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject(OnGameExitPopup));
				}
			}
		}
		else if(sceneID == SceneID.LOGIN)
		{
			switch(LoginManager.instance.GetCurPageID())
			{
			case LoginManager.PageID.LOGINMENU:
				if(!isQuitPopup)
				{
					SoundManager.instance.PlaySound((int)SoundManager.SoundID.POPUP_QUIT);

					if(Raldavik.SYSTEM_CONFIG.guest_login == 2)
					{
						NativeManager.instance.NativeExit();
					}
					else
					{
						isQuitPopup = true;
						PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[1], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject(OnGameExitPopup));
					}
				}
				break;
			case LoginManager.PageID.WEIBOLOGIN:
				SceneManager.instance.LoadScene(SceneManager.SceneID.TITLE);
				break;
			case LoginManager.PageID.NEWPROFILE:
				NewProfileScript.instance.ClickCancel();
				break;
			}
		}
		else if(sceneID == SceneID.SPIRIT)
		{
			// Returns to the MAIN page saved by LoadScene when SPIRIT was entered.
			SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, FLAG.SpiritSceneBeforePage);
		}
		else if(sceneID == SceneID.CLUB)
		{
			switch(ClubUIManager.instance.GetCurPageID())
			{
			case ClubUIManager.PageID.CREATE:
				StatusBarScript.instance.ClickHome();
				break;
			case ClubUIManager.PageID.PROFILE:
				ClubUIManager.instance.LoadPage(ClubUIManager.instance.GetPrevPageID());
				break;
			default:
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.HOME);
				break;
			}
		}
		else if(sceneID == SceneID.RANK)
		{
			switch(RankUIManager.instance.GetCurPageID())
			{
			case RankUIManager.PageID.PROFILE:
				RankUIManager.instance.LoadPage(RankUIManager.instance.GetPrevPageID());
				break;
			default:
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.HOME);
				break;
			}
		}
		else if(sceneID == SceneID.MESSAGE)
		{
			switch(MessageUIManager.instance.GetCurPageID())
			{
			case MessageUIManager.PageID.CHATTING:
				MessageUIManager.instance.LoadPage(MessageUIManager.PageID.CHATLIST);
				break;
			case MessageUIManager.PageID.PROFILE:
				MessageUIManager.instance.LoadPage(MessageUIManager.instance.GetPrevPageID());
				break;
			default:
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.HOME);
				break;
			}
		}
		else if(sceneID == SceneID.MAIN)
		{
			switch(MainUIManager.instance.GetCurPageID())
			{
			case MainUIManager.PageID.HOME:
				if(!isQuitPopup)
				{
					SoundManager.instance.PlaySound((int)SoundManager.SoundID.POPUP_QUIT);

					if(Raldavik.SYSTEM_CONFIG.guest_login == 2)
					{
						NativeManager.instance.NativeExit();
					}
					else
					{
						isQuitPopup = true;
						PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[1], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject(OnGameExitPopup));
					}
				}
				break;
			case MainUIManager.PageID.MUSICLIST:
				MainUIManager.instance.LoadPage(MainUIManager.PageID.HOME);
				break;
			case MainUIManager.PageID.MUSICINFO:
				MainUIManager.instance.LoadPage(MainUIManager.PageID.MUSICLIST);
				break;
			case MainUIManager.PageID.RESULT:
				MainUIManager.instance.LoadPage(MainUIManager.PageID.MUSICINFO);
				break;
			case MainUIManager.PageID.SHOP:
				MainUIManager.instance.LoadPage(MainUIManager.PageID.HOME);
				break;
			case MainUIManager.PageID.PROFILE:
				// When the previous page is PROFILE itself, going back to it would not leave the
				// page, so HOME is used instead.
				if(MainUIManager.instance.GetPrevPageID() != MainUIManager.PageID.PROFILE)
				{
					MainUIManager.instance.LoadPage(MainUIManager.instance.GetPrevPageID());
				}
				else
				{
					MainUIManager.instance.LoadPage(MainUIManager.PageID.HOME);
				}
				break;
			}
		}
	}

	/// <summary>
	/// A result of 0 quits the application, first calling the native exit request when guest_login
	/// equals 3; any other result only re-allows the quit popup.
	/// </summary>
	public void OnGameExitPopup(int result)
	{
		if(result == 0)
		{
			if(Raldavik.SYSTEM_CONFIG.guest_login == 3)
			{
				NativeManager.instance.Kugou_ExitBeforeRequest_N2U();
			}
			Application.Quit();
		}
		else
		{
			isQuitPopup = false;
		}
	}

	public void GameClear()
	{
		//結果画面に遷移
		LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.RESULT);

		// GameClear, GameOverAndMusicInfo and GameOverAndMusicList each re-enable the
		// AudioListener on this object, the one that DisableAudioListener turns off.
		gameObject.GetComponent<AudioListener>().enabled = true;
	}

	public void GameOverAndMusicInfo()
	{
		//インフォ画面に遷移
		LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.MUSICINFO);
		
		gameObject.GetComponent<AudioListener>().enabled = true;
	}
	
	public void GameOverAndMusicList()
	{
		//リスト画面に遷移
		LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.MUSICLIST);
		
		gameObject.GetComponent<AudioListener>().enabled = true;
	}

	public void DisableAudioListener()
	{
		gameObject.GetComponent<AudioListener>().enabled = false;
	}
}
