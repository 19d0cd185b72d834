/*
 * Fills one chat bubble from a CHATTING_OBJECT. A sender_type of 0 shows the objMyChat side and
 * any other value shows objYourChat, each with its own message label, time label and background
 * sprite. The own side takes its background tint from the local GAME_DATA.gender, and the other
 * side takes it from the gender in ChatContentsListScript's current profile.
 */
using UnityEngine;
using Raldavik;

public class ChatContentsListObjectScript : cUIScrollListBase
{
	public UILabel lblMyMessage;
	public UILabel lblMyTime;
	public UISprite sprMyBg;
	public UILabel lblYourMessage;
	public UILabel lblYourTime;
	public UISprite sprYourBg;
	
	public GameObject objMyChat;
	public GameObject objYourChat;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetData(Raldavik.CHATTING_OBJECT item)
	{
		if (item == null)
		{
			return;
		}

		// Only the visible side's widgets are filled; the hidden side keeps whatever text it held
		// from an earlier item.
		if (item.sender_type == 0)
		{
			NGUITools.SetActive(objMyChat, true);
			NGUITools.SetActive(objYourChat, false);
			
			if (GAME_DATA.gender == 1)
			{
				// boy
				Color32 myBGColor = new Color32(228, 248, 255, 255);
				sprMyBg.color = myBGColor;
			}
			else
			{
				// girl
				Color32 myBGColor = new Color32(255, 228, 228, 255);
				sprMyBg.color = myBGColor;
			}
				
			
			lblMyMessage.text = item.chatmessage;
			// The pattern gives the date, then the AM/PM designator (tt), then the 12-hour hour
			// without padding (h) and minutes.
			lblMyTime.text = UtilManager.instance.GetLocalTimeFormat(item.date_send_utc).ToString("yyyy/MM/dd tt h:mm");
			lblMyMessage.alignment = NGUIText.Alignment.Left;
			// AssumeNaturalSize measures the unwrapped text first. A natural width of 400 stays
			// 400 and may grow freely, while 900 is capped at 662 with ResizeHeight, so the text
			// wraps onto more lines.
			lblMyMessage.AssumeNaturalSize();
			if (lblMyMessage.width < 662)
			{
				lblMyMessage.overflowMethod = UILabel.Overflow.ResizeFreely;
			}
			else
			{
				lblMyMessage.overflowMethod = UILabel.Overflow.ResizeHeight;
				lblMyMessage.width = 662;
			}
		}
		else
		{
			NGUITools.SetActive(objMyChat, false);
			NGUITools.SetActive(objYourChat, true);


			int gender = ChatContentsListScript.instance.GetProfile().gender;

			if (gender == 1)
			{
				// boy
				Color32 yourBGColor = new Color32(228, 248, 255, 255);
				sprYourBg.color = yourBGColor;
			}
			else
			{
				// girl
				Color32 yourBGColor = new Color32(255, 228, 228, 255);
				sprYourBg.color = yourBGColor;
			}


			
			lblYourMessage.text = item.chatmessage;
			lblYourTime.text = UtilManager.instance.GetLocalTimeFormat(item.date_send_utc).ToString("yyyy/MM/dd tt h:mm");
			lblYourMessage.alignment = NGUIText.Alignment.Left;
			lblYourMessage.AssumeNaturalSize();
			// Same 662 width cap as the own-side label.
			if(lblYourMessage.width < 662)
			{
				lblYourMessage.overflowMethod = UILabel.Overflow.ResizeFreely;
			}
			else
			{
				lblYourMessage.overflowMethod = UILabel.Overflow.ResizeHeight;
				lblYourMessage.width = 662;
			}
		}
	}
}
