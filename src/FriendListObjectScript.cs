/*
 * Fills one friend-list slot from a FRIEND_OBJECT in one of three states and handles the slot's
 * buttons. SetData picks status 1 when the nickname is empty, otherwise 2 when user_uid is 0,
 * otherwise 0, and shows objInfo, objDelete or objLock to match. The click handlers read the
 * stored user_uid, club_id and nickname, so they act on the last item passed to SetData. Deleting
 * a friend, sending a heart and buying a slot go through PopupManager popups, and each callback
 * acts only when the result is 0.
 */
using UnityEngine;
using System.Globalization;
using System.Text;
using Raldavik;

public class FriendListObjectScript : cUIScrollListBase
{
	public UITexture texPhoto;
	public UITexture texClubPhoto;
	public UILabel lblUserLevel;
	public UILabel lblUserNickname;
	public UILabel lblUserProfile;
	public UISprite sprUserCover;
	public UILabel lblDelete;
	public BoxCollider bcUser;
	public BoxCollider bcClub;
	
	public GameObject objLock;
	public GameObject objDelete;
	public GameObject objInfo;
	
	/// <summary>
	/// 0 for a filled slot, 1 for an empty nickname, 2 for a zero uid with a nickname.
	/// </summary>
	int status;
	long user_uid; //친구 번호
	long club_id;
	string nickname;
	
	public VipIconScript vip;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetData(Raldavik.FRIEND_OBJECT item)
	{
		if (item == null)
		{
			return;
		}

		// The nickname is tested before the uid, so an item with no nickname and a uid of 0 is
		// state 1, not state 2.
		if(string.IsNullOrEmpty(item.nickname) == true)
		{
			status = 1;
		}
		else
		{
			if(item.user_uid == 0)
			{
				status = 2;
			}
			else
			{
				status = 0;
			}
		}
		
		Debug.Log($"Friend SetData : user_uid={item.user_uid} nickname={item.nickname} status={status}");
		
		//친구 있음
		if(status == 0)
		{
			NGUITools.SetActive(objInfo, true);
			NGUITools.SetActive(objDelete, false);
			NGUITools.SetActive(objLock, false);
			
			// These fields are assigned in state 0; state 1 assigns the uid and nickname, state 2
			// keeps whatever was set before.
			user_uid = item.user_uid;
			club_id = item.club_id;
			nickname = item.nickname;
			
			// Same thresholds as the chat list: profile taps need a uid above 1000, and club taps
			// need a positive club_id.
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
	
			StringBuilder temp = new StringBuilder();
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
			
			// constellation and areano are read as 1-based positions in the resource string lists,
			// so constellation 1 picks entry 0.
			string constellation = ResourceManager.instance.listStrConstellation[item.constellation - 1];
			int age = UtilManager.instance.GetAgeFromBirth(item.birth);
			string area = ResourceManager.instance.listStrLocation[item.areano - 1];
			// Latitude and longitude arrive as strings and are parsed with the invariant culture,
			// so a dot decimal separator works under any device locale.
			float distance = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));
            // Distances over 9999 show as 9999, and those from 1000 up are rounded up to a whole
            // number; for example, 1234.3 becomes 1235.
            if (distance > 9999)
            {
                distance = 9999;
            }
            else if(distance >= 1000)
            {
                distance = Mathf.Ceil(distance);
            }

            // A fractional part under 0.1 prints without a decimal: 3.05 shows as 3Km and 3.46 as
            // 3.5Km. The rest of the line is age, area, blood type and constellation.
            if (distance % 1f < 0.1f)
            {
                temp.AppendFormat("{0:0}Km {1} {2} {3} {4}", distance, age, area, item.blood_type, constellation);
            }
            else
            {
                temp.AppendFormat("{0:0.0}Km  {1} {2} {3} {4}", distance, age, area, item.blood_type, constellation);
            }

			lblUserProfile.text = temp.ToString();
			
			vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
		}
		//친구 없음
		else if(status == 1)
		{
			NGUITools.SetActive(objDelete, true);
			NGUITools.SetActive(objInfo, false);
			NGUITools.SetActive(objLock, false);
			
			user_uid = item.user_uid;
			nickname = item.nickname;
			//닉네임이 없어 진거는 삭제된 거라는 문구
			lblDelete.text = GAME_DATA.dicIngameMessage[63];
		}
		//잠금 상태
		else if(status == 2)
		{
			NGUITools.SetActive(objLock, true);
			NGUITools.SetActive(objInfo, false);
			NGUITools.SetActive(objDelete, false);
		}
	}


	
	public void ClickFriendProfile()
	{
		NetworkManager.instance.GetProfileInfo(user_uid);
	}
	
	public void ClickFriendClub()
	{
		NetworkManager.instance.GetClubHome(club_id);
	}

	public void ClickFriendDelete()
	{
		// The confirmation text is a format string from the message table with the stored nickname
		// inserted.
		string message = string.Format(GAME_DATA.dicIngameMessage[73], nickname);
		PopupManager.instance.OpenPopup(message, PopupManager.PopupType.OK_CANCEL, OnPopupFriendDelete);
	}
	
	public void OnPopupFriendDelete(int res)
	{
		if(res == 0)
		{
			NetworkManager.instance.GetFriendDelete(user_uid);
		}
	}

	public void ClickSendHeart()
	{
		// Either a daily heart or a regular heart is enough to open the confirmation. With
		// neither, a message popup opens with no callback.
		if (GAME_DATA.dailyHeart > 0 || GAME_DATA.heart > 0)
		{
			string message = string.Format(GAME_DATA.dicIngameMessage[8], nickname);
			PopupManager.instance.OpenPopup(message, PopupManager.PopupType.OK_CANCEL, OnPopupSendHeart);
		}
		else
		{
			// 하트 부족 팝업
			PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[32]);
		}
	}

	public void OnPopupSendHeart(int res)
	{
		if(res == 0)
		{
			// Sends to the stored user_uid with a count argument of 1.
			NetworkManager.instance.GetProfileHeartSend(user_uid, 1);
		}
	}

	
	public void ClickSendMessage()
	{
		// Same path as the chat list row: the target uid goes into GAME_DATA before the CHATTING
		// page loads.
		GAME_DATA.message_target_uid = user_uid;
		MessageUIManager.instance.LoadPage(MessageUIManager.PageID.CHATTING);
	}
	
	public void ClickLockSlot()
	{
		PopupManager.instance.OpenPopupForPayment(GAME_DATA.dicIngameMessage[79], 1, 5, OnPopupFriendSlotBuy);
	}
	
	void OnPopupFriendSlotBuy(int res)
	{
		if(res == 0)
		{
			// The diamond count is checked on confirmation. Below 5, a second OK/CANCEL popup
			// offers the diamond shop instead of calling GetFriendSlotBuy.
			if (GAME_DATA.diamond < 5)
			{
				PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[25], PopupManager.PopupType.OK_CANCEL, OnPopupGotoDiamondShop);
			}
			else
			{
				NetworkManager.instance.GetFriendSlotBuy(1);
			}
		}
	}
	
	void OnPopupGotoDiamondShop(int res)
	{
		if (res == 0)
		{
			// In the main scene, the shop page opens directly on its diamond tab. From any other
			// scene, the main scene is loaded with that page and tab.
			if (SceneManager.instance.sceneID == SceneManager.SceneID.MAIN)
			{
				MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.TabID.DIAMOND);
			}
			else
			{
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.TabID.DIAMOND);
			}
		}
	}
}
