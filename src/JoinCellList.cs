/*
 * One row of the club join scroll list. UpdateData shows the layout for the club's type: type 0
 * gets the name, the member count against a fixed 500, and the photo; type 1 gets the name, medal,
 * rank and photo. It also keeps the club ID and type for the buttons. The join button checks the
 * rejoin cooldown, then confirms before asking ClubUIManager to send the request. The info button
 * opens the club through the side menu.
 */
using System;

using UnityEngine;

using Raldavik;

public class JoinCellList : cUIScrollListBase {
	public UILabel label;
	
	//------* if club type is "0"
	public UILabel T1_Label_ClubName;//클럽명
	public UILabel T1_Label_PeopleInfo;//회원수정보
	
	public UITexture T1_Texture_GuildPhoto;
	//------* if club type is "1"
	public UILabel T2_Label_ClubRank;
	public UILabel T2_Label_ClubName;
	public UILabel T2_Label_GuildMedal;
	
	public UITexture T2_Texture_GuildPhoto;
	//------*
	
	private long ClubId;
	/// <summary>
	/// Type 0 rows send JoinRequest with isNormalClub true and type 1 rows with false. Any other
	/// type sends no request.
	/// </summary>
	private int ClubType;
	
	/// <summary>
	/// Layout roots are indexed by club type. clear hides all of them, including index 2, which no
	/// type turns on here.
	/// </summary>
	public GameObject[] Type = new GameObject[3];
	
	private void clear(){
		for(int i=0; i<Type.Length; ++i)
		{
			Type[i].SetActive(false);
		}
	}
	
	private void ReSetting()
	{
	}
	
	public void UpdateData(CLUB_PROFILE item) {
		// Hiding first means a reused row never keeps an earlier club's layout. With a null item,
		// the row stays fully hidden and the stored ClubId and ClubType are left as they were.
		clear();
		if (item == null) {
		    return;
        }
		
		ClubId = item.club_id;
		ClubType = item.type;

		label.text = string.Empty;
		
		if( item.type == 0 )
		{
			Type[0].SetActive(true);
			ReSetting();
			T1_Label_ClubName.text = string.Format("{0}", item.clubname );
            // The NGUI colour tags tint only the count. For example, 37 members gives
            // "[ffd427]37[-]名 / 500名 ".
            T1_Label_PeopleInfo.text = string.Format("[ffd427]{0}[-]名 / {1}名 ", item.member_count, 500);
			
			// The default photo is assigned first, so a reused row does not keep an earlier club's
			// picture until GetPhoto sets the texture.
			T1_Texture_GuildPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
			PhotoManager.instance.GetPhoto( item.club_photo, T1_Texture_GuildPhoto, (int)PhotoManager.TYPE.CLUB);
		}
		else if( item.type == 1 )
		{
			Type[1].SetActive(true);
			ReSetting();
			T2_Label_ClubName.text = string.Format("{0}", item.clubname );
			T2_Label_GuildMedal.text = string.Format("{0}", item.medal );
			// For official clubs, JoinCellListMaster sets rank to the list position plus one.
			T2_Label_ClubRank.text = string.Format("{0}", item.rank );
			
			T2_Texture_GuildPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
			PhotoManager.instance.GetPhoto( item.club_photo, T2_Texture_GuildPhoto, (int)PhotoManager.TYPE.CLUB);
		}
    }
	
	public void Button_GuildJoin() {
		Debug.Log("JoinCellList - Button_GuildJoin (,ClubId:" + ClubId + ")");
		
        if (UtilManager.instance.GetRejoinRemainTime() <= 0)
        {
            if( ClubType == 0 )
               PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[68], PopupManager.PopupType.OK_CANCEL, PopupCallBack_Join);
            else if( ClubType == 1 )
               PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[68], PopupManager.PopupType.OK_CANCEL, PopupCallBack_Join);
        }
        else
        {
            // The same hour/minute split as on the club home page applies. For example, 7260 s
            // gives 2 hours and (7260 % 3600)/60 = 1 minute.
            int remainhour = UtilManager.instance.GetRejoinRemainTime() / 3600;
            int remainmin = (UtilManager.instance.GetRejoinRemainTime() % 3600) / 60;

            Debug.Log(string.Format("club remain : sec={0} -> hour={1} min={2}", UtilManager.instance.GetRejoinRemainTime(), remainhour, remainmin));
            
            PopupManager.instance.OpenPopup(string.Format(GAME_DATA.dicIngameMessage[60], remainhour, remainmin));
        }
        
    }

    public void PopupCallBack_Join(int result)
    {
        if (result == 0)
        {
            // The scene object named "Club" is looked up on every confirmation and must carry
            // ClubUIManager.
            ClubUIManager CUM = GameObject.Find("Club").transform.GetComponent<ClubUIManager>();
			
            if( ClubType == 0 )
            {
				CUM.JoinRequest( ClubId, true );
            }
            if( ClubType == 1 )
            {
				CUM.JoinRequest( ClubId, false );
            }
        }
    }

    public void PopupCallBack_JoinFail(int result)
    {
        if (result == 0) {
        }
	}

	
	public void Button_GuildInfo() {
		Debug.Log("JoinCellList - Button_GuildInfo  ClubId:" + ClubId);
        
        // Opens the club stored by the last UpdateData that had a non-null item.
        SideMenuManager.instance.EnterClub( ClubId );
    }
}
