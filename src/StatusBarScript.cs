/*
 * Keeps the status bar's labels and icons in step with Raldavik.GAME_DATA. UpdateStatusInfo, first
 * run from Start, reads points, hearts, medals, diamonds and note symbols and hands each value to
 * its setter. Most setters format the number with separators and call one of two layout helpers,
 * which size the label to its text and then move the icon, and the ▼ button where there is one,
 * beside it. The click handlers reach the MAIN scene's HOME or SHOP page through SceneManager and
 * MainUIManager, loading that scene first when another one is active.
 */
using UnityEngine;
using System.Text;

/* ステータスバー */
public class StatusBarScript : MonoBehaviour
{
	public GameObject objHome;
	public GameObject objPoint;
	public GameObject objHeart;
	public GameObject objMedal;
	public GameObject objDiamond;
	public GameObject objNotesymbol;
	public GameObject objSetting;
	
	public UILabel lblTimer;
	public UILabel lblClock;

	/// <summary>
	/// Only the first Awake sets this; a later StatusBarScript leaves it pointing at the first one.
	/// </summary>
	public static StatusBarScript instance = null;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start () {
		// The bar is filled once here; later changes show only when UpdateStatusInfo or a setter
		// is called again.
		UpdateStatusInfo();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //ステータス情報を更新する
    public void UpdateStatusInfo()
    {
        //現在のポイントを計算
        if (MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICINFO)
        {
            // On the MUSICINFO page the item cost of the coming play is already taken off, so 1000
            // points with a cost of 300 shows as 700.
            SetPoint(Raldavik.GAME_DATA.point - Raldavik.PLAY_DATA.use_item_cost);
        }
        else
        {
            SetPoint(Raldavik.GAME_DATA.point);
        }
        //ハートを表示
        SetHeart(Raldavik.GAME_DATA.dailyHeart, Raldavik.GAME_DATA.heart);

        SetMedal(Raldavik.GAME_DATA.medal);
        SetDiamond(Raldavik.GAME_DATA.diamond);
        SetNotesymbol(Raldavik.GAME_DATA.notesymbols);
    }

    //文字列をセットし、▼とアイコンの位置を合わせる
    //半透明の▼内に文字列を入れていく
    private void SetStatusContentsWithButton(GameObject go, string str)
    {
        //文字列をセット
        UILabel label = go.transform.FindChild("Label").GetComponent<UILabel>();
        label.text = str;
        // The label is resized to its text first, so the width read next belongs to the new text;
        // without this the button and icon would be placed from the old size.
        label.AssumeNaturalSize();
        float label_width = label.width;
        float label_pos = label.transform.localPosition.x;

        //▼位置を調整
        GameObject button = go.transform.FindChild("Button").gameObject;
        Vector3 button_pos = button.transform.localPosition;
        float button_width = button.GetComponent<UISprite>().width;
        // The button's centre goes right of the label's centre by half the label, half the button
        // and a 4-unit gap: a label 100 wide at x 0 with a button 20 wide puts the button at 64.
        button.transform.localPosition = new Vector3(label_width/2f + button_width/2f + 4f + label_pos, button_pos.y, button_pos.z);

        //アイコンの位置を調整
        GameObject icon = go.transform.FindChild("Icon").gameObject;
        Vector3 icon_pos = icon.transform.localPosition;
        float icon_width = icon.GetComponent<UISprite>().width;
        // The icon is mirrored to the left: with the same 100-wide label and a 30-wide icon it
        // lands at -(50 + 15 + 4) = -69.
        icon.transform.localPosition = new Vector3(-(label_width/2f + icon_width/2f + 4f) + label_pos, icon_pos.y, icon_pos.z);
    }

    //▼のないステータス系はこちら
    //文字列を入れてそれに合わせてアイコンを移動
    private void SetStatusContentsWithoutButton(GameObject go, string str)
    {
        //文字列をセット
        UILabel label = go.transform.FindChild("Label").GetComponent<UILabel>();
        label.text = str;
        label.AssumeNaturalSize();
        float label_width = label.width;
        Vector3 label_pos = label.transform.localPosition;

        GameObject icon = go.transform.FindChild("Icon").gameObject;
        Vector3 icon_pos = icon.transform.localPosition;
        float icon_width = icon.GetComponent<UISprite>().width;

        // The label is shifted right by half the icon's width, so the icon and text together stay
        // roughly centred on the object.
        label.transform.localPosition = new Vector3(icon_width/2f, label_pos.y, label_pos.z);
        // This reads the label's new x, so it must come after the line above: a 100-wide label and
        // a 30-wide icon give a label x of 15 and an icon x of -54.
        icon.transform.localPosition = new Vector3(-(label_width/2f + icon_width/2f + 4f) + label.transform.localPosition.x, icon_pos.y, icon_pos.z);
    }

    public void SetPoint(int point)
    {
        // The "n0" format adds group separators and no decimals in the current culture, so 12345
        // becomes "12,345" in en-US.
        SetStatusContentsWithButton(objPoint, point.ToString("n0"));
    }

    public void SetHeart(int daily, int sum)
    {
        // Hearts use two plain labels, Label for the daily count and Label2 for the total, and get
        // no layout adjustment.
        UILabel daily_label = objHeart.transform.FindChild("Label").GetComponent<UILabel>();
        daily_label.text = daily.ToString();
        UILabel sum_label = objHeart.transform.FindChild("Label2").GetComponent<UILabel>();
        sum_label.text = sum.ToString();
    }

    public void SetMedal(int medal)
    {
        SetStatusContentsWithoutButton(objMedal, medal.ToString("n0"));
    }

    public void SetDiamond(int diamond)
    {
        SetStatusContentsWithButton(objDiamond, diamond.ToString("n0"));
    }

    public void SetNotesymbol(int notesymbol)
    {
        // Above five, the row of five icons and the timer are hidden, and one icon with a "*count"
        // label is shown instead, so 7 shows as "*7".
        if (notesymbol > 5)
        {
            objNotesymbol.transform.FindChild("Icons").gameObject.SetActive(false);
            objNotesymbol.transform.FindChild("TimerBack").gameObject.SetActive(false);
            objNotesymbol.transform.FindChild("Timer").gameObject.SetActive(false);

            objNotesymbol.transform.FindChild("Icon").gameObject.SetActive(true);
            objNotesymbol.transform.FindChild("Label").gameObject.SetActive(true);

            StringBuilder str = new StringBuilder();
            str.AppendFormat("*{0}", notesymbol.ToString("n0"));
            SetStatusContentsWithButton(objNotesymbol, str.ToString());
        }
        else
        {
            GameObject icons = objNotesymbol.transform.FindChild("Icons").gameObject;

            icons.SetActive(true);
            objNotesymbol.transform.FindChild("TimerBack").gameObject.SetActive(true);
            objNotesymbol.transform.FindChild("Timer").gameObject.SetActive(true);
            objNotesymbol.transform.FindChild("Icon").gameObject.SetActive(false);
            objNotesymbol.transform.FindChild("Label").gameObject.SetActive(false);

            // Fixed positions put the button back where the five-icon row expects it after the
            // count-label layout has moved it.
            objNotesymbol.transform.FindChild("Button").localPosition = new Vector3(316f, 0f, 0f);
            objNotesymbol.transform.FindChild("Icon").localPosition = new Vector3(-165f, 0f, 0f);

            int num = notesymbol;
            // The first num icons are lit: 3 lights children 0 to 2 and hides 3 and 4, while 0 or
            // a negative count hides all five; Icons needs at least five children.
            for (int i=0; i<5; i++)
            {
                if (num > 0)
                {
                    icons.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    icons.transform.GetChild(i).gameObject.SetActive(false);
                }
                num--;
            }
        }
    }

    public void SetNoteTimer(int sec)
    {
        // This checks the stored note count, not sec: with five or more notes the timer is
        // blanked.
        if (Raldavik.GAME_DATA.notesymbols >= 5)
        {
            lblTimer.text = string.Empty;
            return;
        }
        if (sec <= 0)
        {
            sec = 0;
            lblTimer.text = "0:00";
        }
        else
        {
            // Only minutes and seconds within the hour are shown; 3725 seconds is 125 after the
            // modulo, so it shows as "2:05".
            lblTimer.text = string.Format("{0}:{1:D2}", (sec % 3600 / 60), sec % 3600 % 60);
        }
    }

    public void SetClock(string clock)
    {
        lblClock.text = clock;
    }

	public void ClickHome()
	{
		// Without a SceneManager instance a home click does nothing.
		if(SceneManager.instance == null) return;
        if (SceneManager.instance.GetCurSceneID() != SceneManager.SceneID.MAIN)
        {
			//メインシーンのHOMEタブへ
			SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN,(int)MainUIManager.PageID.HOME);
		}
		else
		{
			//既にメインシーン
			if(MainUIManager.instance.GetCurPageID() != MainUIManager.PageID.HOME)
			{
				//HOMEページ以外の時のみクリック可能
				MainUIManager.instance.LoadPage(MainUIManager.PageID.HOME);
			}
		}
	}

