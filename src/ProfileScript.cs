/*
 * Fills the profile screen for one user from the cached detail in GAME_DATA.dicUserDetailList and
 * handles its buttons. SetProfileInfo stores the uid in target_uid, which the friend, heart,
 * message and photo handlers then act on. IsMyInfo splits the screen into two modes. The owner
 * sees all four photo cells, with edit buttons on owned slots and locks on the rest. Others see
 * only their owned cells plus friend buttons. Confirmations go through PopupManager, whose
 * callbacks act only on result 0, and changes are requested through NetworkManager.
 */
using UnityEngine;
using System.Linq;

public class ProfileScript : MonoBehaviour
{
    /// <summary>
    /// 0 means no user has been shown yet. ClickHeart and ClickMessage return early on it.
    /// </summary>
    private long target_uid = 0;
    
    public GameObject objGridButton;
    public GameObject objScrollView;
    public UISprite   sprFrame;
    public UISprite   sprBase;
    public UISprite   sprPanel;
    public GameObject objGridPhoto;
    public GameObject objGridLock;
    public UILabel    lblLevel;
    public UILabel    lblNick;
    public UILabel    lblAge;
    public UILabel    lblTotalRank;
    public UILabel    lblPopularRank;
    public UILabel    lblPopularity;
    public UILabel    lblLocal;
    public UILabel    lblClubName;
    public UILabel    lblClubRank;
    public UILabel    lblClubMedal;
    public UISprite   sprGender;
    public UISprite   sprBlood;
    public UISprite   sprConstellation;
    public UISlider   sldExp;
    public UILabel    lblExp;
    public GameObject objBtnAddFriend;
    public GameObject objBtnDeleteFriend;
    public GameObject objBtnEditProfile;
    public GameObject objBtnExitClub;
    public UILabel    lblIntro;
    public UISprite   sprIntro;
    public VipIconScript vip;
    
    /// <summary>
    /// Slot number chosen in ClickEditPhoto, kept until the confirmation popup answers. 0 means no
    /// slot.
    /// </summary>
    private int slotNum = 0;

    public static ProfileScript instance = null;
    private void Awake()
    {
        if(instance == null) instance = this;
    }

