/*
 * Builds the home screen of the club whose id is in Raldavik.FLAG.club_home_id, using that club's
 * cached entry in dicClubDetailList, and keeps the screen and the cache in step as edits arrive.
 * Start fills the labels, the five featured-member slots and the club photo. It also decides
 * whether the viewer is the master and whether this is their own club, then styles the slots.
 * Update drives two frame-counted animations: three numbers counting up to their values and the
 * master menu sliding along x. Other scripts call the public completion methods after server
 * replies to write a new intro, photo or medal total into both the cache and the labels.
 */
using UnityEngine;
using System.Collections;

public class ClubHome : MonoBehaviour
{
	//===========================
	
	// Instance
	public static ClubHome instance = null;

	//---------------------------
	
	// Status
	public GameObject OnOff;
	
	/// <summary>
	/// Five slot arrays share one index: 0 master_user, 1 game_1st_user, 2 medal_1st_user, 3
	/// popularity_1st_user, 4 popularity_2nd_user, as chosen in SetClubHomeData.
	/// </summary>
	public GameObject[] BottomDisplayObj = new GameObject[5];
	public UITexture[] BottomDisplayUit = new UITexture[5];
	public UIButton[] BottomDisplayPan = new UIButton[5];
	public UISprite[]	BottomDisplayPan2 = new UISprite[5];
	public UILabel[]	BottomDisplayLab = new UILabel[5];
	/// <summary>
	/// Per-slot copies of the profile data; a slot with no profile keeps its previous values, which
	/// start as 0, false and null.
	/// </summary>
	private long[]	BotDis_Uid= new long[5];
	private bool[]	BotDis_IsMan= new bool[5];
	private string[]	BotDis_Name= new string[5];
	private string[]	BotDis_Photo= new string[5];

	//---------------------------
	
	public GameObject ClubMasterMenu;
	public GameObject ClubMasterMenu_Open;
	public GameObject ClubMasterMenu_Close;

	//---------------------------

	private bool nowClosing = true;

	/// <summary>
	/// True only when slot 0, the master, has the signed-in account's uid; it decides whether the
	/// master menu is shown.
	/// </summary>
	private bool ImClubMaster = false;
	/// <summary>
	/// True when the shown club's id equals the player's own club_id; it switches the ranking,
	/// donate and join controls and is passed along with profile requests.
	/// </summary>
	public  bool ThisMyClub = false;

	public GameObject ClubMemberLimit;

	/// <summary>
	/// Indexes 0 to 2 hold name, introduction and member count; 3 to 5 hold club rank, club medal
	/// and the viewer's rank in the club, which NumberAnimationPro counts up.
	/// </summary>
	public UILabel[] ClubMainNumber = new UILabel[6];

	//---------------------------
	
	public UITexture MainPhoto;
	
	private string PhotoString = string.Empty;

	public GameObject ClubMasterButObj;

	public GameObject NoticeMoreObj;

	//---------------------------
	
	private int NumberAnimation = 0;

	public UISprite ClubMemberMax;

	public GameObject MyClubRanking;
	public GameObject Button_ClubMedalDonate;
	public GameObject Button_ClubJoin;

	/// <summary>
	/// Final values for the count-up; the medal total is long, and both ranks are converted to int.
	/// </summary>
	private int INT_ClubRank = 0;
	private long INT_ClubMedal = 0;
	private int INT_RankInClub = 0;
	
	//---------------------------
	
	public GameObject objClubIntro;
	public GameObject objClubTopTab;

	//---------------------------
	
	private int nowAniPro = 0;

	/// <summary>
	/// Medal count handed over by SetSentDonateMedal before the donation request;
	/// ClubMedalDonateComplete adds it to the club total.
	/// </summary>
	private int SentDonateMedal = 0;

	//---------------------------

	void Awake()
	{
		//==================================
		//---- Instance
		if(instance == null )	instance = this;

		// Hidden here, and nothing in this class turns OnOff back on.
		OnOff.SetActive(false);
	}