    public void ClickSetting()
    {
        // Opens the game option popup menu.
        PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.GAME_OPTION);
    }

    //ポイントがクリックされたとき
    public void ClickPoint()
    {
        // Outside MAIN, the scene, the SHOP page and the point category are all requested in one
        // call, and the return skips the page checks below.
        if (SceneManager.instance.sceneID != SceneManager.SceneID.MAIN)
        {
            SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_POINT);
            return;
        }
        // Inside MAIN, the SHOP page is loaded at the point category; if it is already open, only
        // the category is switched.
        if (MainUIManager.instance.GetCurPageID() != MainUIManager.PageID.SHOP)
        {
            MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_POINT);
        }
        else
        {
            ShopScript.instance.MoveCategory((int)ShopUIManager.PageID.SHOP_POINT);
        }
   }

    //ダイヤがクリックされたとき
    public void ClickDiamond()
    {
        // Same routing as ClickPoint, but it goes to the diamond shop category.
        if (SceneManager.instance.sceneID != SceneManager.SceneID.MAIN)
        {
            SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
            return;
        }

        if (MainUIManager.instance.GetCurPageID() != MainUIManager.PageID.SHOP)
        {
            MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
        }
        else
        {
            ShopScript.instance.MoveCategory((int)ShopUIManager.PageID.SHOP_DIAMOND);
        }
    }

    //音符がクリックされたとき
    public void ClickNotesymbols()
    {
        // Same routing again, but it goes to the note shop category.
        if (SceneManager.instance.sceneID != SceneManager.SceneID.MAIN)
        {
            SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_NOTE);
            return;
        }

        if (MainUIManager.instance.GetCurPageID() != MainUIManager.PageID.SHOP)
        {
            MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_NOTE);
        }
        else
        {
            ShopScript.instance.MoveCategory((int)ShopUIManager.PageID.SHOP_NOTE);
        }
    }
}
