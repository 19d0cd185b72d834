/*
 * Shows modal message popups one at a time from a queue, and owns a touch-blocking overlay and a
 * loading progress bar. OpenPopup and OpenPopupForPayment append a PopupObject and call NextPopup,
 * which lays out the head of the queue through ShowPopup. The head stays queued while visible and
 * is removed only by ClickOK or ClickCancel, which first call its callback with 0 or 1. ShowPopup
 * sizes the window from the label's natural size within fixed bounds, then places the buttons and
 * any price row relative to the window's bottom edge. A single instance survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour
{
    /// <summary>
    /// Window size bounds in UI units; ShowPopup clamps the computed size to them.
    /// </summary>
    private const int minWindowWidth = 800;
    private const int minWindowHeight = 500;
    private const int maxWindowWidth = 1480;
    private const int maxWindowHeight = 960;

    /// <summary>
    /// Padding added to the label's natural size to get the window size.
    /// </summary>
    private const int addWindowWidth = 300;
    private const int addWindowHeight = 400;

    /// <summary>
    /// Buttons sit 130 above the window's bottom edge, OK and Cancel sit 150 left and right of
    /// centre, and the price row sits 300 above the bottom.
    /// </summary>
    private const int btnPosYFromBottom = 130;
    private const int btnOKPosX = -150;
    private const int btnCancelPosX = 150;
    private const int pricePosYFromBottom = 300;

    public GameObject objTouchBlock;
    public UISlider sldProgressBar;
    public UIPanel pnlLoading;

    public GameObject popupWindow;
	public GameObject btnOK;
	public GameObject btnCancel;
	public GameObject objText;
    public GameObject payment;

    public UISprite sprPriceType;
	public UILabel lblPrice;
	public UILabel lblText;

    public UISprite sprBackground;
	public UISprite sprWindow;
	public UISprite sprBtnOK;
	public UISprite spriteOK;
	public UISprite sprBtnCancel;
	public UISprite spriteCancel;
	
	private UIAtlas atlasPopup;

	public enum	PopupType {
		OK = 0,
		OK_CANCEL,
	}

	/// <summary>
	/// Index 0 is the popup on screen, and it stays there until ClickOK or ClickCancel removes it.
	/// </summary>
	private List<PopupObject> listPopup;

    public enum PopupStyle
    {
        NORMAL = 0,
        PAYMENT
    }

    private static PopupManager _instance = null;

    public static PopupManager instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("PopupManager is null.");
            }

            return _instance;
        }
    }

    void Awake()
    {

        // The first instance is kept across scene loads; a later copy destroys its GameObject.
        if (_instance == null)
        {
            Debug.Log("New PopupManager.");
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Debug.Log("PopupManager is duplicated.");
            Destroy(gameObject);
        }

        // A fresh list is created on first Awake; if a list already exists, its head popup is
        // shown again.
        if (listPopup == null)
        {
            listPopup = new List<PopupObject>();
        }
        else
        {
            NextPopup();
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public bool IsExistPopup()
	{
		return (listPopup.Count > 0);
	}

	public void OpenPopup(string text)
	{
		OpenPopup(text, PopupType.OK, null);
	}

	public void OpenPopup(string text, PopupType type)
	{
		OpenPopup(text, type, null);
	}

	public void OpenPopup(string text, CallbackPopupObject onCallback)
	{
		OpenPopup(text, PopupType.OK, onCallback);
	}
	
	public void OpenPopup(string text, PopupType type, CallbackPopupObject onCallback)
   {
		PopupObject popupObj = new PopupObject (text, type, PopupStyle.NORMAL, 0, 0, onCallback);
		listPopup.Add (popupObj);

		// If a popup is already visible, this only shows the head again, so the new popup waits
		// its turn.
		NextPopup ();
	}

    public void OpenPopupForPayment(string text, int price_type, int price, CallbackPopupObject onCallback)
    {
        PopupObject popupObj = new PopupObject(text, PopupType.OK_CANCEL, PopupStyle.PAYMENT, price_type, price, onCallback);
        listPopup.Add(popupObj);

        NextPopup();
    }

    private void NextPopup()
	{
		Debug.Log("NextPopup Count : "+listPopup.Count);
        if (listPopup.Count <= 0)
        {
            return;
        }

        PopupObject popup = listPopup[0];
        ShowPopup(popup);
	}

    /// <summary>
    /// Lays out one popup: the label is sized to its text, the padding is added, and the result is
    /// clamped.
    /// </summary>
    private void ShowPopup(PopupObject po)
    {
        lblText.overflowMethod = UILabel.Overflow.ResizeFreely;
        lblText.text = po.text;
        lblText.AssumeNaturalSize();
        int x = lblText.width;
        int y = lblText.height;
        int windowWidth = x + addWindowWidth;
        int windowHeight = y + addWindowHeight;

        // A 400-wide label gives 700, which is raised to 800. A 1500-wide label gives 1800, which
        // is cut to 1480; the label is then fixed at 1180 wide and wraps, and extend_height adds
        // ((1500 - 1180) / 1180 + 1) = 1 line of fontSize by integer division.
        if (windowWidth < minWindowWidth)
        {
            windowWidth = minWindowWidth;
        }
        else if (windowWidth > maxWindowWidth)
        {
            windowWidth = maxWindowWidth;
            lblText.overflowMethod = UILabel.Overflow.ResizeHeight;
            lblText.width = windowWidth - addWindowWidth;

            int extend_height = ((x - lblText.width) / lblText.width + 1) * lblText.fontSize;
            windowHeight += extend_height;
            lblText.height += extend_height;
        }

        // Height is clamped after the width step, so wrapped lines count. Above 960 the window
        // stops at 960 and the text shrinks to fit 560.
        if (windowHeight < minWindowHeight)
        {
            windowHeight = minWindowHeight;
        }
        else if (windowHeight > maxWindowHeight)
        {
            windowHeight = maxWindowHeight;
            lblText.overflowMethod = UILabel.Overflow.ShrinkContent;
            lblText.height = windowHeight - addWindowHeight;
        }

        if (po.style == PopupStyle.PAYMENT)
        {
            // The 100 for the price row is added after clamping, so a payment popup can reach 1060
            // high. For example, a 600-high window puts the price row at y 0.
            windowHeight += 100;
            payment.transform.localPosition = new Vector3(0f, pricePosYFromBottom - windowHeight / 2, 0f);
            objText.transform.localPosition = new Vector3(0f, 120f, 0f);

            // price_type 1 shows the diamond sprite, 2 the point sprite, and anything else no
            // sprite.
            if (po.price_type == 1)
            {
                sprPriceType.spriteName = "price_diamond";
            }
            else if (po.price_type == 2)
            {
                sprPriceType.spriteName = "price_point";
            }
            else
            {
                sprPriceType.spriteName = string.Empty;
            }
            lblPrice.text = po.price.ToString();
            NGUITools.SetActive(payment, true);
        }
        else
        {
            objText.transform.localPosition = new Vector3(0f, 70f, 0f);
            NGUITools.SetActive(payment, false);
        }

        sprWindow.width = windowWidth;
        sprWindow.height = windowHeight;

        // Button y is 130 - windowHeight / 2, for example -120 for a 500-high window.
        if (po.type == PopupType.OK)
        {
            btnOK.transform.localPosition = new Vector3(0f, btnPosYFromBottom - windowHeight / 2, 0f);
            NGUITools.SetActive(popupWindow, true);
            NGUITools.SetActive(btnOK, true);
            NGUITools.SetActive(btnCancel, false);
        }
        else if (po.type == PopupType.OK_CANCEL)
        {
            btnOK.transform.localPosition = new Vector3(btnOKPosX, btnPosYFromBottom - windowHeight / 2, 0f);
            btnCancel.transform.localPosition = new Vector3(btnCancelPosX, btnPosYFromBottom - windowHeight / 2, 0f);
            NGUITools.SetActive(popupWindow, true);
            NGUITools.SetActive(btnOK, true);
            NGUITools.SetActive(btnCancel, true);
        }
        Debug.Log(string.Format("Popup : {0}", lblText.text));
    }

    /// <summary>
    /// Expects a popup at index 0; on an empty list the index access throws. The callback runs
    /// before removal, so a popup opened inside it is queued behind and shown by the NextPopup call
    /// after RemoveAt.
    /// </summary>
    public void ClickOK()
	{
		NGUITools.SetActive(popupWindow, false);

		if(listPopup[0].onCallbakPopupObject != null) {
			listPopup[0].onCallbakPopupObject(0);
		}

		listPopup.RemoveAt(0);
        NextPopup();
    }

    /// <summary>
    /// Same as ClickOK, but passes 1 to the callback.
    /// </summary>
    public void ClickCancel()
	{
		NGUITools.SetActive(popupWindow, false);

		if(listPopup[0].onCallbakPopupObject != null) {
			listPopup[0].onCallbakPopupObject(1);
		}

		listPopup.RemoveAt(0);
		NextPopup();
	}
	
	public void SetActiveTouchBlock(bool state)
	{
		NGUITools.SetActive(objTouchBlock, state);
	}

    public void EnableProgressBar(bool enable) {
		EnableProgressBar(enable, false);
	}

	/// <summary>
	/// _down picks a green fill instead of white. Both branches reset the bar to 0, and enable only
	/// changes the loading panel's visibility through its alpha.
	/// </summary>
	public void EnableProgressBar(bool enable, bool _down) { 
		if(_down) {
			sldProgressBar.foregroundWidget.color = new Color32(71, 255, 164, 255);
		} else {
			sldProgressBar.foregroundWidget.color = new Color32(255, 255, 255, 255);
		}

		if(enable) {
			pnlLoading.alpha = 1f;
			sldProgressBar.value = 0;
		} else {
			pnlLoading.alpha = 0f;
			sldProgressBar.value = 0;
		}
	}

	public void SetProgressValue(float value) {
		sldProgressBar.value = value;
	}
}

/// <summary>
/// Plain data carrier for one popup request; the callback receives the select value, 0 for OK and
/// 1 for Cancel.
/// </summary>
public class PopupObject
{
	public string text = string.Empty;
	public PopupManager.PopupType type;
	public PopupManager.PopupStyle style;
    public int price_type;
	public int price;
	public CallbackPopupObject onCallbakPopupObject;

	// Construct
    public PopupObject(string _text, PopupManager.PopupType _type, PopupManager.PopupStyle _style, int _price_type, int _price, CallbackPopupObject onCallback)
	{
		text = _text;
		type = _type;
		style = _style;
        price_type = _price_type;
		price = _price;
		onCallbakPopupObject = onCallback;
	}
}