	void Start()
	{
		SetClubHomeData();
	}


	public void ClubIntroEdit( string Intro )
	{
		Debug.Log("ClubHome -> ClubIntroEdit() : "+Intro);
		ClubMainNumber[1].text = Intro;
		// Keeps the cache in step with the label, so OpenClubIntro, which reads the cache, shows
		// the edited text.
		Raldavik.GAME_DATA.dicClubDetailList[ Raldavik.FLAG.club_home_id ].introduction = Intro;
	}


	private void SetClubHomeData()
	{
		long ThisClubId = Raldavik.FLAG.club_home_id;

		Debug.Log("ClubHome -> SetClubHomeData() -> _clubid : "+ThisClubId);

		// The full-intro panel starts closed; OpenClubIntro opens it.
		NGUITools.SetActive(objClubIntro, false);

		ClubMainNumber[ 0 ].text = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].clubname.ToString();
		ClubMainNumber[ 1 ].text = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].introduction.ToString();
		ClubMainNumber[ 2 ].text = string.Format("{0} 名", Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].member_count.ToString());

		// Convert.ToInt32 throws if a rank value lies outside int range.
		INT_ClubRank = System.Convert.ToInt32( Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].club_rank );
		INT_ClubMedal = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].medal;
		INT_RankInClub = System.Convert.ToInt32( Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].myclub_rank );

		// Official clubs hide the member-limit object.
		if(Raldavik.FLAG.club_now_view_official)
		{
		    ClubMemberLimit.SetActive(false);
		}
		else
		{
			ClubMemberLimit.SetActive(true);	
		} 



		Raldavik.USER_PROFILE up = null;

		
		// Loops over the five slots; the switch picks the profile for each index, and a null
		// profile hides that slot.
		for( int _a = 0; _a < BotDis_IsMan.Length; _a++)
		{
			switch( _a )
			{
				case 0: up = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].master_user; break;
				case 1: up = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].game_1st_user; break;
				case 2: up = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].medal_1st_user; break;
				case 3: up = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].popularity_1st_user; break;
				case 4: up = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].popularity_2nd_user; break;
			}

			if(up == null)
			{
				BottomDisplayObj[_a].SetActive(false);
			}
			else
			{
				BottomDisplayObj[_a].SetActive(true);
				// Only gender 1 counts as man; any other value gets the girl styling in
				// DataVisualSetting.
				BotDis_IsMan[ _a ] = false;

				if( up.gender == 1 )
				{
					BotDis_IsMan[ _a ] = true;
				}

				BotDis_Uid[ _a ] = up.user_uid;
				BotDis_Name[ _a ] = up.nickname;
				BotDis_Photo[ _a ] = up.photo;
				Debug.Log("ClubHome -------------------------------> [" + _a + "] profile.gender : " + up.gender);
			}
		}

		// Slot 0 is the master, so a uid match here grants master rights.
		if( BotDis_Uid[0] == Raldavik.ACCOUNT_DATA.user_uid  )
		{
			ImClubMaster = true;
		}

		if( Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].club_id == Raldavik.GAME_DATA.club_id )
		{
			ThisMyClub = true;
		}

		if( ThisMyClub )
		{
			MyClubRanking.SetActive(true);
			Button_ClubMedalDonate.SetActive(true);
			Button_ClubJoin.SetActive(false);

			// For the player's own club, the fresh details are copied into the GAME_DATA summary
			// fields.
			Raldavik.GAME_DATA.clubname = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].clubname;
			Raldavik.GAME_DATA.club_photo = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].club_photo;
			Raldavik.GAME_DATA.club_member_count = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].member_count;
			Raldavik.GAME_DATA.club_medal = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].medal;
			Raldavik.GAME_DATA.club_rank = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].club_rank;
			Raldavik.GAME_DATA.club_myrank = Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].myclub_rank;
		}
		else
		{
			MyClubRanking.SetActive(false);
			Button_ClubMedalDonate.SetActive(false);
			Button_ClubJoin.SetActive(true);
		}

		objClubTopTab.SetActive(true);
		// The top tabs are set for own-club or other-club mode, then reset.
		ClubSubMenuTap.instance.SetTopTap( ThisMyClub );
		ClubSubMenuTap.instance.TapReSetting();


		MainPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
		PhotoManager.instance.GetPhoto( Raldavik.GAME_DATA.dicClubDetailList[ ThisClubId ].club_photo, MainPhoto, (int)PhotoManager.TYPE.CLUB);

		// Must run after the slot loop and the master check, because it reads the BotDis_ arrays
		// and ImClubMaster.
		DataVisualSetting();

		// The coroutine waits 0.9 seconds, then shows only the first entry of new_member, and only
		// if the array is not empty.
		StartCoroutine(NewMemberDisplay(ThisClubId));
	}

	private IEnumerator NewMemberDisplay( long clubid )
	{
		yield return new WaitForSeconds(0.9f);

		if(Raldavik.GAME_DATA.dicClubDetailList[ clubid ].new_member.Length > 0 )
		{
			NewMemberScript.instance.SetNewMember( Raldavik.GAME_DATA.dicClubDetailList[ clubid ].new_member[ 0 ] );
		}
		
	}



	/// <summary>
	/// Called every frame. Steps 1 to 62 show value × step/63, truncated to int (0.01587301 is
	/// about 1/63); steps 63 and 64 write the exact values, then it stops. Example: medal 1000 at
	/// step 10 gives 10 × 0.01587301 × 1000 = 158.73, shown as 158.
	/// </summary>
	private void NumberAnimationPro()
	{
		if( NumberAnimation >= 64 ) return ;

		NumberAnimation ++;
		
		if( NumberAnimation >= 63 )
		{
			ClubMainNumber[3].text = string.Format("{0}", INT_ClubRank);
			ClubMainNumber[4].text = string.Format("{0}", INT_ClubMedal);
			ClubMainNumber[5].text = string.Format("{0}", INT_RankInClub);
			return ;	
		}
		ClubMainNumber[3].text = string.Format("{0}", (int)(NumberAnimation * 0.01587301f * INT_ClubRank));
		ClubMainNumber[4].text = string.Format("{0}", (int)(NumberAnimation * 0.01587301f * INT_ClubMedal));
		ClubMainNumber[5].text = string.Format("{0}", (int)(NumberAnimation * 0.01587301f * INT_RankInClub));

	}


	/// <summary>
	/// Styles all five slots, hidden or not, by BotDis_IsMan: NGUI colour tag on the name, cover
	/// sprite and default photo by gender, then a request for the slot's photo. The master menu
	/// appears only for the master, and in both cases the open button shows and the close button
	/// hides.
	/// </summary>
	private void DataVisualSetting()
	{
		Debug.Log("[ClubUIManager] Start");

	
		for(int iB=0; iB < 5; iB++)
		{
			if( BotDis_IsMan[iB] )
			{
				BottomDisplayLab[iB].text = string.Format("[25a5ff]{0}",BotDis_Name[iB]);
				BottomDisplayPan[iB].normalSprite = "UserCoverBig";
				BottomDisplayPan2[iB].spriteName = "UserCoverBig";
				BottomDisplayUit[iB].mainTexture = PhotoManager.instance.GetDefaultPhoto(1);
			}
			else
			{
				BottomDisplayLab[iB].text = string.Format("[ff3480]{0}",BotDis_Name[iB]);
				BottomDisplayPan[iB].normalSprite = "UserCoverBig-girl";
				BottomDisplayPan2[iB].spriteName = "UserCoverBig-girl";
				BottomDisplayUit[iB].mainTexture = PhotoManager.instance.GetDefaultPhoto(2);
			}
			PhotoManager.instance.GetPhoto(BotDis_Photo[iB],BottomDisplayUit[iB]);
		}
		
		if(ImClubMaster)
		{
			ClubMasterMenu.SetActive(true);
			ClubMasterMenu_Open.SetActive(true);
			ClubMasterMenu_Close.SetActive(false);
		}
		else
		{
			ClubMasterMenu.SetActive(false);
			ClubMasterMenu_Open.SetActive(true);
			ClubMasterMenu_Close.SetActive(false);
		}

	}

	/// <summary>
	/// Both buttons set the direction and restart the 30-frame slide in ClubMasterMenuAnimationPro.
	/// </summary>
	public void Button_ClubMasterMenuOpen()
	{
		nowClosing = false;
		nowAniPro = 0;
	}
	public void Button_ClubMasterMenuClose()
	{
		nowClosing = true;
		nowAniPro = 0;
	}

	/// <summary>
	/// Moves the menu 350/30 units per frame: closing goes from 0 toward x 350, opening from 350
	/// back to 0. For example, closing frame 15 puts it at 175. At frame 30 the open and close
	/// buttons swap. Because nowClosing starts true and nowAniPro at 0, the first 30 frames after
	/// load slide the menu out to 350.
	/// </summary>
	private void ClubMasterMenuAnimationPro()
	{
		if( nowAniPro >= 30 ) return ;

		nowAniPro ++;
		
		if( nowClosing )
		{
			ClubMasterMenu.transform.localPosition = new Vector3(0 + 350 * ( nowAniPro / 30.0f ), 0, 0);
			if( nowAniPro >= 30 )
			{
				ClubMasterMenu_Open.SetActive(true);
				ClubMasterMenu_Close.SetActive(false);
			}
		}
		else
		{
			ClubMasterMenu.transform.localPosition = new Vector3(350 - 350 * ( nowAniPro / 30.0f ), 0, 0);
			if( nowAniPro >= 30 )
			{
				ClubMasterMenu_Open.SetActive(false);
				ClubMasterMenu_Close.SetActive(true);
			}
		}
	}



	void Update () {

		NumberAnimationPro();
		
		ClubMasterMenuAnimationPro();
	}
	

	/// <summary>
	/// The five handlers map to slots 0 to 4; an empty slot keeps its previous uid, 0 at first.
	/// </summary>
	public void ButtonUserInfo_1()
	{ 
		Debug.Log("ButtonUserInfo_1 UID:" + BotDis_Uid[0]);
		UserProfileInClub(BotDis_Uid[0], 0);
	}

	public void ButtonUserInfo_2()
	{ 
		Debug.Log("ButtonUserInfo_2 UID:" + BotDis_Uid[1]);
		UserProfileInClub(BotDis_Uid[1], 1);
	}

	public void ButtonUserInfo_3()
	{ 
		Debug.Log("ButtonUserInfo_3 UID:" + BotDis_Uid[2]);
		UserProfileInClub(BotDis_Uid[2], 2);
	}

	public void ButtonUserInfo_4()
	{ 
		Debug.Log("ButtonUserInfo_4 UID:" + BotDis_Uid[3]);
		UserProfileInClub(BotDis_Uid[3], 3);
	}

	public void ButtonUserInfo_5()
	{ 
		Debug.Log("ButtonUserInfo_5 UID:" + BotDis_Uid[4]);
		UserProfileInClub(BotDis_Uid[4], 4);
	}


	/// <summary>
	/// Hands the uid and the own-club flag to ClubUIManager before asking the server for the
	/// profile.
	/// </summary>
	private void UserProfileInClub( long _uid, int _number)
	{
		Debug.Log("ClubHome -> UserProfileInClub( " + _uid + " , " + _number + " )");
		ClubUIManager.instance.SetUserProfileUID( _uid, ThisMyClub );
		NetworkManager.instance.GetProfileInfo(_uid);	
	}



	public void Button_ClubIntroEdit()
	{
		Debug.Log("ClubHome -> Button_ClubIntroEdit");

		PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.CLUB_INTRO);
	}
	public void Button_ClubPhotoEdit()
	{
		Debug.Log("ClubHome -> Button_ClubPhotoEdit");
		
		// Asks for confirmation with in-game message 24; OnRegisterPhoto opens the device gallery
		// only on result 0.
		PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[24], PopupManager.PopupType.OK_CANCEL, OnRegisterPhoto);
		
	}
	void OnRegisterPhoto(int res)
	{
		if(res == 0)
		{
			Debug.Log("PhotoManager.instance.OpenGalleryOfDevice(1, 1);");
			PhotoManager.instance.OpenGalleryOfDevice(1, 1);
		}
	}
	/// <summary>
	/// Stores the uploaded name in GAME_DATA.club_photo and, if the player's own club is cached, in
	/// its detail entry. It then reloads MainPhoto and shows message 16.
	/// </summary>
	public void PhotoUpLoadCompleted( string _photo )
	{
		//=====================
		
		Debug.Log("ClubHome -> PhotoUpLoadCompleted("+_photo+")");

		PhotoString = _photo;
		Raldavik.GAME_DATA.club_photo = PhotoString;

		if (Raldavik.GAME_DATA.dicClubDetailList.ContainsKey(Raldavik.GAME_DATA.club_id)) 
		{
			Raldavik.GAME_DATA.dicClubDetailList[ Raldavik.GAME_DATA.club_id ].club_photo = PhotoString;
		}


		PhotoManager.instance.GetPhoto(PhotoString, MainPhoto, (int)PhotoManager.TYPE.CLUB);
		
		PopupManager.instance.OpenPopup( Raldavik.GAME_DATA.dicIngameMessage[16]);
	}

	/// <summary>
	/// Writes under club_home_id, the club on screen, without a ContainsKey check, then resets
	/// MainPhoto to the default and reloads it.
	/// </summary>
	public void ClubPhotoEditComplete( string savingName )
	{
		Debug.Log("ClubHome -> ClubPhotoEditComplete()");
		Raldavik.GAME_DATA.dicClubDetailList[ Raldavik.FLAG.club_home_id ].club_photo = savingName;

		MainPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
		PhotoManager.instance.GetPhoto(Raldavik.GAME_DATA.dicClubDetailList[ Raldavik.FLAG.club_home_id ].club_photo, MainPhoto, (int)PhotoManager.TYPE.CLUB);

	}


	/// <summary>
	/// Must be called before the donation request goes out, since ClubMedalDonateComplete adds this
	/// stored count.
	/// </summary>
	public void SetSentDonateMedal( int _sentMedal )
	{
		SentDonateMedal = _sentMedal;
	}

	/// <summary>
	/// Adds the donated count to the own club's cached medal total and shows it, then zeroes
	/// NumberAnimation so all three numbers count up again from 0. Example: a total of 100 with 5
	/// donated becomes 105.
	/// </summary>
	public void ClubMedalDonateComplete()
	{
		Debug.Log("ClubHome -> ClubMedalDonateComplete() // 기부한 메달 : " + SentDonateMedal + "개 //");

		Raldavik.GAME_DATA.dicClubDetailList[ Raldavik.GAME_DATA.club_id ].medal += SentDonateMedal;
		INT_ClubMedal = Raldavik.GAME_DATA.dicClubDetailList[ Raldavik.GAME_DATA.club_id ].medal;
		ClubMainNumber[4].text = string.Format("{0}", INT_ClubMedal);

		NumberAnimation = 0;

		PopupManager.instance.OpenPopup( Raldavik.GAME_DATA.dicIngameMessage[54] );
	}


	/// <summary>
	/// objClubIntro is activated first because GameObject.Find only finds active objects, and the
	/// label is looked up by name.
	/// </summary>
	public void OpenClubIntro()
	{
		NGUITools.SetActive(objClubIntro, true);
		UILabel IntroTarget = GameObject.Find("ClubIntroDetailUiLabel").transform.GetComponent<UILabel>();
		IntroTarget.text = Raldavik.GAME_DATA.dicClubDetailList[ Raldavik.FLAG.club_home_id ].introduction;
	}

	public void CloseClubIntro()
	{
		NGUITools.SetActive(objClubIntro, false);
	}

}
