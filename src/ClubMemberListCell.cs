/*
 * Fills one member list row from a profile. Gender values 3 and 4 mark the previous- and next-page
 * rows added by ClubMemberListMaster: they show Type[1] or Type[2] and disable the row collider,
 * while any other value shows Type[0]. Values of 2 or less also get level, VIP, age, area, blood
 * type, constellation, distance and photo.
 */
using UnityEngine;
using System.Globalization;

public class ClubMemberListCell : cUIScrollListBase {

	public UILabel label;
	public ClubMemberListButton CML;



	public UILabel Label_UserName;
	public UILabel Label_UserInfo;
	public UILabel Label_UserLevel;
	public UITexture Texture_UserPhoto;
	public UISprite Sprite_SexCover;
	public VipIconScript vip;

	public GameObject[] Type = new GameObject[3];

	public BoxCollider boxCollider;

	private long User_UID;


	public void UpdateData( Raldavik.USER_PROFILE item)
	{
		User_UID = item.user_uid;

		label.text = string.Format("UserIndex:{0}", item.user_uid);
		CML.SetButtonIndex(item.user_uid);

		Type[0].SetActive(false);
		Type[1].SetActive(false);
		Type[2].SetActive(false);

		switch(item.gender)
		{
			case 3: Type[1].SetActive(true); break;
			case 4: Type[2].SetActive(true); break;
			default:
				Type[0].SetActive(true);
				break;
		}


		if( item.gender <= 2)
		{
			boxCollider.enabled = true;
			Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));

			vip.SetLevel( UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));


			string strDist;
			// Parsed with the invariant culture so a string with a dot decimal reads the same
			// under any device locale.
			float Distance = GPSManager.instance.GetDistanceFromMe( float.Parse( item.latitude, CultureInfo.InvariantCulture ) , float.Parse( item.longitude, CultureInfo.InvariantCulture ) );
			
			// A distance over 9999 is capped, and one of 1000 or more is rounded up; a fractional
			// part under 0.1 prints with no decimals. Examples: 12.34 gives 12.3Km, 5.05 gives
			// 5Km, 1234.5 gives 1235Km.
			if( Distance > 9999 )
			{
				Distance = 9999;
			}
			else if( Distance >= 1000 )
			{
				Distance = Mathf.Ceil( Distance );
			}

			if( (Distance % 1.0f) < 0.1f )
			{
				strDist = string.Format("{0:0}Km",Distance);
			}
			else
			{
				strDist = string.Format("{0:0.0}Km",Distance);
			}

			
			// areano and constellation are 1-based, hence the -1 when indexing the resource lists.
			Label_UserInfo.text = string.Format("[000000]{0} {1}\n{2} {3} [01980c]{4}[-]",
			                                    UtilManager.instance.GetAgeFromBirth(item.birth),
			                                    ResourceManager.instance.listStrLocation[item.areano-1],
			                                    item.blood_type,
			                                    ResourceManager.instance.listStrConstellation[item.constellation-1],
			                                    strDist); 

			// Only genders 1 and 2 set the cover sprite and the coloured name.
			if(item.gender == 1)
			{
				Sprite_SexCover.spriteName = "UserCoverBig";
				Label_UserName.text = string.Format("[25a5ff]{0}", item.nickname);
			}
			if(item.gender == 2)
			{
				Sprite_SexCover.spriteName = "UserCoverBig-girl";
				Label_UserName.text = string.Format("[ff3480]{0}", item.nickname);
			}

			Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
			PhotoManager.instance.GetPhoto( item.photo , Texture_UserPhoto);

		}
		else
		{
			boxCollider.enabled = false;
		}
		
	}


	public void ListObjectClick()
	{
		Debug.Log("Club List Object Cilck -> ListObjectClick() -> item.User_UID : " + User_UID );

	}


}