    // Use this for initialization
    void Start()
    {
        slotNum = 0;
        objScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// True when the shown user is the logged-in account.
    /// </summary>
    public bool IsMyInfo() { return target_uid == Raldavik.ACCOUNT_DATA.user_uid; }

    /// <summary>
    /// The detail for _uid must already be cached, since the lookup below does not check for it.
    /// The uid is stored before the IsMyInfo checks, because they compare target_uid.
    /// </summary>
    public void SetProfileInfo(long _uid)
    {
        Raldavik.USER_PROFILE_DETAIL userInfo = Raldavik.GAME_DATA.dicUserDetailList[_uid];
        target_uid = _uid;
        // Shows one photo cell per purchased slot, or all four to the owner; cells past the slot
        // count are hidden again below only when viewing someone else.
        for(int i = 0; i < (IsMyInfo() ? 4 : userInfo.photo_slot_count); i++) NGUITools.SetActive(objGridPhoto.transform.GetChild(i).gameObject, true);

        // GetComponentsInChildren skips inactive objects by default, so arr holds only the cells
        // left active. Its index i is treated as matching child i of the grid.
        UITexture[] arr = objGridPhoto.transform.GetComponentsInChildren<UITexture>();
        vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(userInfo.cash_exp));
        // Cell i shows photo field i+1 (photo, photo2, photo3, photo4) when the user owns that
        // slot. Each cell first gets the gender default, then GetPhoto is handed it to load the
        // real photo.
        for(int i = 0; i < arr.Length; i++)
        {
            if(i < userInfo.photo_slot_count)
            {
                switch(i)
                {
                case 0:
                    arr[i].mainTexture = PhotoManager.instance.GetDefaultPhoto(userInfo.gender);
                    PhotoManager.instance.GetPhoto(userInfo.photo, arr[i]);
                    break;
                case 1:
                    arr[i].mainTexture = PhotoManager.instance.GetDefaultPhoto(userInfo.gender);
                    PhotoManager.instance.GetPhoto(userInfo.photo2, arr[i]);
                    break;
                case 2:
                    arr[i].mainTexture = PhotoManager.instance.GetDefaultPhoto(userInfo.gender);
                    PhotoManager.instance.GetPhoto(userInfo.photo3, arr[i]);
                    break;
                case 3:
                    arr[i].mainTexture = PhotoManager.instance.GetDefaultPhoto(userInfo.gender);
                    PhotoManager.instance.GetPhoto(userInfo.photo4, arr[i]);
                    break;
                default:
                    break;
                }
            }
            else
            {
                // Cells past the owned count are emptied. They stay visible for the owner but are
                // hidden for anyone else.
                arr[i].mainTexture = null;
                if(!IsMyInfo())
                {
                    NGUITools.SetActive(objGridPhoto.transform.GetChild(i).gameObject, false);
                }
            }
        }

        // info
        int level = UtilManager.instance.GetLevelFromExp(userInfo.exp);
        
        lblLevel.text = level.ToString();
        lblNick.text = userInfo.nickname;
        lblAge.text = string.Format("{0}岁", UtilManager.instance.GetAgeFromBirth(userInfo.birth));
        // areano is 1-based here as well: 1 reads the first location string.
        lblLocal.text = ResourceManager.instance.listStrLocation[userInfo.areano - 1];
        lblTotalRank.text = userInfo.gamerank.ToString();
        lblPopularRank.text = userInfo.popularityrank.ToString();
        lblPopularity.text = userInfo.popularity.ToString();
        // Club fields show only for a positive club_id. Otherwise they are blanked so a previously
        // shown user's club does not linger.
        if(userInfo.club_id > 0)
        {
            lblClubName.text = userInfo.clubname;
            lblClubRank.text = userInfo.clubrank.ToString();
            lblClubMedal.text = userInfo.clubmedal.ToString();
        }
        else
        {
            lblClubName.text = string.Empty;
            lblClubRank.text = string.Empty;
            lblClubMedal.text = string.Empty;
        }

        // Gender 1 gets the boy icon and cover, any other value the girl ones. MakePixelPerfect
        // then resizes each sprite to its native size.
        if(userInfo.gender == 1) { sprGender.spriteName = "sex_boy"; sprFrame.spriteName = "UserCoverBig"; }
        else { sprGender.spriteName = "sex_girl"; sprFrame.spriteName = "UserCoverBig-girl"; }
        sprGender.MakePixelPerfect();
        sprFrame.MakePixelPerfect();
        
        // Sprite names are built from the raw values, so blood_type 2 gives "blood_2" and
        // constellation 5 gives "star_5".
        sprBlood.spriteName = string.Format("blood_{0}", userInfo.blood_type);
        sprBlood.MakePixelPerfect();
        sprConstellation.spriteName = string.Format("star_{0}", userInfo.constellation);
        sprConstellation.MakePixelPerfect();

        // Progress within the current level: levelStartExp is the cumulative exp at the end of
        // the previous level (0 at level 1), levelWidthExp the width of this level. Example: ends
        // at 100 and 250, exp 175 gives 75 / 150 = 0.5, shown as "50%".
        long levelStartExp = 0, levelWidthExp = 0;
        if(level > 1) levelStartExp = UtilManager.instance.GetMaxExpFromLevel(level - 1);
        levelWidthExp = UtilManager.instance.GetMaxExpFromLevel(level) - levelStartExp;
        // A zero-width level (levelWidthExp 0) would give NaN or infinity here.
        float slideValue = (float)(userInfo.exp - levelStartExp) / levelWidthExp;
        sldExp.value = slideValue;
        // The int cast truncates, so a value of 0.999 shows "99%".
        lblExp.text = string.Format("{0}%", (int)(slideValue * 100.0f));

        // Null is stored back into the cached detail as an empty string. The backing sprite is
        // then sized to the label's height plus 60.
        if(string.IsNullOrEmpty(userInfo.introduction)) userInfo.introduction = string.Empty;
        lblIntro.text = userInfo.introduction;
        sprIntro.height = lblIntro.height + 60;
        
        if(IsMyInfo())
        {
            NGUITools.SetActive(objBtnAddFriend, false);
            NGUITools.SetActive(objBtnDeleteFriend, false);
            NGUITools.SetActive(objBtnEditProfile, true);
            NGUITools.SetActive(objGridLock, true);
            NGUITools.SetActive(objGridButton, false);
            
            // The exit-club button follows the account's own club_id in GAME_DATA, not the club_id
            // in the viewed detail.
            if(Raldavik.GAME_DATA.club_id > 0)
            {
                NGUITools.SetActive(objBtnExitClub, true);
            }
            else
            {
                NGUITools.SetActive(objBtnExitClub, false);
            }
            
            // Edit buttons are enabled only for owned slots. Owning cell i (i > 0) hides lock
            // child i-1, so the lock children start at the second cell. Example: 3 owned slots
            // enable buttons 0–2 and hide locks 0 and 1.
            UIButton[] btns = objGridPhoto.GetComponentsInChildren<UIButton>();
            for(int i = 0; i < btns.Length; i++)
            {
                if(i < userInfo.photo_slot_count)
                {
                    btns[i].isEnabled = true;
                    if(i > 0) NGUITools.SetActive(objGridLock.transform.GetChild(i-1).gameObject, false);
                }
                else btns[i].isEnabled = false;
            }
            
            // The owner's layout is always sized for four cells: each base height plus three extra
            // rows of 378.
            sprFrame.height = 406 + (378 * 3);
            sprBase.height = 416 + (378 * 3);
            sprPanel.height = 472 + (378 * 3);
        }
        else
        {
            NGUITools.SetActive(objBtnExitClub, false);
            NGUITools.SetActive(objBtnEditProfile, false);
            NGUITools.SetActive(objGridLock, false);
            NGUITools.SetActive(objGridButton, true);

            // Add or delete is chosen from the locally kept friend_uid list.
            if(Raldavik.GAME_DATA.friend_uid.Contains(target_uid))
            {
                NGUITools.SetActive(objBtnAddFriend, false);
                NGUITools.SetActive(objBtnDeleteFriend, true);
            }
            else
            {
                NGUITools.SetActive(objBtnAddFriend, true);
                NGUITools.SetActive(objBtnDeleteFriend, false);
            }
            
            UIButton[] btns = objGridPhoto.GetComponentsInChildren<UIButton>();
            for(int i = 0; i < btns.Length; i++)
            {
                btns[i].isEnabled = false;
            }
            
            // Visitors get one extra 378-high row per owned slot beyond the first. Example: 2
            // slots give a frame height of 406 + 378 = 784.
            sprFrame.height = 406 + (378 * (userInfo.photo_slot_count - 1));
            sprBase.height = 416 + (378 * (userInfo.photo_slot_count - 1));
            sprPanel.height = 472 + (378 * (userInfo.photo_slot_count - 1));
        }

        // Scrolls back to the top after the content height has changed.
        objScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Stores an uploaded photo name in the account's GAME_DATA field for slot 1–4 and shows it in
    /// the grid child named by the slot number. It then copies all four fields into the account's
    /// cached detail when one exists. Any other slot number changes no field, but a child by that
    /// name is still looked up.
    /// </summary>
    public void RegisterProfilePhoto(string name, int slot)
    {
        switch(slot)
        {
        case 1: Raldavik.GAME_DATA.photo = name; break;
        case 2: Raldavik.GAME_DATA.photo2 = name; break;
        case 3: Raldavik.GAME_DATA.photo3 = name; break;
        case 4: Raldavik.GAME_DATA.photo4 = name; break;
        default: break;
        }
        
        UITexture tex = objGridPhoto.transform.FindChild(slot.ToString()).GetComponent<UITexture>();
        PhotoManager.instance.GetPhoto(name, tex);

        if(Raldavik.GAME_DATA.dicUserDetailList.ContainsKey(Raldavik.ACCOUNT_DATA.user_uid))
        {
            Raldavik.GAME_DATA.dicUserDetailList[Raldavik.ACCOUNT_DATA.user_uid].photo = Raldavik.GAME_DATA.photo;
            Raldavik.GAME_DATA.dicUserDetailList[Raldavik.ACCOUNT_DATA.user_uid].photo2 = Raldavik.GAME_DATA.photo2;
            Raldavik.GAME_DATA.dicUserDetailList[Raldavik.ACCOUNT_DATA.user_uid].photo3 = Raldavik.GAME_DATA.photo3;
            Raldavik.GAME_DATA.dicUserDetailList[Raldavik.ACCOUNT_DATA.user_uid].photo4 = Raldavik.GAME_DATA.photo4;
        }
    }

    /// <summary>
    /// Adds the shown uid to the local friend list only if it is not already there, so repeated
    /// calls leave one entry.
    /// </summary>
    public void UpdateMyFriend()
    {
        if(!Raldavik.GAME_DATA.friend_uid.Contains(target_uid))
            Raldavik.GAME_DATA.friend_uid.Add(target_uid);
    }

    /// <summary>
    /// Requests the shown user's profile again from the server.
    /// </summary>
    public void RefreshProfileInfo()
    {
        NetworkManager.instance.GetProfileInfo(target_uid);
    }

    public void MoveTop()
    {
        objScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    public void ClickAddFriend()
    {
        // Message 57 is formatted with the nickname currently on screen. Choosing OK (result 0)
        // sends the add request for target_uid.
        PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[57], lblNick.text), PopupManager.PopupType.OK_CANCEL, OnPopupAddFriend);
    }

