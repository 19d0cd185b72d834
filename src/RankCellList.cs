/*
 * Fills one row of a ranking scroll list from either a club profile or a user profile, and handles
 * that row's buttons. SetDataUserProfile or SetDataClubProfile runs first: it records ListType and
 * the Link_ fields, hides every layout in Type, then turns on and fills one layout. The button
 * handlers run later and read only those stored Link_ values to open a profile or club home, start
 * a message, or send friend and heart requests through NetworkManager. Requests go out only after
 * the user confirms an OK_CANCEL popup. Awake builds the two gender tint colours, and
 * SelectedRefresh re-syncs the friend buttons with GAME_DATA.friend_uid.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// Each instance holds the state of a single row. A Set method must have run before any Button_
/// handler or SelectedRefresh, because those read ListType and the Link_ fields that the Set
/// methods write.
/// </summary>
public class RankCellList : cUIScrollListBase
{
    public UILabel label;
    
    //====================================================================================================
    //20130723 Rank 프레임워크 1차 수정
    public GameObject[] Type = new GameObject[6];

    /// <summary>
    /// Written by both Set methods. It picks the layout, and Button_User reads it: list types 3 and
    /// 4 open a club, and the other types open a user profile.
    /// </summary>
    private int ListType;
    /// <summary>
    /// Holds the user's uid for user rows, but the club_id for club rows. Button_User passes the
    /// same value to EnterClub or to GetProfileInfo depending on ListType.
    /// </summary>
    private long Link_Uid;
    /// <summary>
    /// Assigned only in the list type 2/11 branch of SetDataUserProfile. In any other fill it keeps
    /// its previous value, which is 0 on a fresh instance, and Button_UserClub does nothing while
    /// it is 0.
    /// </summary>
    private long Link_ClubId;
    /// <summary>
    /// The nickname placed into the heart and friend popup messages. SetDataClubProfile never
    /// writes it, so a club row keeps the name from any earlier user fill.
    /// </summary>
    private string Link_Name = string.Empty;

    //ListType0
    public UILabel Label_Rank;
    public UISprite Label_LinePannel;
	public UILabel Label_UserName;
    public UILabel Label_UserInfo;
	public UILabel Label_UserLevel;
    public UILabel Label_Score;
    public UITexture Texture_UserPhoto;
    public UIButton Button_SexCover;
    public VipIconScript vip;

    //ListType1
    public UILabel T2_Label_Rank;
    public UISprite T2_Label_LinePannel;
    public UILabel T2_Label_UserName;
    public UILabel T2_Label_UserInfo;
    public UILabel T2_Label_UserLevel;
    public UILabel T2_Label_Heart;
    public UITexture T2_Texture_UserPhoto;
    public UIButton T2_Button_SexCover;
    public VipIconScript vip_2;

    //ListType2
    public UILabel T3_Label_UserName;
    public UISprite T3_Label_LinePannel;
    public UILabel T3_Label_UserInfo;
    public UILabel T3_Label_UserLevel;
    public UITexture T3_Texture_UserPhoto;
    public UITexture T3_Texture_ClubPhoto;
    public UIButton T3_Button_SexCover;
    public GameObject T3_Button_FriendAdd;
    public GameObject T3_Button_FriendDelete;
    public VipIconScript vip_3;

    //ListType3, 4
    public UILabel T4_Label_UserRank;
    public UILabel T4_Label_UserName;
    public UILabel T4_Label_UserMedal;
    public UITexture T4_Texture_UserPhoto;

    //ListType7 신규회원 DASH
    public UILabel T5_Label_Rank;
    public UISprite T5_Label_LinePannel;
    public UILabel T5_Label_UserName;
    public UILabel T5_Label_UserInfo;
    public UILabel T5_Label_UserLevel;
    public UILabel T5_Label_Medal;
    public UITexture T5_Texture_UserPhoto;
    public UIButton T5_Button_SexCover;
    public VipIconScript vip_5;

    //ListType10 히든 하트 USER
    public UILabel T6_Label_Rank;
    public UISprite T6_Label_LinePannel;
    public UILabel T6_Label_UserName;
    public UILabel T6_Label_UserInfo;
    public UILabel T6_Label_UserLevel;
    public UITexture T6_Texture_UserPhoto;
    public UIButton T6_Button_SexCover;
    public VipIconScript vip_6;

    //ListType8 신규회원(쉐도우월드) DASH
    //ListType0 = Type8

    //ListType9 신규회원(쉐도우월드) HIDDEN HEART
    //ListType1 = Type9
    
    //ListType10 뉴 하트 히든 USER
    public VipIconScript vip_6_2;

    //ListType11 클럽회원
    //ListType2 = Type11
    //====================================================================================================

    private Color Color_Boy = new Color();

    /// <summary>
    /// Both colours start as all-zero Color structs. They get real values only in Awake.
    /// </summary>
    private Color Color_Girl = new Color();
    
    /// <summary>
    /// Awake sets both tints as opaque RGBA values. The boy tint is (0.145, 0.647, 1) and the girl
    /// tint is (1, 0.145, 0.9411). Every SexCover button takes one of these for gender 1 or 2.
    /// </summary>
    private void Awake()
    {
        Color_Boy.a = 1;
        Color_Boy.r = 0.145f;
        Color_Boy.g = 0.647f;
        Color_Boy.b = 1;
        Color_Girl.a = 1;
        Color_Girl.r = 1;
        Color_Girl.g = 0.145f;
        Color_Girl.b = 0.9411f;
    }
    
    /// <summary>
    /// Runs at the start of each Set method, so after any fill at most one layout stays active.
    /// Type.Length is 6, so all six roots are switched off.
    /// </summary>
    private void clear()
    {
        for (int p_i = 0; p_i < Type.Length; p_i++)
        {
            Type[p_i].SetActive(false);
        }
    }

    private void ReSetting()
    {
    }
    
    /// <summary>
    /// Affects only rows whose ListType is 2 or 11, and does nothing for any other type. It reads
    /// friend_uid again, so the caller can swap the add/delete buttons after the friend list
    /// changes without calling SetDataUserProfile again.
    /// </summary>
    public void SelectedRefresh()
    {
        // ListType 0 : 팜스래빗 랭킹&RE RANK
        // ListType 1 : 인기랭킹 &RE RANK
        // ListType 2 : 친구랭킹
        // ListType 3 : RE TOP
        // ListType 4 : 내근처 클럽 유저
        // ListType 5 : DASH
        // ListType 6 : 히든 하트 USER
        // ListType 8 : 신규회원(쉐도우월드) DASH
        // ListType 9 : 신규회원(쉐도우월드) HIDDEN HEART
		if (ListType == 2 || ListType == 11)
		{
			// A uid found in friend_uid shows only the delete button; any other uid shows only the
			// add button. The two are always set as opposites.
			if (Raldavik.GAME_DATA.friend_uid.Contains(Link_Uid))
			{
				T3_Button_FriendAdd.SetActive(false);
                T3_Button_FriendDelete.SetActive(true);
			}
			else
			{
				T3_Button_FriendAdd.SetActive(true);
                T3_Button_FriendDelete.SetActive(false);
			}
		}
    }
	
    // ListType 3 : RE TOP ClubRank
    public void SetDataClubProfile(Raldavik.CLUB_PROFILE item, int _listType)
    {
        // ListType is stored exactly as passed. The layout is always Type[3] no matter the value,
        // but the stored value still decides what Button_User does.
        ListType = _listType;
        clear(); //각 타입 리스트 활성화 해제.
        // The club id goes into Link_Uid, so Button_User with ListType 3 or 4 enters this club.
        // IsMyInfo and the heart and friend handlers would also compare or send this club id as if
        // it were a uid.
        Link_Uid = item.club_id;

        Type[3].SetActive(true);
        ReSetting();
		
        T4_Label_UserName.text = item.clubname;
        // Rank and medal are printed without padding, so rank 7 shows as "7". User rows pad with
        // "{0:00}" instead.
        T4_Label_UserRank.text = string.Format("{0}", item.rank);
        T4_Label_UserMedal.text = string.Format("{0}", item.medal);
        // The default club texture goes in first. GetPhoto is then given the same UITexture
        // together with club_photo and the CLUB photo type.
        T4_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
        PhotoManager.instance.GetPhoto(item.club_photo, T4_Texture_UserPhoto, (int)PhotoManager.TYPE.CLUB); //CLUB INFO PHOTO TYPE:1
    }

    /// <summary>
    /// Every branch follows the same order: activate a layout, pick the line sprite by rank, set
    /// the VIP level, set rank and name, build a distance string, write the info line and level,
    /// write one type-specific number, tint by gender, and set the photo. ListType 3, 4, or any
    /// value with no branch, leaves every layout hidden after clear().
    /// </summary>
    public void SetDataUserProfile(Raldavik.USER_PROFILE item, int _listType)
    {
        //ListType 0 : 팜스래빗 랭킹&RE RANK
        //ListType 1 : 인기랭킹 &RE RANK
        //ListType 2 : 친구랭킹
        //ListType 3 : RE TOP
        //ListType 4 : 내근처 클럽 유저
        //ListType 5 : DASH
        //ListType 8 : 신규회원(쉐도우월드) DASH
        //ListType 9 : 신규회원(쉐도우월드) HIDDEN HEART

        ListType = _listType;
        clear(); //각 타입 리스트 활성화 해제.

        // Uid and nickname are stored before the branching. That way the button handlers have a
        // target for any list type, even one whose layout stays hidden.
        Link_Uid = item.user_uid;
        Link_Name = item.nickname;

        if (ListType == 0) //랭킹 Normal List
        {
            Type[0].SetActive(true);
            ReSetting();
            
            // Ranks 1, 2 and 3 get the gold, silver and bronze line sprites. Any other rank,
            // including 0 or a negative number, falls to "rankline1".
            switch (item.rank)
            {
                default :
                    Label_LinePannel.spriteName = "rankline1";
                    break;
                case 1 :
                    Label_LinePannel.spriteName = "rankline_gold";
                    break;
                case 2 :
                    Label_LinePannel.spriteName = "rankline_silver";
                    break;
                case 3 :
                    Label_LinePannel.spriteName = "rankline_bronze";
                    break;
            }
            // The VIP icon level comes from cash_exp through UtilManager. The level is never read
            // straight from the profile.
            vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            // "{0:00}" pads to at least two digits: rank 7 shows as "07", and rank 123 shows as
            // "123".
            Label_Rank.text = string.Format("{0:00}", item.rank);
            Label_UserName.text = item.nickname;
            string _str;
            // float.Parse throws FormatException if latitude or longitude is empty or not numeric.
            // It reads them in the invariant culture, as the server sends them, whatever the
            // device locale.
            float _dist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            // Distances above 9999 are capped at 9999. Values from 1000 to 9999 are rounded up to
            // whole units, so 1234.56 becomes 1235. Smaller values keep their fraction.
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            // A fraction below 0.1 prints with no decimal, so 3.05 shows "3Km" and 1235 shows
            // "1235Km". Otherwise one decimal is printed with rounding, so 3.46 shows "3.5Km" and
            // 2.96 shows "3.0Km". string.Format here uses the current culture, so the decimal
            // separator can be a comma.
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            // The info line is age, blood type, constellation name and distance, separated by
            // spaces. constellation is 1-based, so 1 reads element 0 of listStrConstellation. A
            // value of 0, or one past the list's end, throws.
            Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            Label_Score.text = string.Format("{0}", item.top_game_score);
            // Only genders 1 and 2 change the tint. Any other value leaves the button with the
            // colours from its previous fill.
            if (item.gender == 1)
            {
                Button_SexCover.defaultColor = Color_Boy;
                Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2)
            {
                Button_SexCover.defaultColor = Color_Girl;
                Button_SexCover.hover = Color_Girl;
            }
            // The gender default photo is assigned first, and then GetPhoto is given the same
            // texture with item.photo and the PROFILE type.
            Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (ListType == 1) //인기랭킹 Normal List
        {
            // List type 1 repeats list type 0 step for step on the Type[1] fields. Popularity is
            // shown instead of the top score.
            Type[1].SetActive(true);
            ReSetting();
            
            switch (item.rank)
            {
                default :
                    T2_Label_LinePannel.spriteName = "rankline1";
                    break;
                case 1 :
                    T2_Label_LinePannel.spriteName = "rankline_gold";
                    break;
                case 2 :
                    T2_Label_LinePannel.spriteName = "rankline_silver";
                    break;
                case 3 :
                    T2_Label_LinePannel.spriteName = "rankline_bronze";
                    break;
            }
            vip_2.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            T2_Label_Rank.text = string.Format("{0:00}", item.rank);
            T2_Label_UserName.text = item.nickname;
            string _str;
            // Same invariant-culture parse of latitude and longitude as in list type 0, so an
            // empty or non-numeric coordinate throws here too.
            float _dist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            T2_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            T2_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            T2_Label_Heart.text = string.Format("{0}", item.popularity);
            if (item.gender == 1)
            {
                T2_Button_SexCover.defaultColor = Color_Boy;
                T2_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2)
            {
                T2_Button_SexCover.defaultColor = Color_Girl;
                T2_Button_SexCover.hover = Color_Girl;
            }
            T2_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T2_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (ListType == 2 || ListType == 11) //친구랭킹 Normal List
        {
            // Link_ClubId is written only in this branch. Button_UserClub therefore works only
            // after a list type 2 or 11 fill.
            Type[2].SetActive(true);
            Link_ClubId = item.club_id;
            ReSetting();
			
            vip_3.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            T3_Label_UserName.text = item.nickname;
            // Checks item.user_uid, which holds the same value as Link_Uid at this point. The
            // button state therefore matches what SelectedRefresh would later compute.
            if (Raldavik.GAME_DATA.friend_uid.Contains(item.user_uid))
            {
                T3_Button_FriendAdd.SetActive(false);
                T3_Button_FriendDelete.SetActive(true);
            }
            else
            {
                T3_Button_FriendAdd.SetActive(true);
                T3_Button_FriendDelete.SetActive(false);
            }
            string _str;
            // This layout takes the distance straight from item.distance and does not call
            // GPSManager. latitude and longitude are never parsed, so they cannot throw in this
            // branch.
            float _dist = item.distance;
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            T3_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            T3_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            if(item.gender == 1)
            {
               T3_Button_SexCover.defaultColor = Color_Boy;
               T3_Button_SexCover.hover = Color_Boy;
            }
            if(item.gender == 2)
            {
               T3_Button_SexCover.defaultColor = Color_Girl;
               T3_Button_SexCover.hover = Color_Girl;
            }
            T3_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T3_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
            // The club photo follows the same default-then-GetPhoto order as the profile photo,
            // using the CLUB type.
            T3_Texture_ClubPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
            PhotoManager.instance.GetPhoto(item.club_photo, T3_Texture_ClubPhoto, (int)PhotoManager.TYPE.CLUB); //CLUB INFO PHOTO TYPE:1
        }
        else if (ListType == 5) //DASH Normal List
        {
            // List type 5 fills Type[0] exactly as list type 0 does.
            Type[0].SetActive(true);
            ReSetting();
            
            switch (item.rank)
            {
                default :
                    Label_LinePannel.spriteName = "rankline1";
                    break;
                case 1 :
                    Label_LinePannel.spriteName = "rankline_gold";
                    break;
                case 2 :
                    Label_LinePannel.spriteName = "rankline_silver";
                    break;
                case 3 :
                    Label_LinePannel.spriteName = "rankline_bronze";
                    break;
            }
            vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            Label_Rank.text = string.Format("{0:00}", item.rank);
            Label_UserName.text = item.nickname;
            string _str;
            float _dist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            Label_Score.text = string.Format("{0}", item.top_game_score);
            if (item.gender == 1)
            {
                Button_SexCover.defaultColor = Color_Boy;
                Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2)
            {
                Button_SexCover.defaultColor = Color_Girl;
                Button_SexCover.hover = Color_Girl;
            }
            Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (ListType == 6) //히든 하트 USER
        {
            // List type 6 fills Type[1] exactly as list type 1 does.
            Type[1].SetActive(true);
            ReSetting();
            
            switch (item.rank)
            {
                default :
                    T2_Label_LinePannel.spriteName = "rankline1";
                    break;
                case 1 :
                    T2_Label_LinePannel.spriteName = "rankline_gold";
                    break;
                case 2 :
                    T2_Label_LinePannel.spriteName = "rankline_silver";
                    break;
                case 3 :
                    T2_Label_LinePannel.spriteName = "rankline_bronze";
                    break;
            }
            vip_2.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            T2_Label_Rank.text = string.Format("{0:00}", item.rank);
            T2_Label_UserName.text = item.nickname;
            string _str;
            float _dist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            T2_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            T2_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            T2_Label_Heart.text = string.Format("{0}", item.popularity);
            if (item.gender == 1)
            {
                T2_Button_SexCover.defaultColor = Color_Boy;
                T2_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2)
            {
                T2_Button_SexCover.defaultColor = Color_Girl;
                T2_Button_SexCover.hover = Color_Girl;
            }
            
            T2_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T2_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (ListType == 7) //신규회원 DASH
        {
            // List type 7 uses Type[4] and the T5_ fields. The medal count takes the place of the
            // score or heart label.
            Type[4].SetActive(true);
            ReSetting();
            
            switch (item.rank)
            {
                default :
                    T5_Label_LinePannel.spriteName = "rankline1";
                    break;
                case 1 :
                    T5_Label_LinePannel.spriteName = "rankline_gold";
                    break;
                case 2 :
                    T5_Label_LinePannel.spriteName = "rankline_silver";
                    break;
                case 3 :
                    T5_Label_LinePannel.spriteName = "rankline_bronze";
                    break;
            }
            vip_5.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            T5_Label_Rank.text = string.Format("{0:00}", item.rank);
            T5_Label_UserName.text = item.nickname;
            string _str;
            float _dist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            T5_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            T5_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            // Medal is printed unpadded with "{0}".
            T5_Label_Medal.text = string.Format("{0}", item.medal);
            if (item.gender == 1)
            {
                T5_Button_SexCover.defaultColor = Color_Boy;
                T5_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2)
            {
                T5_Button_SexCover.defaultColor = Color_Girl;
                T5_Button_SexCover.hover = Color_Girl;
            }
            T5_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T5_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (ListType == 8) //신규회원(쉐도우월드) DASH
        {
            // List type 8 fills Type[0] exactly as list types 0 and 5 do.
            Type[0].SetActive(true);
            ReSetting();
            
            switch (item.rank)
            {
                default :
                    Label_LinePannel.spriteName = "rankline1";
                    break;
                case 1 :
                    Label_LinePannel.spriteName = "rankline_gold";
                    break;
                case 2 :
                    Label_LinePannel.spriteName = "rankline_silver";
                    break;
                case 3 :
                    Label_LinePannel.spriteName = "rankline_bronze";
                    break;
            }
            vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            Label_Rank.text = string.Format("{0:00}", item.rank);
            Label_UserName.text = item.nickname;
            string _str;
            float _dist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            Label_Score.text = string.Format("{0}", item.top_game_score);
            if (item.gender == 1)
            {
                Button_SexCover.defaultColor = Color_Boy;
                Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2)
            {
                Button_SexCover.defaultColor = Color_Girl;
                Button_SexCover.hover = Color_Girl;
            }
            Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (ListType == 9) //신규회원(쉐도우월드) HIDDEN HEART
        {
            // List type 9 fills Type[1] exactly as list types 1 and 6 do.
            Type[1].SetActive(true);
            ReSetting();
            
            switch (item.rank)
            {
                default :
                    T2_Label_LinePannel.spriteName = "rankline1";
                    break;
                case 1 :
                    T2_Label_LinePannel.spriteName = "rankline_gold";
                    break;
                case 2 :
                    T2_Label_LinePannel.spriteName = "rankline_silver";
                    break;
                case 3 :
                    T2_Label_LinePannel.spriteName = "rankline_bronze";
                    break;
            }
            vip_2.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            T2_Label_Rank.text = string.Format("{0:00}", item.rank);
            T2_Label_UserName.text = item.nickname;
            string _str;
            float _dist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            T2_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            T2_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            T2_Label_Heart.text = string.Format("{0}", item.popularity);
            if (item.gender == 1)
            {
                T2_Button_SexCover.defaultColor = Color_Boy;
                T2_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2)
            {
                T2_Button_SexCover.defaultColor = Color_Girl;
                T2_Button_SexCover.hover = Color_Girl;
            }
            T2_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T2_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (ListType == 10) //새 뉴 하트 히든 USER
        {
            // List type 10 uses Type[5]. It shows rank, name, info and level but no type-specific
            // number.
            Type[5].SetActive(true);
            ReSetting();
            
            switch (item.rank)
            {
                default :
                    T6_Label_LinePannel.spriteName = "rankline1";
                    break;
                case 1 :
                    T6_Label_LinePannel.spriteName = "rankline_gold";
                    break;
                case 2 :
                    T6_Label_LinePannel.spriteName = "rankline_silver";
                    break;
                case 3 :
                    T6_Label_LinePannel.spriteName = "rankline_bronze";
                    break;
            }
            vip_6.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            // cash_exp is turned into a level twice, once for each of the layout's two VIP icons.
            vip_6_2.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            T6_Label_Rank.text = string.Format("{0:00}", item.rank);
            T6_Label_UserName.text = item.nickname;
            string _str;
            float _dist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            if (_dist > 9999)
                _dist = 9999;
            else if (_dist >= 1000)
                _dist = Mathf.Ceil(_dist);
            if ((_dist % 1) < 0.1f)
                _str = string.Format("{0:0}Km",_dist);
            else
                _str = string.Format("{0:0.0}Km",_dist);
            T6_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], _str);
            T6_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            if (item.gender == 1)
            {
                T6_Button_SexCover.defaultColor = Color_Boy;
                T6_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2)
            {
                T6_Button_SexCover.defaultColor = Color_Girl;
                T6_Button_SexCover.hover = Color_Girl;
            }
            T6_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T6_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
    }

    /// <summary>
    /// 유저정보 열기.
    /// </summary>
    public void Button_User()
    {
        // Whether a profile or a club opens depends on the ListType stored by the last Set call,
        // not on which layout is visible.
        Debug.Log("RankCellList -> Button_User() (유저정보or클럽홈)");
        // For list types 3 and 4, Link_Uid is treated as a club id and passed to EnterClub. For
        // every other type it is treated as a user uid.
        if (ListType != 3 && ListType != 4)
        {
            // The uid is handed to RankUIManager before GetProfileInfo is requested.
            RankUIManager.instance.SetUserProfileUID(Link_Uid);
            NetworkManager.instance.GetProfileInfo(Link_Uid);
        }
        else //내 근처 클럽 유저 탭이면
        {
            SideMenuManager.instance.EnterClub(Link_Uid);
        }
    }
    /// <summary>
    /// 클럽홈 열기.
    /// </summary>
    public void Button_UserClub()
    {
        //소속 클럽이 없으면 아무것도 하지 않는다.
        if (Link_ClubId == 0)
            return;
        // Link_ClubId is non-zero only after a list type 2/11 fill with a club_id. On any other
        // row this handler returns without doing anything.
        SideMenuManager.instance.EnterClub(Link_ClubId);
    }
    /// <summary>
    /// 친구신청하기
    /// </summary>
    public void Button_AddFriend()
    {
        // In-game message 57 is formatted with Link_Name as its {0} argument. OnPopupAddFriend
        // receives the popup's result.
        PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[57], Link_Name), PopupManager.PopupType.OK_CANCEL, OnPopupAddFriend);
    }
    private void OnPopupAddFriend(int res)
    {
        // Only a result of 0 sends the add request. Any other result does nothing.
        if(res == 0)
        {
            // The uid is stored in Raldavik.FLAG before the request is sent.
            Raldavik.FLAG.AddFriendUid = Link_Uid;
            NetworkManager.instance.GetFriendAdd(Link_Uid);
        }
    }

	/// <summary>
	/// 친구에서 삭제하기
	/// </summary>
	public void Button_DeleteFriend()
	{
        // In-game message 73 is formatted with Link_Name. OnPopupDelFriend receives the popup's
        // result.
        PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[73], Link_Name), PopupManager.PopupType.OK_CANCEL, OnPopupDelFriend);
    }
    private void OnPopupDelFriend(int res)
    {
        // Only a result of 0 sends the delete request, with the same Link_Uid that the add path
        // uses.
        if(res == 0)
        {
            // The same Raldavik.FLAG field is set before the delete request.
            Raldavik.FLAG.AddFriendUid = Link_Uid;
            NetworkManager.instance.GetFriendDelete(Link_Uid);
        }
    }
	
    /// <summary>
    /// 유저에게 하트를 보낸다.
    /// </summary>
    public void Button_Heart()
    {
        // Forwards to ClickHeart, which holds all the checks and the confirmation step.
        ClickHeart();
    }

    /// <summary>
    /// 유저에게 포스트를 보낸다.
    /// </summary>
    public void Button_Post()
    {
		//20130731 DM AUDIT
		if (Raldavik.ACCOUNT_DATA.user_uid == Link_Uid)
			return;
			
		//20130726 포스트 보내기 수정
        if (SceneManager.instance.GetCurSceneID() != SceneManager.SceneID.MESSAGE)
        {
			// The target uid is stored in GAME_DATA before the scene load, so the MESSAGE scene
			// can read it from there. The self check above and the scene check mean nothing is
			// stored when the row is the player or the MESSAGE scene is already current.
			Raldavik.GAME_DATA.message_target_uid = Link_Uid; //보낼 유저의 uid를 저장
            // Loads the MESSAGE scene on page index 3.
            SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MESSAGE, 3); //메세지 써레드 DM탭에서 상대방의 이름으로 바로 시작
        }
    }

    /// <summary>
    /// 유저에게 선물을 보낸다. *** 기능없음 ***
    /// </summary>
    public void Button_Gift()
    {
    }

    /// <summary>
    /// Sending a heart needs a non-zero Link_Uid that is not the player's own. If dailyHeart or
    /// heart is above 0, the player gets a confirm popup built from message 8 and Link_Name.
    /// Otherwise only message 32 is shown, with no callback and no request.
    /// </summary>
    public void ClickHeart() // 프로필에서 하트를 보낸다.
    {
        // 자신에게 하트 보내기는 불가!
        if (!IsMyInfo() && Link_Uid != 0)
        {
            if (Raldavik.GAME_DATA.dailyHeart > 0 || Raldavik.GAME_DATA.heart > 0)
            {
                string _msg = string.Format(Raldavik.GAME_DATA.dicIngameMessage[8], Link_Name);
                PopupManager.instance.OpenPopup(_msg, PopupManager.PopupType.OK_CANCEL, OnSendHeart);
            }
            else
            {
                PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[32]);
            }
        }
        else
        {
            Debug.Log("자신에게는 하트 못보냄.");
        }
    }
	
	private void OnSendHeart(int sel)
    {
        if(sel == 0)
        {
            // Every confirmed send requests exactly one heart for Link_Uid.
            int _count = 1;
            NetworkManager.instance.GetProfileHeartSend(Link_Uid, _count);
        }
    }
	
    /// <summary>
    /// Compares the stored Link_Uid with the account's uid. After SetDataClubProfile, the value
    /// compared is the club id.
    /// </summary>
    public bool IsMyInfo()
    {
        return Link_Uid == Raldavik.ACCOUNT_DATA.user_uid;
    }
}
