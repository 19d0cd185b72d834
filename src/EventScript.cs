/*
 * Shows one popup event at a time from GAME_DATA.listPopupEvent, with a row of page dots, an
 * image, content text, a link button, prev/next buttons and a daily toggle. SetEventInfo rebuilds
 * all of these for an index, and ClickPrev and ClickNext step the index and call it again. Update
 * keeps the content text placed below the image as the image's size changes. The daily toggle is
 * stored as today's yyyyMMdd string in GAME_DATA.strDailyEvent and saved through UtilManager.
 */
using UnityEngine;
using Raldavik;

public class EventScript : MonoBehaviour
{
	GameObject objPageDot;
	public GameObject objScrollView;
	public GameObject objGrid;
	public GameObject objContent;
	public GameObject objPrevButton;
	public GameObject objNextButton;
	public UIToggle tglDaily;
	public UITexture texImage;
	public UILabel lblContent;
	public UIButton btnLink;
	
	/// <summary>
	/// Last seen texImage height, which Update uses to notice a size change.
	/// </summary>
	int imageHeight;
	int index;
	
	public static EventScript instance = null;
	void Awake()
	{
		// Only the first instance registers; later ones leave the existing reference in place.
		if (instance == null)
		{
			instance = this;
		}
		
		// Dot prefab, loaded once and cloned for each event in SetEventInfo.
		objPageDot = Resources.Load("Prefabs/PageDotIndicator") as GameObject;
	}
	
	// Use this for initialization
	void Start ()
	{
		index = 0;
		imageHeight = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		bool changed = false;
		if (texImage != null)
		{
			// MakePixelPerfect runs every frame so the widget adopts its texture's size whenever
			// that size changes. A new height triggers the scroll view reset below.
			texImage.MakePixelPerfect();
			if (imageHeight != texImage.height)
			{
				changed = true;
				imageHeight = texImage.height;
			}
		}
		else
		{
			imageHeight = 0;
		}

		if (GAME_DATA.listPopupEvent != null)
		{
			if (!string.IsNullOrEmpty(GAME_DATA.listPopupEvent[index].content))
			{
				// Content sits half the image height plus 50 below the centre. A 301-high image
				// gives the integer 150 + 50, so y is -200.
				objContent.transform.localPosition = new Vector3(0, -(imageHeight/2 + 50), 0);
			}
			else
			{
				objContent.transform.localPosition = new Vector3(0, 0, 0);
			}
		}
		
		if (changed)
		{
			objScrollView.GetComponent<UIScrollView>().ResetPosition();
		}
	}
	
	public void SetEventInfo(int _id)
	{
		if (GAME_DATA.listPopupEvent == null)
		{
			return;
		}

		if (GAME_DATA.listPopupEvent.Count <= 0)
		{
			return;
		}

		// Indexes at or past Count are ignored, which leaves the current page as it was.
		if (GAME_DATA.listPopupEvent.Count <= _id)
		{
			return;
		}
		
		index = _id;		
		imageHeight = 0;
		
		string now = UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
		// The toggle is on only when the stored date equals today's date, so a check made on
		// another day reads as off.
		if (now != GAME_DATA.strDailyEvent)
		{
			tglDaily.value = false;
		}
		else
		{
			tglDaily.value = true;
		}
		
		// The child count is captured first and child 0 is destroyed on each pass.
		// DestroyImmediate removes the child at once, so the remaining children shift down.
		for (int i = objGrid.transform.childCount, j = 0; j < i; j++)
		{
			DestroyImmediate(objGrid.transform.GetChild(0).gameObject);
		}
		
		for (int i = 0; i < GAME_DATA.listPopupEvent.Count; i++)
		{
			GameObject obj = Instantiate(objPageDot) as GameObject;
			obj.transform.parent = objGrid.transform;
			obj.layer = objGrid.layer;

			// The dot at the current index gets the on sprite, and all other dots get the off
			// sprite.
			if (index == i)
			{
				obj.GetComponent<UISprite>().spriteName = "event_dot_on";
			}
			else
			{
				obj.GetComponent<UISprite>().spriteName = "event_dot_off";
			}
			obj.GetComponent<UISprite>().MakePixelPerfect();
		}
		
		objGrid.GetComponent<UIGrid>().Reposition();
		
		lblContent.text = GAME_DATA.listPopupEvent[index].content;
		
		string imageUrl = GAME_DATA.listPopupEvent[index].image;
		if (!string.IsNullOrEmpty(imageUrl))
		{
			PhotoManager.instance.GetPhoto(imageUrl, texImage, (int)PhotoManager.TYPE.IMAGE);
			texImage.depth = 26;
			texImage.MakePixelPerfect();
		}
		else
		{
			texImage.mainTexture = null;
			texImage.MakePixelPerfect();
		}

		string buttonUrl = GAME_DATA.listPopupEvent[index].url;
		if (!string.IsNullOrEmpty(buttonUrl))
		{
			btnLink.enabled = true;
		}
		else
		{
			btnLink.enabled = false;
		}
		
		// The height is read right after setup, so the next Update resets the scroll view only
		// when the image size changes again.
		imageHeight = texImage.height;

		if (!string.IsNullOrEmpty(GAME_DATA.listPopupEvent[index].content))
		{
			objContent.transform.localPosition = new Vector3(0, -(imageHeight/2 + 50), 0);
		}
		else
		{
			objContent.transform.localPosition = new Vector3(0, 0, 0);
		}
		
		objScrollView.GetComponent<UIScrollView>().ResetPosition();

		// Prev shows for any index above 0, and Next for any index below the last.
		if (index > 0)
		{
			NGUITools.SetActive(objPrevButton, true);
		}
		else
		{
			NGUITools.SetActive(objPrevButton, false);
		}

		if (index < GAME_DATA.listPopupEvent.Count - 1)
		{
			NGUITools.SetActive(objNextButton, true);
		}
		else
		{
			NGUITools.SetActive(objNextButton, false);
		}
	}
	
	public void ClickPrev()
	{
		// At either end the index stays the same and the page is rebuilt unchanged.
		if (index > 0)
		{
			index--;
		}
		SetEventInfo(index);
	}
	
	public void ClickNext()
	{
		if (index < GAME_DATA.listPopupEvent.Count - 1)
		{
			index++;
		}
		SetEventInfo(index);
	}
	
	public void ClickBanner()
	{
		string buttonUrl = GAME_DATA.listPopupEvent[index].url;
		if (!string.IsNullOrEmpty(buttonUrl))
		{
			Application.OpenURL(buttonUrl);
		}
	}
	
	public void SetDailyCheck(bool value)
	{
		if (value)
		{
			// A checked toggle stores today's date. An unchecked toggle clears it, so SetEventInfo
			// reads the toggle as off on any day.
			GAME_DATA.strDailyEvent = UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
		}
		else
		{
			GAME_DATA.strDailyEvent = string.Empty;
		}
		
		UtilManager.instance.SaveDailyEvent();
	}
	
}
