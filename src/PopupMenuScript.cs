/*
 * Keeps at most one popup menu visible. LoadMenu hides them all with Clear, records the previous
 * menu, then shows the requested one and runs its setup call. Closing goes through LoadMenu(NONE),
 * which uses the previous menu to chain follow-ups. Closing a notice may open the event popup,
 * closing an event may fetch daily rewards, and closing the VIP notice turns its home indicator
 * off. A notice or event that opened from the options screen returns to it.
 */
using UnityEngine;

public class PopupMenuScript : MonoBehaviour
{
	public static PopupMenuScript instance	= null;
	
	public enum MenuID
	{
		NONE,
		PROFILE_EDIT,
		CLUB_DONATE,
		CLUB_INTRO,
		GAME_OPTION,
		VIP_NOTICE,
		SINGER_VOTE,
		NOTICE,
		EVENT,
		FIRST_PAY,
		DAILY_REWARD,
		SONG_BUY,
		RANK_GUIDE,
		DOWNLOAD_MUSIC,
	}
	
	/// <summary>
	/// The menu shown before the current one. The NONE case chooses its follow-up from this.
	/// </summary>
	private	MenuID		prevMenuID;
	private	MenuID		menuID;
	
	public GameObject	objProfileEdit;
	public GameObject	objVipNotice;
	public GameObject	objSingerVote;
	public GameObject	objNotice;
	public GameObject	objEvent;
	public GameObject 	objFirstPay;
	public GameObject	objRankGuide;
	public GameObject	objPriceGrid;
	public GameObject	objClubDonate;
	public GameObject	objClubIntro;
	public GameObject	objGameOption;
	public GameObject	objDailyReward;
	public GameObject	objSongBuy;
	public GameObject	objDownloadMusic;
	
	/// <summary>
	/// Set when NOTICE or EVENT opens straight from GAME_OPTION. When they close, it wins over
	/// every other NONE branch.
	/// </summary>
	private	bool		isFromOption;
	
	void Awake()
	{
		if( instance == null )
		{
			instance	= this;
		}
		
		menuID		= MenuID.NONE;
		prevMenuID	= menuID;
	}
	
