/*
 * Fills one row of the postbox list from a POSTBOX_OBJECT. The row shows the sender's photo and
 * cover tint, the time left before the post expires, one reward icon chosen by post_kind, and a
 * colored NGUI description built from the sender and post_type. SetData keeps the sender uid and
 * post id. ClickUse later passes that post id to PostboxListScript.instance.
 */
using UnityEngine;
using Raldavik;

public class PostboxListObjectScript : cUIScrollListBase
{
	public UITexture texPhoto;
	public UILabel lblDescription;
	public UILabel lblExpireDate;
	public UISprite sprUserCover;
	public BoxCollider bcUser;

	public GameObject objTypeDiamond;
	public GameObject objTypePoint;
	public GameObject objTypeMusicPoint;
	public GameObject objTypeItem;
	public GameObject objTypePackage;

	private long user_uid;
	private long post_id;
	/// <summary>
	/// Display names for the post_type switch in SetData. Each case picks a fixed index from 0 to
	/// 11, and any post_type outside those cases leaves the name empty.
	/// </summary>
	string[] arrStrType = new string[]{ "钻石", "积分", "昵称变更券", "生日/血型变更券", "自我介绍变更券", 
		"初级精灵抽取券", "中级精灵抽取券", "高级精灵抽取券", "7日自由券", "30日自由券", "音符", "PACKAGE" }; 

    void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void SetData(POSTBOX_OBJECT item)
	{
		// A null item changes nothing, so every widget keeps what the previous SetData call set.
		if(item == null) return;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		// 유저 사진
		texPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(1);
		// The default photo is set first; GetPhoto then gets texPhoto as the target for the
		// sender's photo.
		PhotoManager.instance.GetPhoto(item.sender_photo, texPhoto, (int)PhotoManager.TYPE.PROFILE);
		user_uid = item.sender_user_uid;
		post_id = item.post_id;
		// Only senders with a uid above 1000 get a clickable user area. Uids 1 to 4 are handled
		// further down as special senders.
		if(item.sender_user_uid > 1000)
			bcUser.enabled = true;
		else
			bcUser.enabled = false;
		// 유저 닉네임, 0: 커버표시 없음, 1: 파랑, 2: 빨강
		if(item.sender_gender == 1)
			sprUserCover.color = new Color32(37, 165, 255, 255);
		else if(item.sender_gender == 2)
			sprUserCover.color = new Color32(254, 37, 99, 255);
		else
			sprUserCover.color = new Color32(255, 255, 255, 255);
		// 잔여날짜
		int remain = UtilManager.instance.GetRemainTimeFromNow(item.date_expire_utc);
		// Integer division drops the remainders. If remain is in seconds, 200000 gives 2 days
		// (172800), then (200000 - 172800) / 3600 = 7 hours, and the leftover minutes are
		// discarded.
		int remain_day = remain / 60 / 60 / 24;
		int remain_hour = (remain - remain_day * 60 * 60 * 24) / 60 / 60;
		lblExpireDate.text = string.Format(GAME_DATA.dicIngameMessage[105], remain_day, remain_hour);

		// All five icons are hidden first, so only the one chosen below stays visible, whatever an
		// earlier SetData call showed.
		NGUITools.SetActive(objTypeDiamond, false);
		NGUITools.SetActive(objTypePoint, false);
		NGUITools.SetActive(objTypeMusicPoint, false);
		NGUITools.SetActive(objTypeItem, false);
		NGUITools.SetActive(objTypePackage, false);

		switch (item.post_kind)
		{
		// Kind 10000 splits on post_type: 11000 shows the diamond icon, 12000 the point icon, and
		// any other type shows no icon.
		case 10000:
			if (item.post_type == 11000)
			{
				NGUITools.SetActive(objTypeDiamond, true);
			}
			else if (item.post_type == 12000)
			{
				NGUITools.SetActive(objTypePoint, true);
			}								
			break;
		case 20000:
			NGUITools.SetActive(objTypeItem, true);
			break;
		case 30000:
			NGUITools.SetActive(objTypeMusicPoint, true);
			break;				
		case 40000:
			NGUITools.SetActive(objTypePackage, true);
			break;
		}

		string strType = string.Empty;
		switch (item.post_type)
		{
		case 11000:
			strType = arrStrType[0];
			break;
		case 12000:
			strType = arrStrType[1];
			break;
		case 21000:
			strType = arrStrType[2];
			break;
		case 22000:
			strType = arrStrType[3];
			break;
		case 23000:
			strType = arrStrType[4];
			break;
		case 24000:
			strType = arrStrType[5];
			break;
		case 24001:
			strType = arrStrType[6];
			break;
		case 24002:
			strType = arrStrType[7];
			break;
		case 25000:
			strType = arrStrType[8];
			break;
		case 25001:
			strType = arrStrType[9];
			break;
		case 31000:
			strType = arrStrType[10];
			break;
		case 41000:
			strType = arrStrType[11];
			break;
		}

		// Sender uids 1 to 4 each use a fixed template, filled with message 83 and shown in black.
		// Any other sender gets the nickname in blue for gender 1 and red otherwise, followed by
		// template 80 with an empty argument.
		if (item.sender_user_uid == 1)
		{
			sb.Append("[000000]");
			sb.AppendFormat(GAME_DATA.dicIngameMessage[80], GAME_DATA.dicIngameMessage[83]);
			sb.Append("[-]\n");
		}
		else if (item.sender_user_uid == 2)
		{
			sb.Append("[000000]");
			sb.AppendFormat(GAME_DATA.dicIngameMessage[81], GAME_DATA.dicIngameMessage[83]);
			sb.Append("[-]\n");
		}
		else if (item.sender_user_uid == 3)
		{
			sb.Append("[000000]");
			sb.AppendFormat(GAME_DATA.dicIngameMessage[82], GAME_DATA.dicIngameMessage[83]);
			sb.Append("[-]\n");
		}
		else if (item.sender_user_uid == 4)
		{
			sb.Append("[000000]");
			sb.AppendFormat(GAME_DATA.dicIngameMessage[122], GAME_DATA.dicIngameMessage[83]);
			sb.Append("[-]\n");
		}
		else if (item.sender_gender == 1)
		{
			sb.Append("[25a5ff]");
			sb.Append(item.sender_nickname);
			sb.Append("[-]");
			sb.Append("[000000]");
			sb.AppendFormat(GAME_DATA.dicIngameMessage[80], string.Empty);
			sb.Append("[-]\n");
		}
		else
		{
			sb.Append("[ff2563]");
			sb.Append(item.sender_nickname);
			sb.Append("[-]");
			sb.Append("[000000]");
			sb.AppendFormat(GAME_DATA.dicIngameMessage[80], string.Empty);
			sb.Append("[-]\n");
		}

		// The type name, and the count when it is above 1, go on the second line in green. A count
		// of 1 shows no number.
		if (!string.IsNullOrEmpty(strType))
		{
			sb.AppendFormat("[008b0a]{0}[-] ", strType);
		}
		if (item.post_cnt > 1)
		{
			sb.AppendFormat("[008b0a]{0}个[-]", item.post_cnt);
		}
		lblDescription.text = sb.ToString();
	}

	public void ClickUse()
	{		
		// Sends only the post id stored by the last SetData call.
		PostboxListScript.instance.ClickPostboxUse(post_id);
	}
}
