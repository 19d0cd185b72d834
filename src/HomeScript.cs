/*
 * Drives the home screen's profile card, club panel and slide-out menu. Start fills the card from
 * GAME_DATA and applies the push option after one second. Update moves the slide menu each frame
 * toward a fixed open or closed x by the step AddX; the open and close buttons set AddX to 80, and
 * it shrinks by a tenth each frame. The other handlers set FLAG values, load scenes or pages, or
 * send network requests.
 */
using UnityEngine;
using System.Collections;
using Raldavik;

public class HomeScript : MonoBehaviour {
    // common
    public UITexture texPhoto;
    public UILabel lblLevel;
    public UILabel lblNick;
    public UILabel lblAge;
    public UILabel lblTotalRank;
    public UILabel lblPopularRank;
    public UILabel lblPopularity;
    public UILabel lblLocal;
    public UISprite sprFrame;
    public UISprite sprGender;
    public UISprite sprBlood;
    public UISprite sprConstellation;
    public VipIconScript vip;
    public GameObject objVipIndicator;

    // club
    public GameObject objClubRegister;
    public GameObject objClubInfo;
    public UITexture texClubPhoto;
    public UILabel lblClubName;
    public UILabel lblClubRank;
    public UILabel lblClubMedal;
    public UILabel lblClubMyRank;
    public UILabel lblClubMemerCount;

    // Slide
    public GameObject Object_Slide;
    /// <summary>
    /// Only one of these two tab objects is shown at a time. Button_SlideOpen shows TapOpen, while
    /// SlideAnimationInit and Button_SlideClose show TapClose.
    /// </summary>
    public GameObject Object_TapOpen;
    public GameObject Object_TapClose;

    public static HomeScript instance = null;
    private void Awake() {
        if (instance == null) {
            instance = this;
        }
    }
    // Use this for initialization
    void Start() {
        SetProfileInfo();
        // Started by name, so StopCoroutine("NativePushSetting") can cancel it during the
        // one-second wait before PushSetting runs.
        StartCoroutine("NativePushSetting");
    }

    // Update is called once per frame
    void Update () {
        SlideAnimationUpdate();
    }

    IEnumerator NativePushSetting() {
        yield return new WaitForSeconds(1);
        
        NativeManager.instance.PushSetting(OPTION_DATA.PushOn);
    }

    public void SetProfileInfo() {
        // The gender default photo is assigned first, then the same texture is handed to GetPhoto
        // for the user's own photo.
        texPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(GAME_DATA.gender);
        PhotoManager.instance.GetPhoto(GAME_DATA.photo, texPhoto);
        lblNick.text = GAME_DATA.nickname;
        lblLevel.text = UtilManager.instance.GetLevelFromExp(GAME_DATA.exp).ToString();
        lblAge.text = string.Format("{0}岁", UtilManager.instance.GetAgeFromBirth(GAME_DATA.birth));
        // areano is 1-based: area 1 reads listStrLocation[0], and an areano of 0 would index -1
        // and throw.
        lblLocal.text = ResourceManager.instance.listStrLocation[GAME_DATA.areano-1];
        lblTotalRank.text = GAME_DATA.gamerank.ToString();
        lblPopularRank.text = GAME_DATA.popularityrank.ToString();
        lblPopularity.text = GAME_DATA.popularity.ToString();
        vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(GAME_DATA.cash_exp));


        // Gender 1 picks the boy frame and icon; any other value picks the girl versions. Each
        // sprite change is followed by MakePixelPerfect so the sprite takes its new native size.
        if (GAME_DATA.gender == 1) {
            sprFrame.spriteName = "UserCoverBig";
            sprGender.spriteName = "sex_boy";
        }
        else {
            sprFrame.spriteName = "UserCoverBig-girl";
            sprGender.spriteName = "sex_girl";
        }
        sprFrame.MakePixelPerfect();
        sprGender.MakePixelPerfect();
        // Sprite names are built from the raw values, so blood_type 2 gives "blood_2".
        sprBlood.spriteName = string.Format("blood_{0}", GAME_DATA.blood_type);
        sprBlood.MakePixelPerfect();
        sprConstellation.spriteName = string.Format("star_{0}", GAME_DATA.constellation);
        sprConstellation.MakePixelPerfect();

        // Only the exact stored string "FALSE" hides the VIP indicator; any other result shows it.
        string str = UtilManager.instance.LoadStringEnc("VipIndicator");
        if (str == "FALSE") {
            NGUITools.SetActive(objVipIndicator, false);
        } else {
            NGUITools.SetActive(objVipIndicator, true);
        }