    private void OnPopupAddFriend(int res)
    {
        if(res == 0)
        {
            NetworkManager.instance.GetFriendAdd(target_uid);
        }
    }

    public void ClickDeleteFriend()
    {
        // Same flow as adding, using message 73 and the delete request.
        PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[73], lblNick.text), PopupManager.PopupType.OK_CANCEL, OnPopupDeleteFriend);
    }

    private void OnPopupDeleteFriend(int res)
    {
        if(res == 0)
        {
            NetworkManager.instance.GetFriendDelete(target_uid);
        }
    }

    public void ClickEditProfile()
    {
        NetworkManager.instance.GetInventoryList(1);
        PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.PROFILE_EDIT);
    }

    /// <summary>
    /// Only opens a confirmation. The withdrawal request is sent from OnPopupExitClub when the
    /// result is 0.
    /// </summary>
    public void ClickExitClub()
    {
        string clubName = Raldavik.GAME_DATA.dicUserDetailList[target_uid].clubname;
        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[72], PopupManager.PopupType.OK_CANCEL, OnPopupExitClub);
    }

    private void OnPopupExitClub(int res)
    {
        if(res == 0)
        {
            NetworkManager.instance.GetClubWithdrawal();
        }
    }

    public void ClearClubProfile()
    {
        lblClubName.text = string.Empty;
        lblClubRank.text = string.Empty;
        lblClubMedal.text = string.Empty;
    }
    
    /// <summary>
    /// A heart can be sent only to another user who has been loaded, and only while either the
    /// daily or the regular heart count is positive. Otherwise a plain message popup opens.
    /// </summary>
    public void ClickHeart()
    {
        if(IsMyInfo())
        {
            return;
        }
        
        if(target_uid == 0)
        {
            return;
        }
        
        if(Raldavik.GAME_DATA.dailyHeart > 0 || Raldavik.GAME_DATA.heart > 0)
        {
            // The nickname comes from the cached detail, which must still hold target_uid.
            string msg = string.Format(Raldavik.GAME_DATA.dicIngameMessage[8], Raldavik.GAME_DATA.dicUserDetailList[target_uid].nickname);
            PopupManager.instance.OpenPopup(msg, PopupManager.PopupType.OK_CANCEL, OnSendHeart);
        }
        else
        {
            string msg = Raldavik.GAME_DATA.dicIngameMessage[32];
            PopupManager.instance.OpenPopup(msg);
        }
    }
    
    private void OnSendHeart(int sel)
    {
        if(sel == 0)
        {
            int type = 1;
            NetworkManager.instance.GetProfileHeartSend(target_uid, type);
        }
    }

    public void ClickMessage()
    {
        if(IsMyInfo())
        {
            return;
        }
        
        if(target_uid == 0)
        {
            return;
        }

        // Outside the message scene this loads that scene at its chatting page. Inside it, it only
        // switches page. Either way the target uid is stored in GAME_DATA.message_target_uid
        // before the switch.
        if(SceneManager.instance.GetCurSceneID() != SceneManager.SceneID.MESSAGE)
        {
            Raldavik.GAME_DATA.message_target_uid = target_uid;
            SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MESSAGE, (int)MessageUIManager.PageID.CHATTING);
        }
        else
        {
            Raldavik.GAME_DATA.message_target_uid = target_uid;
            MessageUIManager.instance.LoadPage(MessageUIManager.PageID.CHATTING);
        }
    }
    
    public void ClickEditPhoto(GameObject obj)
    {
        // network check
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.LogError("Network is NotReachable.");
            return;
        }
        else if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork && Raldavik.OPTION_DATA.NetImageDown == false)
        {
            return;
        }

        // The clicked cell's name is parsed as its slot number. int.Parse throws if the name is
        // not numeric.
        slotNum = int.Parse(obj.name);
        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[24], PopupManager.PopupType.OK_CANCEL, OnRegisterPhoto);
    }

    /// <summary>
    /// slotNum is reset whatever the answer, so a later popup cannot reuse an old slot. Slot 0
    /// never opens the gallery.
    /// </summary>
    private void OnRegisterPhoto(int res)
    {
        if(res == 0 && slotNum > 0)
        {
            PhotoManager.instance.OpenGalleryOfDevice(slotNum, 0);
        }
        slotNum = 0;
    }

    public void ClickPhotoSlotBuy()
    {
        PopupManager.instance.OpenPopupForPayment(Raldavik.GAME_DATA.dicIngameMessage[36], 1, 10, OnPopupPhotoSlotBuy);
    }
    
    /// <summary>
    /// On OK, the account must hold at least 10 diamonds before the slot purchase is requested.
    /// Otherwise a popup offers the diamond shop.
    /// </summary>
    private void OnPopupPhotoSlotBuy(int res)
    {
        if(res == 0)
        {
            if(Raldavik.GAME_DATA.diamond < 10)
            {
                PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[25], PopupManager.PopupType.OK_CANCEL, OnPopupGotoDiamondShop);
            }
            else
            {
                NetworkManager.instance.GetProfilePhotoSlotBuy();
            }
        }
    }

    /// <summary>
    /// In the main scene this opens the diamond shop page directly. Elsewhere it loads the main
    /// scene at that page.
    /// </summary>
    private void OnPopupGotoDiamondShop(int res)
    {
        if(res == 0)
        {
            if(SceneManager.instance.sceneID == SceneManager.SceneID.MAIN)
            {
                MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
            }
            else
            {
                SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
            }
        }
    }
}
