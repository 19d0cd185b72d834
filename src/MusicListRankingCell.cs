/*
 * Fills one row of a song ranking list from a USER_PROFILE. The row shows the rank, with gold,
 * silver or bronze lines for the top three, and a name colored by gender. It also shows age, blood
 * type, constellation, distance from the player, level, score and a photo. The user's uid is kept
 * so that a tap on the row can request that user's profile.
 */
using UnityEngine;
using System.Globalization;


/// <summary>
/// 020 개별 유저에 대한 정보를 처리합니다.
/// 
/// </summary>

public class MusicListRankingCell : cUIScrollListBase {

	//Item을 분리시 ID는 파일이름과 동일 시킬 것
	
	long Link_Uid = 0;
	string Link_Name = string.Empty;
	
	/// <summary>
	/// Both colors are set once in Awake and reused for the name label and the photo cover.
	/// </summary>
	Color Color_Boy = new Color();
	Color Color_Girl = new Color();
	
	
	public UILabel Label_Rank;
	public UILabel Label_UserName;
	public UILabel Label_UserInfo;
	public UILabel Label_UserLevel;
	public UILabel Label_Score;
	public UITexture Texture_UserPhoto;
	public UIButton Button_SexCover;
	
	public VipIconScript vip;
	
	public UISprite Sprite_LinePannel;
	
	// Use this for initialization
	void Awake ()
	{
		Color_Boy.a = 1.0f;
		Color_Boy.r = 0.145f;
		Color_Boy.g = 0.647f;
		Color_Boy.b = 1.0f;
		
		Color_Girl.a = 1.0f;
		Color_Girl.r = 1.0f;
		Color_Girl.g = 0.145f;
		Color_Girl.b = 0.9411f;
		
	}
	
	private void clear()
	{
	}
	
	private void ReSetting()
	{
	}
	

	public void SetDataUserProfile(Raldavik.USER_PROFILE item)
	{	
		clear();
		
		Link_Uid = item.user_uid;
		Link_Name = item.nickname;
		ReSetting();
		
	
		vip.SetLevel( UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
		
		// Ranks below 10 get a leading zero: 7 shows as 07.
		Label_Rank.text = string.Format("{0:00}",item.rank);
		Label_UserName.text = item.nickname;
		switch(item.rank)
		{
			case 1:
				Sprite_LinePannel.spriteName = "rankline_gold";
				break;
				
			case 2:
				Sprite_LinePannel.spriteName = "rankline_silver";
				break;
					
			case 3:
				Sprite_LinePannel.spriteName = "rankline_bronze";
				break;
					
			default:
				Sprite_LinePannel.spriteName = "WhiteBigPanel";
				break;
		}
		
		// Gender 1 uses the boy color and every other value uses the girl color here. The cover
		// below changes only for 1 or 2.
		if(item.gender == 1)
		{
			Label_UserName.color = Color_Boy;
		}
		else
		{
			Label_UserName.color = Color_Girl;
		}
		
		string dis;
		// Coordinates are parsed with the invariant culture, so a value such as 37.5 reads the
		// same under any device locale.
		float distance = GPSManager.instance.GetDistanceFromMe( float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
		// Distances above 9999 are capped, and from 1000 up they are rounded up to whole
		// kilometers.
		if( (distance ) > 9999)
		{
			distance = 9999f;
		}
		else if (distance >= 1000.0f)
		{
			distance = Mathf.Ceil(distance);
		}
		
		// A fractional part below 0.1 drops the decimal: 12.05 shows as 12Km and 12.34 as 12.3Km.
		if(distance % 1 < 0.1f)
		{
			dis = string.Format("{0:0}Km", distance);
		}
		else
		{
			dis = string.Format("{0:0.0}Km", distance);
		}
			
		// constellation is 1-based, so 1 reads listStrConstellation[0].
		Label_UserInfo.text = string.Format("{0} {1} {2} {3}", 
			UtilManager.instance.GetAgeFromBirth(item.birth).ToString(), 
			item.blood_type, 
			ResourceManager.instance.listStrConstellation[item.constellation-1],
			dis);
			
		Label_UserLevel.text = string.Format("{0}", 
			UtilManager.instance.GetLevelFromExp(item.game_exp));

		Label_Score.text = string.Format("{0}", 
			item.song_score);

		if(item.gender == 1)
		{
			Button_SexCover.defaultColor = Color_Boy;
			Button_SexCover.hover = Color_Boy;
		}
		
		if(item.gender == 2)
		{
			Button_SexCover.defaultColor = Color_Girl;
			Button_SexCover.hover = Color_Girl;
		}
		
		// The gender's default photo is shown until GetPhoto loads the user's own.
		Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
		PhotoManager.instance.GetPhoto(item.photo, Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
	}
	
	/// <summary>
	/// Uses the uid stored by SetDataUserProfile, which is 0 until data has been set.
	/// </summary>
	public void Button_User()
	{
		Debug.Log("RankCellList -> Button_User() (유저정보or클럽홈)");
		//NetworkManager에서 있는 Function을 처리
		// GetProfileInfo는 GetProfileImage, GetProfileInfo, GetGameInfo, GetEtcInfo가 있다.
		NetworkManager.instance.GetProfileInfo(Link_Uid);
	}
	

}