        // Only switches between the register and info panels. SetClubInfo fills the club labels,
        // and this method does not call it.
        if (!IsClubMember()) {
            NGUITools.SetActive(objClubRegister, true);
            NGUITools.SetActive(objClubInfo, false);
        } else {
            NGUITools.SetActive(objClubRegister, false);
            NGUITools.SetActive(objClubInfo, true);
        }
    }

    /// <summary>
    /// When the player has no club (club_id 0 or less), it returns before touching anything, so the
    /// labels keep their previous text.
    /// </summary>
    public void SetClubInfo() {
        if (GAME_DATA.club_id <= 0) return;

        texClubPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
        PhotoManager.instance.GetPhoto(GAME_DATA.club_photo, texClubPhoto, (int)PhotoManager.TYPE.CLUB);
        lblClubName.text = GAME_DATA.clubname;
        lblClubRank.text = GAME_DATA.club_rank.ToString();
        lblClubMyRank.text = GAME_DATA.club_myrank.ToString();
        lblClubMedal.text = GAME_DATA.club_medal.ToString();
        lblClubMemerCount.text = GAME_DATA.club_member_count.ToString();
    }    
    
    public void CloseTabs() { 

    }


    public void CloseTabs(bool isTween) {

    }

    private void ToggleProfileTab() {

    }

    private void ToggleClubTab() {

    }

    public void OnToggleProfileTab() {

    }

    public void OnToggleClubTab() {

    }


    public bool IsClubMember() {
        return GAME_DATA.club_id > 0 ? true : false;
    }

    /// <summary>
    /// club_home_flag is set before the CLUB scene loads: 1 here, and 2 in ClickCreateClub.
    /// </summary>
    public void ClickRegisterClub() {
        FLAG.club_home_flag = 1;

        SceneManager.instance.LoadScene(SceneManager.SceneID.CLUB);
    }


    public void ClickCreateClub() {
        // All three minimums must hold: level 5, 5 friends and 100 diamonds. For example, level 7
        // with 4 friends and 300 diamonds still gets message 56 and no scene change.
        if(UtilManager.instance.GetLevelFromExp(GAME_DATA.exp) < 5 || GAME_DATA.friend_count < 5 || GAME_DATA.diamond < 100) {
            PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[56]);
        } else {
            FLAG.club_home_flag = 2;

            SceneManager.instance.LoadScene(SceneManager.SceneID.CLUB);
        }     
    }

    public void ClickLocalRankInTab() {
    }

    public void ClickTotalRankInTab() {
    }

    //프로필 종합을 확인한다. 그과정에서 프로필 세부 정보를 가져와야 하고
    public void ClickProfileInTab() {
        // If details are already cached, the profile page opens at once from the cache. The
        // network request below is sent in either case.
        if (GAME_DATA.dicUserDetailList.ContainsKey(ACCOUNT_DATA.user_uid)) {
            MainUIManager.instance.LoadPage(MainUIManager.PageID.PROFILE);
            ProfileScript.instance.SetProfileInfo(ACCOUNT_DATA.user_uid);
        }
        NetworkManager.instance.GetProfileInfo(ACCOUNT_DATA.user_uid);
        
    }

    public void ClickClubHome() {
        if (GAME_DATA.club_id > 0) {
            NetworkManager.instance.GetClubHome(GAME_DATA.club_id);
        }
    }
    
    public void ClickVipNotice() {
        PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.VIP_NOTICE);
    }



    // Slide
    public void ClickVoteSinger() {
        NetworkManager.instance.GetVoteSingerList();
    }

    private float TargetX = 357;
    /// <summary>
    /// AddX is the per-frame step in local units. It is multiplied by 0.9 after each frame, so a
    /// start of 80 can travel at most 800 in total.
    /// </summary>
    private float AddX = 0;
    /// <summary>
    /// True moves the slide left toward the open x; false moves it right toward 357.
    /// </summary>
    private bool TargetMinus = true;
    
    /// <summary>
    /// Moves once per Update, so the slide speed depends on frame rate. Any overshoot past the end
    /// x is snapped back in the same frame. Guest accounts (guest_type 1) open further left, to
    /// -328 instead of -108.
    /// </summary>
    void SlideAnimationUpdate() {
        // 정상 처리 폼

        if(ACCOUNT_DATA.guest_type != 1) {
            if (TargetMinus) {
                if (Object_Slide.transform.localPosition.x > -108) {
                    // The two-argument Vector3 constructor sets z to 0.
                    Object_Slide.transform.localPosition = new Vector3(Object_Slide.transform.localPosition.x - AddX, Object_Slide.transform.localPosition.y);
                }
                if (Object_Slide.transform.localPosition.x < -108) {
                    Object_Slide.transform.localPosition = new Vector3(-108, Object_Slide.transform.localPosition.y);
                }
            }

            if (!TargetMinus) {
                if (Object_Slide.transform.localPosition.x < 357) {
                    Object_Slide.transform.localPosition = new Vector3(Object_Slide.transform.localPosition.x + AddX, Object_Slide.transform.localPosition.y);
                }
                if (Object_Slide.transform.localPosition.x > 357) {
                    Object_Slide.transform.localPosition = new Vector3(357, Object_Slide.transform.localPosition.y);
                }
            }
        }
        // 게스트 처리 폼
        else {
            if (TargetMinus) {
                if (Object_Slide.transform.localPosition.x > -328) {
                    Object_Slide.transform.localPosition = new Vector3(Object_Slide.transform.localPosition.x - AddX, Object_Slide.transform.localPosition.y);
                }
                if (Object_Slide.transform.localPosition.x < -328) {
                    Object_Slide.transform.localPosition = new Vector3(-328, Object_Slide.transform.localPosition.y);
                }
            }

            if (!TargetMinus) {
                if (Object_Slide.transform.localPosition.x < 357) {
                    Object_Slide.transform.localPosition = new Vector3(Object_Slide.transform.localPosition.x + AddX, Object_Slide.transform.localPosition.y);
                }
                if (Object_Slide.transform.localPosition.x > 357) {
                    Object_Slide.transform.localPosition = new Vector3(357, Object_Slide.transform.localPosition.y);
                }
            }
        }


        // Worked example: from 357 with AddX 80, the steps 80, 72, 64.8 and so on pass the 465
        // units to -108 on the ninth frame and the 685 units to -328 on the nineteenth.
        if (AddX > 0) AddX = AddX * 0.9f;
        
        if (DailyViewYet) {
            DailyViewYet = false;
        }
    }

    private bool DailyViewYet = true;

    /// <summary>
    /// Puts the slide in the closed state at x 357 with no motion. TargetMinus is true, but a zero
    /// step moves nothing until a button sets AddX.
    /// </summary>
    public void SlideAnimationInit() {
        TargetMinus = true;
        AddX = 0;
        Object_TapOpen.SetActive(false);
        Object_TapClose.SetActive(true);
        Object_Slide.transform.localPosition = new Vector3(357, Object_Slide.transform.localPosition.y);
    }

    /// <summary>
    /// Restarts the motion at step 80 from wherever the slide is, so pressing open during a close
    /// reverses direction at full speed.
    /// </summary>
    public void Button_SlideOpen() {
        Debug.Log("HomeScript -> Button_SlideOpen()");
        Object_TapOpen.SetActive(true);
        Object_TapClose.SetActive(false);
        TargetX = -108;
        TargetMinus = true;
        AddX = 80;
    }
    public void Button_SlideClose() {
        Debug.Log("HomeScript -> Button_SlideClose()");
        Object_TapOpen.SetActive(false);
        Object_TapClose.SetActive(true);
        TargetX = 357;
        TargetMinus = false;
        AddX = 80;
        
    }

    public void Button_Slide_DailyCheck() {
        Debug.Log("HomeScript -> Button_Slide_DailyCheck()");
        NetworkManager.instance.GetDailyRewardList();
    }

    public void Button_Slide_TotalRanking() {
        Debug.Log("HomeScript -> Button_Slide_TotalRanking()");
    }

    public void Button_Slide_SpiritChange() {
        Debug.Log("HomeScript -> Button_Slide_SpiritChange()");
        SceneManager.instance.LoadScene(SceneManager.SceneID.SPIRIT);
    }

    public void Button_Slide_AcountChange() {
        Debug.Log("HomeScript -> Button_Slide_AcountChange()");

        // Only guest accounts (guest_type 1) reach the confirmation popup; others log and return.
        if(ACCOUNT_DATA.guest_type != 1) {
            Debug.Log("Not Guest");
            return;
        }

        PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[120], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject(AcountChangeSelected));
    }

    /// <summary>
    /// Popup callback: result 0 calls UMSocialWeiboConvertLogin on NativeManager, and any other
    /// result does nothing.
    /// </summary>
    public void AcountChangeSelected(int result) {
        if( result == 0 )
        {
            NativeManager.instance.UMSocialWeiboConvertLogin();
        }
    }
}
