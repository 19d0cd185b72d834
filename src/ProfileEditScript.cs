/*
 * Runs the profile edit popup: an edit menu plus three panels for nickname, birthday with blood
 * type, and self-introduction. LoadPopup shows one panel at a time. A panel opens only if
 * GAME_DATA has a voucher for it; otherwise a prompt can send the player to the shop's voucher
 * page. The birthday panel uses four scroll popups filled from string lists. Their
 * ProfilePopupLabelScript items report picks to SelectPopupLabel through the static instance,
 * which stores year, month, day and blood id and works out a constellation id. A nickname change
 * goes through a server name check, and the result comes back through CallbackNicknameOK before
 * the edit request is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using Raldavik;

public class ProfileEditScript : MonoBehaviour
{	
	/// <summary>
	/// Set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static ProfileEditScript instance = null;

	public GameObject objEditMenu;
	public GameObject objEditNickname;
	public GameObject objEditBirthday;
	public GameObject objEditIntroduce;

	public UILabel lblNickVoucher;
	public UILabel lblBirthVoucher;
	public UILabel lblIntroVoucher;

	public UILabel lblNickname;
	public UILabel lblIntroduce;
	/// <summary>
	/// The last nickname sent for checking. CallbackNicknameOK submits this value, not the label's
	/// current text.
	/// </summary>
	string strCheckedNickname = string.Empty;

	public GameObject objYear;
	public GameObject objMonth;
	public GameObject objDay;
	public GameObject objBlood;
	List<string> listStrYear = new List<string>();
	List<string> listStrMonth = new List<string>();
	List<string> listStrDay = new List<string>();
	List<string> listStrBlood = new List<string>(){"A", "B", "AB", "O"};

	/// <summary>
	/// Zero means not chosen yet, and IsInputAll rejects zeros. idBlood runs 1 to 4 for A, B, AB
	/// and O; idConstellation runs 1 to 12.
	/// </summary>
	int birthYear = 0;
	int birthMonth = 0;
	int birthDay = 0;
	int idBlood = 0;
	int idConstellation = 0;

	/// <summary>
	/// Prefab loaded once here and given to every scroll popup as its row template.
	/// </summary>
	GameObject objPF;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
		objPF = Resources.Load("Prefabs/ProfilePopupLabel") as GameObject;
    }

	void Start ()
	{
		// Clear hides every panel, so after Start the menu is the only active one. The popup lists
		// are built once, here.
		Clear();
		NGUITools.SetActive(objEditMenu, true);
		CreatePopupItems();
		CloseAllScrollPopup();
	}

	void Update ()
	{
	
	}
		
	void Clear()
	{
		NGUITools.SetActive(objEditMenu, false);
		NGUITools.SetActive(objEditNickname, false);
		NGUITools.SetActive(objEditBirthday, false);
		NGUITools.SetActive(objEditIntroduce, false);
	}

	void CreatePopupItems()
	{
		CreateYear();
		CreateMonth();
		CreateDay();
		CreateBlood();
	}

	public void CreateYear()
	{
		// Years 1910 to 2014, which gives 105 entries.
		for (int i = 1910; i <= 2014; i++)
		{
			listStrYear.Add(i.ToString());
		}

		UIScrollView2 scroll_popup = objYear.transform.FindChild("ScrollPopup").FindChild("ScrollView2").GetComponent<UIScrollView2>();
		int item_count = listStrYear.Count;
		if (item_count > 0)
		{			
			// The view calls back with a row and an index, and the row is filled from the list.
			// The bounds check skips any index outside the list.
			scroll_popup.Init(item_count, (item, index) =>
				{
				ProfilePopupLabelScript script_PopupItem = item.Target.GetComponent<ProfilePopupLabelScript>();
				if (0 <= index && index < item_count)
				{
					string str = listStrYear[index];
					script_PopupItem.SetData(str);
				}
			}, objPF);			
		}
		scroll_popup.ResetPosition();
		// After the reset, the year list alone is shifted by a fixed offset; the other three lists
		// are not.
		scroll_popup.MoveRelative(new Vector3(0, 5100, 0));
		// bCreate marks the list as built. ClickPopupLabel ignores clicks on this field until it
		// is set.
		objYear.GetComponent<ProfileInputItemScript>().bCreate = true;
	}

	public void CreateMonth()
	{
		for (int i = 1; i <= 12; i++)
		{
			listStrMonth.Add(i.ToString());
		}

		UIScrollView2 scroll_popup = objMonth.transform.FindChild("ScrollPopup").FindChild("ScrollView2").GetComponent<UIScrollView2>();
		int item_count = listStrMonth.Count;
		if (item_count > 0)
		{			
			scroll_popup.Init(item_count, (item, index) =>
				{
				ProfilePopupLabelScript script_PopupItem = item.Target.GetComponent<ProfilePopupLabelScript>();
				if (0 <= index && index < item_count)
				{
					string str = listStrMonth[index];
					script_PopupItem.SetData(str);
				}
			}, objPF);			
		}
		scroll_popup.ResetPosition();		
		objMonth.GetComponent<ProfileInputItemScript>().bCreate = true;
	}

	public void CreateDay()
	{
		// Days always run 1 to 31, whatever the month. IsInputAll later rejects a day past the end
		// of the chosen month.
		for (int i = 1; i <= 31; i++)
		{
			listStrDay.Add(i.ToString());
		}

		UIScrollView2 scroll_popup = objDay.transform.FindChild("ScrollPopup").FindChild("ScrollView2").GetComponent<UIScrollView2>();
		int item_count = listStrDay.Count;
		if (item_count > 0)
		{			
			scroll_popup.Init(item_count, (item, index) =>
				{
				ProfilePopupLabelScript script_PopupItem = item.Target.GetComponent<ProfilePopupLabelScript>();
				if (0 <= index && index < item_count)
				{
					string str = listStrDay[index];
					script_PopupItem.SetData(str);
				}
			}, objPF);			
		}
		scroll_popup.ResetPosition();
		objDay.GetComponent<ProfileInputItemScript>().bCreate = true;
	}

	public void CreateBlood()
	{
		UIScrollView2 scroll_popup = objBlood.transform.FindChild("ScrollPopup").FindChild("ScrollView2").GetComponent<UIScrollView2>();
		int item_count = listStrBlood.Count;
		if (item_count > 0)
		{			
			scroll_popup.Init(item_count, (item, index) =>
				{
				ProfilePopupLabelScript script_PopupItem = item.Target.GetComponent<ProfilePopupLabelScript>();
				if (0 <= index && index < item_count)
				{
					string str = listStrBlood[index];
					script_PopupItem.SetData(str);
				}
			}, objPF);			
		}
		scroll_popup.ResetPosition();
		objBlood.GetComponent<ProfileInputItemScript>().bCreate = true;
	}

	public bool IsOpenedScrollPopup()
	{
		// True while any one of the four fields has its scroll popup open.
		if (objYear.GetComponent<ProfileInputItemScript>().bOpen ||
			objMonth.GetComponent<ProfileInputItemScript>().bOpen ||
			objDay.GetComponent<ProfileInputItemScript>().bOpen ||
			objBlood.GetComponent<ProfileInputItemScript>().bOpen)
			return true;
		return false;
	}

	public void ClickPopupLabel(GameObject obj)
	{
		ProfileInputItemScript script_PopupInputItem = obj.GetComponent<ProfileInputItemScript>();
		if (!script_PopupInputItem.bCreate)
			return;
		
		// Clicking an open field closes it. Clicking a closed field first closes all the others,
		// so at most one popup is open at a time.
		if (script_PopupInputItem.bOpen)
		{
			CloseScrollPopup(obj);
			script_PopupInputItem.bOpen = false;
		}
		else
		{
			CloseAllScrollPopup();	// 이미오픈중인 스크롤팝업은 닫는다.
			OpenScrollPopup(obj);
			script_PopupInputItem.bOpen = true;
		}		
	}

	public void OpenScrollPopup(GameObject obj)
	{
		NGUITools.SetActive(obj.transform.FindChild("ScrollPopup").gameObject, true);
	}

	public void CloseScrollPopup(GameObject obj)
	{
		NGUITools.SetActive(obj.transform.FindChild("ScrollPopup").gameObject, false);
		// Clearing bOpen here keeps the flag in step, whichever path closes the popup.
		obj.GetComponent<ProfileInputItemScript>().bOpen = false;
	}
	void CloseAllScrollPopup()
	{		
		CloseScrollPopup(objYear);
		CloseScrollPopup(objMonth);
		CloseScrollPopup(objDay);
		CloseScrollPopup(objBlood);
	}

	/// <summary>
	/// name is the key sent by ProfilePopupLabelScript.ClickItem, and an unknown name changes
	/// nothing. int.Parse throws on a non-numeric value, but the year, month and day lists hold
	/// only numbers.
	/// </summary>
	public void SelectPopupLabel(string name, string value)
	{
		Debug.Log(string.Format("SelectPopupLabel : name={0} value={1}", name, value));
		switch (name)
		{
		case "year":
			birthYear = int.Parse(value);
			objYear.transform.FindChild("Label").GetComponent<UILabel>().text = value;
			CloseScrollPopup(objYear);				
			break;
		case "month":
			birthMonth = int.Parse(value);
			objMonth.transform.FindChild("Label").GetComponent<UILabel>().text = value;
			CloseScrollPopup(objMonth);
			// The constellation is worked out again only when the month or day changes, since it
			// depends on nothing else.
			CheckConstellation();
			break;
		case "day":
			birthDay = int.Parse(value);
			objDay.transform.FindChild("Label").GetComponent<UILabel>().text = value;
			CloseScrollPopup(objDay);
			CheckConstellation();
			break;
		case "blood":
			// Any value other than A, B or AB maps to 4, which is O's place in listStrBlood.
			if (value == "A")
				idBlood = 1;
			else if (value == "B")
				idBlood = 2;
			else if (value == "AB")
				idBlood = 3;
			else
				idBlood = 4;
			objBlood.transform.FindChild("Label").GetComponent<UILabel>().text = value;
			CloseScrollPopup(objBlood);
			break;
		}
	}

	public void CheckConstellation()
	{
		// Until both month and day are set, the previous constellation id stays.
		if (birthMonth == 0 || birthDay == 0)
			return;
		idConstellation = 0;
		// Builds a sortable MMDD number. For example, 25 March becomes 325, which falls in 321 to
		// 419 and gives id 3.
		int date = birthMonth * 100 + birthDay;
		if (date >= 120 && date <= 218)
		{
			idConstellation = 1;	
		}
		else if (date >= 219 && date <= 320)
		{
			idConstellation = 2;	
		}
		else if (date >= 321 && date <= 419)
		{
			idConstellation = 3;	
		}
		else if (date >= 420 && date <= 520)
		{
			idConstellation = 4;	
		}
		else if (date >= 521 && date <= 621)
		{
			idConstellation = 5;	
		}
		else if (date >= 622 && date <= 722)
		{
			idConstellation = 6;	
		}
		else if (date >= 723 && date <= 822)
		{
			idConstellation = 7;	
		}
		else if (date >= 823 && date <= 922)
		{
			idConstellation = 8;	
		}
		else if (date >= 923 && date <= 1023)
		{
			idConstellation = 9;	
		}
		else if (date >= 1024 && date <= 1122)
		{
			idConstellation = 10;	
		}
		else if (date >= 1123 && date <= 1221)
		{
			idConstellation = 11;	
		}
		else
		{
			// Dates from 1222 to 1231 and from 101 to 119 land here.
			idConstellation = 12;
		}
	}
	/// <summary>
	/// Clears only the four displayed labels; birthYear, birthMonth, birthDay, idBlood and
	/// idConstellation keep their values.
	/// </summary>
	public void ResetInformation()
	{		
		objYear.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
		objMonth.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
		objDay.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
		objBlood.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
	}

	bool IsInputAll()
	{
		// The zero checks must come first, because DaysInMonth throws for year 0 or month 0.
		// DaysInMonth then rejects impossible dates: 29 February 2001 fails, while 29 February
		// 2000 passes.
		if (birthYear == 0 || birthMonth == 0 || birthDay == 0 || birthDay > System.DateTime.DaysInMonth(birthYear, birthMonth))
		{
			PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[19]);
			return false;
		}
		else if (idBlood == 0)
		{
			PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[22]);
			return false;
		}
		return true;
	}

	public void ClickBirthOK()
	{		
		// While any scroll popup is open, OK only closes it, and a second press submits.
		if (IsOpenedScrollPopup())
		{
			CloseAllScrollPopup();	// 이미오픈중인 스크롤팝업은 닫는다.		
		}
		else if (IsInputAll())
		{
			// Packs the date as YYYYMMDD; for example, 1995, 3, 7 gives 19950307.
			int birthday = birthYear * 10000 + birthMonth * 100 + birthDay;
			// idBlood starts at 1, so it is shifted down by one to index listStrBlood, whose order
			// A, B, AB, O matches the ids set in SelectPopupLabel.
			string bloodType = listStrBlood[idBlood - 1];
			int constellation = idConstellation;
			NetworkManager.instance.GetProfileBirthEdit(birthday, bloodType, constellation);
		}
	}

	public void ClickBirthCancel()
	{
		// Cancel only closes open scroll popups; with none open, it does nothing.
		if (IsOpenedScrollPopup())
		{
			CloseAllScrollPopup();
			return;
		}
	}


	public enum PopupID
	{
		EDIT_MENU,
		EDIT_NICK,
		EDIT_BIRTH,
		EDIT_INTRO
	}
	/// <summary>
	/// Holds the panel chosen by the last LoadPopup call.
	/// </summary>
	PopupID popupID;

	public void LoadPopup(PopupID id)
	{
		popupID = id;
		// Clear hides all four panels first, so only the selected one ends up shown.
		Clear();
		switch (popupID)
		{
		case PopupID.EDIT_MENU:			
			NGUITools.SetActive(objEditMenu, true);			
			UpdateVoucherInfo();
			break;
		case PopupID.EDIT_NICK:			
			NGUITools.SetActive(objEditNickname, true);			
			break;
		case PopupID.EDIT_BIRTH:			
			NGUITools.SetActive(objEditBirthday, true);			
			// The birthday panel always opens with every scroll popup closed.
			CloseAllScrollPopup();
			break;
		case PopupID.EDIT_INTRO:			
			NGUITools.SetActive(objEditIntroduce, true);			
			break;
		}
	}

	public void UpdateVoucherInfo()
	{
		lblNickVoucher.text = string.Format("变更券 {0}个", GAME_DATA.edit_nickname_voucher);
		lblBirthVoucher.text = string.Format("变更券 {0}个", GAME_DATA.edit_birthday_voucher);
		lblIntroVoucher.text = string.Format("变更券 {0}个", GAME_DATA.edit_introduce_voucher);
	}

	public void ClickMenuClose()
	{
		PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.NONE);
	}
	public void ClickEditNickname()
	{
		// Each edit button opens its panel only when its voucher count is above zero. Otherwise it
		// asks, with message 35, whether to go to the shop, and OnPopupGotoShop handles the
		// answer.
		if (GAME_DATA.edit_nickname_voucher > 0)
		{
			LoadPopup(PopupID.EDIT_NICK);
		}
		else
		{
			PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[35],
			                                PopupManager.PopupType.OK_CANCEL,
			                                OnPopupGotoShop);
		}
	}

	public void ClickEditBirthday()
	{
		if (GAME_DATA.edit_birthday_voucher > 0)
		{
			LoadPopup(PopupID.EDIT_BIRTH);
		}
		else
		{
			PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[35],
			                                PopupManager.PopupType.OK_CANCEL,
			                                OnPopupGotoShop);
		}
	}

	public void ClickEditInroduce()
	{
		if (GAME_DATA.edit_introduce_voucher > 0)
		{
			LoadPopup(PopupID.EDIT_INTRO);
		}
		else
		{
			PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[35],
			                                PopupManager.PopupType.OK_CANCEL,
			                                OnPopupGotoShop);
		}
	}

	void OnPopupGotoShop(int res) 
	{
		// Result 0 is the confirm button; on it the shop opens on its voucher category, switching
		// to the main scene first if not already there.
		if (res == 0) // yes
		{
			PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.NONE);
			if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN)
			{
				MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_VOUCHER);
			}
			else
			{
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, 
				                                       (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_VOUCHER);
			}
		}
	}

	public void ClickNicknameOK()
	{
		if (lblNickname == null)
			return;
		if (!string.IsNullOrEmpty(lblNickname.text))
		{
			string checkedName = lblNickname.text;
			// A name that was already sent for checking is not sent again. strCheckedNickname is
			// updated right after the request, before any result arrives.
			if (checkedName != strCheckedNickname)
			{				
				NetworkManager.instance.GetNicknameCheck(checkedName);
				strCheckedNickname = checkedName;
			}
		}
	}

	public void CallbackNicknameOK(int step)
	{
		// Step 1 sends the nickname edit with strCheckedNickname. Step 2 goes back to the edit
		// menu, which also refreshes the voucher labels. Any other step does nothing.
		if (step == 1)
		{
			NetworkManager.instance.GetProfileNicknameEdit(strCheckedNickname);
		}
		else if (step == 2)
		{
			LoadPopup(PopupID.EDIT_MENU);
		}
	}

	public void ClickIntroduceOK()
	{
		if (lblIntroduce == null)
			return;
		string introduce = lblIntroduce.text;
		// The introduction text is sent as it is, even when empty.
		NetworkManager.instance.GetProfileIntroductionEdit(introduce);
	}
	public void BackToEditMenu()
	{
		LoadPopup(PopupID.EDIT_MENU);
	}
}
