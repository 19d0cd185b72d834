/*
 * Fills one row of a chat list from a CHAT_OBJECT and handles the row's buttons. SetData stores
 * user_uid and club_id in fields. The Click methods later read those fields to open a chat, a
 * profile or a club home, or to delete the chat box, so every click acts on the last item passed
 * to SetData. Photos, nickname colour, level, the new marker and the VIP level all come from that
 * same item.
 */
using UnityEngine;
using Raldavik;



public class ChatListObjectScript : cUIScrollListBase
{
	public UITexture texPhoto;
	public UITexture texClubPhoto;
	public UILabel lblUserLevel;
	public UILabel lblUserNickname;
	public UILabel lblUserProfile;
	public UISprite sprUserCover;
	public BoxCollider bcUser;
	public BoxCollider bcClub;
	public GameObject objNew;
	
	/// <summary>
	/// Set in SetData and read by every Click handler.
	/// </summary>
	long user_uid;
	long club_id;
	
	public VipIconScript vip;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetData(Raldavik.CHAT_OBJECT item)
	{
		if (item == null)
		{
			return;
		}

		user_uid = item.user_uid;
		club_id = item.club_id;
		
		// The profile collider is on only for uids above 1000, and the club collider only for a
		// positive club_id, so rows without them cannot be tapped through.
		if (user_uid > 1000)
		{
           bcUser.enabled = true;
		}
		else
		{
		   bcUser.enabled = false;
		}
		
		if (club_id > 0)
		{
		   bcClub.enabled = true;
		}
		else
		{
		   bcClub.enabled = false;
		}

		// A default texture is assigned before each GetPhoto call, so each texture starts from a
		// default rather than the image of the previous item bound to this row.
		texPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
		PhotoManager.instance.GetPhoto(item.photo, texPhoto, (int)PhotoManager.TYPE.PROFILE);
		
		texClubPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
		PhotoManager.instance.GetPhoto(item.club_photo, texClubPhoto, (int)PhotoManager.TYPE.CLUB);

		if(item.gender == 1)
		{
			Color32 bgColourBoy = new Color32(37, 165, 255, 255);
			sprUserCover.color = bgColourBoy;
			lblUserNickname.color = bgColourBoy;
		}
		else
		{
			Color32 bgColourGirl = new Color32(254, 37, 99, 255);
			sprUserCover.color = bgColourGirl;
			lblUserNickname.color = bgColourGirl;
		}
			  
		lblUserLevel.text = UtilManager.instance.GetLevelFromExp(item.game_exp).ToString();
		lblUserNickname.text = item.nickname;

		if (item.isNew)
		{
			NGUITools.SetActive(objNew, true);
		}
		else
		{
			NGUITools.SetActive(objNew, false);
		}

		vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
	}
	
	public void ClickChatting()
	{
		// The target uid is stored in GAME_DATA before the CHATTING page loads.
		GAME_DATA.message_target_uid = user_uid;
		MessageUIManager.instance.LoadPage(MessageUIManager.PageID.CHATTING);
	}
	
	public void ClickFriendProfile()
	{
		NetworkManager.instance.GetProfileInfo(user_uid);
	}
	
	public void ClickFriendClub()
	{
		NetworkManager.instance.GetClubHome(club_id);
	}

	public void ClickDeleteChatBox()
	{
		// Skips the delete when no ChatListScript instance exists.
		if (ChatListScript.instance != null)
		{
			ChatListScript.instance.DeleteChatBox(user_uid);
		}
	}
	
}
