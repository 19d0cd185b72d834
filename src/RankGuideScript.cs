/*
 * Pages through three guide texts, messages 111 to 113, and shows "n / 3". Prev is hidden on the
 * first page and Next on the last.
 */
using UnityEngine;
using Raldavik;

public class RankGuideScript : MonoBehaviour
{
	public static RankGuideScript instance = null;

	public GameObject objPrevButton;
	public GameObject objNextButton;
	public UILabel lblText;
	public UILabel lblPage;
	
	int page = 0;
	int pageCount = 3;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}


	void Start()
	{
		SetText(0);
	}

	void Update()
	{
	
	}

	public void SetText(int _page)
	{
		page = _page;
		// Pages 0 to 2 select messages 111 to 113.
		lblText.text = GAME_DATA.dicIngameMessage[111 + page];
		lblPage.text = string.Format("{0} / {1}", page + 1, pageCount);		
		if (page > 0)
		{
			NGUITools.SetActive(objPrevButton, true);
		}
		else
		{
			NGUITools.SetActive(objPrevButton, false);
		}
		if (page < pageCount - 1)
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
		// Prev and Next clamp the page, so a click at either end only redraws the current page.
		if (page > 0)
			page--;
		SetText(page);
	}
	public void ClickNext()
	{
		if (page < pageCount - 1)
			page++;
		SetText(page);
	}
}