	// Use this for initialization
	void Start()
	{
		Clear();
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	// ----------------------------------------
	// -- Custom methods
	// ----------------------------------------
	public MenuID GetCurMenuID()
	{
		return menuID;
	}
	
	/// <summary>
	/// Only hides objects and leaves menuID unchanged, so after an external Clear, GetCurMenuID
	/// still reports the last loaded menu.
	/// </summary>
	public void Clear()
	{
		NGUITools.SetActive(objProfileEdit, false);
		NGUITools.SetActive(objClubDonate, false);
		NGUITools.SetActive(objClubIntro, false);
		NGUITools.SetActive(objGameOption, false);
		NGUITools.SetActive(objDailyReward, false);
		NGUITools.SetActive(objSongBuy, false);
		NGUITools.SetActive(objVipNotice, false);
		NGUITools.SetActive(objSingerVote, false);
		NGUITools.SetActive(objNotice, false);
		NGUITools.SetActive(objEvent, false);
		NGUITools.SetActive(objFirstPay, false);
		NGUITools.SetActive(objRankGuide, false);
		NGUITools.SetActive(objDownloadMusic, false);
	}
	
	public void LoadMenu(MenuID id)
	{
		prevMenuID	= menuID;
		menuID		= id;
		
		Debug.Log( string.Format("POPUPMENU : {0} -> {1}", prevMenuID, menuID) );
		
		switch(menuID)
		{
		// 집 화면
		case MenuID.NONE:
			Clear();
			if( isFromOption == true )
			{
				isFromOption = false;					// 넘겼으면 다시 초기화
				// This recursive call runs with prevMenuID set to NONE. Because this branch is
				// checked first, a notice closed back to the options screen does not chain into
				// the event popup.
				LoadMenu(MenuID.GAME_OPTION);
			}
			else if( prevMenuID == MenuID.NOTICE )		// 하나만 나와야 하는 팝업메뉴들
			{
				string strToday	= UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
				// The event popup is requested only when its stored dismissal date differs from
				// today's yyyyMMdd.
				if( strToday != Raldavik.GAME_DATA.strDailyEvent)
				{
					NetworkManager.instance.GetPopupEvent();
				}
			}
			else if( prevMenuID == MenuID.EVENT )
			{
				// Rewards are fetched only when daily_loginreward_check is 1, and
				// DailyRewardReceived is then set.
				if( Raldavik.GAME_DATA.daily_loginreward_check == 1 )
				{
					//출석보상을 받으러 가자.
					NetworkManager.instance.GetDailyRewardList();	
					Raldavik.FLAG.DailyRewardReceived	=true;
				}
			}
			else if( prevMenuID == MenuID.VIP_NOTICE )
			{
				// Writes "FALSE" under VipIndicator and saves PlayerPrefs at once, then hides the
				// home indicator only if a HomeScript instance exists.
				UtilManager.instance.SaveStringEnc("VipIndicator", "FALSE");
				PlayerPrefs.Save();
				if( HomeScript.instance != null )
					NGUITools.SetActive( HomeScript.instance.objVipIndicator, false);
			}
			break;
			
		// 프로필 수정
		case MenuID.PROFILE_EDIT:
			Clear();
			NGUITools.SetActive(objProfileEdit, true);
			break;
			
		// 클럽 기부
		case MenuID.CLUB_DONATE:
			Clear();
			NGUITools.SetActive(objClubDonate, true);
			ClubMedalDonate tempScript = objClubDonate.transform.GetComponent<ClubMedalDonate>();
			// The donation count resets to zero on every open.
			tempScript.SetDonateNumberZero();
			break;
		
		// 클럽 소개
		case MenuID.CLUB_INTRO:
			Clear();
			NGUITools.SetActive(objClubIntro, true);
			break;
		
		// 게임 옵션
		case MenuID.GAME_OPTION:
			Clear();
			NGUITools.SetActive(objGameOption, true);
			break;
			
		//출석 보상
		case MenuID.DAILY_REWARD:
			Clear();
			NGUITools.SetActive(objDailyReward, true);
			DailyRewardMaster.instance.CallBack();
			break;
			
		// VIP 인증
		case MenuID.VIP_NOTICE:
			Clear();
			NGUITools.SetActive(objVipNotice, true);
			break;
		
		// 가수 선거
		case MenuID.SINGER_VOTE:
			Clear();
			NGUITools.SetActive(objSingerVote, true);
			objSingerVote.GetComponent<SingerVoteScript>().SetVoteSingerInfo();
			break;
		
		// 공지
		case MenuID.NOTICE:
			Clear();
			// Records the option screen as the origin so that closing this popup reopens it.
			if( prevMenuID == MenuID.GAME_OPTION)
				isFromOption	= true;
			
			NGUITools.SetActive(objNotice, true);
			objNotice.GetComponent<NoticeScript>().SetNoticeInfo();
			break;
			
		// 이벤트
		case MenuID.EVENT:
			Clear();
			if( prevMenuID == MenuID.GAME_OPTION)
				isFromOption	= true;
			
			NGUITools.SetActive(objEvent, true);
			objEvent.GetComponent<EventScript>().SetEventInfo(0);
			break;
			
		// 선착순 이벤트
		case MenuID.FIRST_PAY:
			Clear();
			NGUITools.SetActive(objFirstPay, true);
			break;
			
		// 음악 구매
		case MenuID.SONG_BUY:
			Clear();
			NGUITools.SetActive(objSongBuy, true);
			break;
			
		// 랭크 가이드
		case MenuID.RANK_GUIDE:
			Clear();
			NGUITools.SetActive(objRankGuide, true);
			RankGuideScript.instance.SetText(0);
			break;
			
		case MenuID.DOWNLOAD_MUSIC:
			Clear();
			NGUITools.SetActive(objDownloadMusic, true);
			break;
		}
	}
	
	public void ClosePopupMenu()
	{
		LoadMenu(MenuID.NONE);
	}
}
