/*
 * Runs the club introduction editor popup. OK sends the typed text to the server and locks the
 * button; ServerIntroEditComplete, called once the server answers, filters banned words, pushes
 * the text into ClubHome and closes the popup. UpdateTextArea keeps a character counter and
 * scrolls the view so the caret stays visible.
 */
using UnityEngine;

public class ClubIntroEdit : MonoBehaviour {
	
	//===========================

	public UILabel UILabel_120limit;
	public UIInput UIInput_IntroEdit;
	public UIScrollView scrollView;

	/// <summary>
	/// Holds the sent text, because the input is cleared right after sending and
	/// ServerIntroEditComplete takes no text.
	/// </summary>
	private string ChangedIntroText = string.Empty;

	private bool ButtonDisable = false;
	

	
	//===========================
	void Awake()
	{
		//=================================================
	}



	void Start()
	{
		//======================
	}
	

	void Update () {
	}
	
	public void Button_ClubIntroEdit_OK()
	{
		// Blocks a second send until ServerIntroEditComplete clears the flag.
		if(ButtonDisable) return;
		Debug.Log("ClubIntroEdit -> Button_ClubIntroEdit_OK TextValue : " + UIInput_IntroEdit.value);
		// Captured before ClearTextArea empties the input.
		ChangedIntroText = UIInput_IntroEdit.value;
		NetworkManager.instance.GetClubIntroEdit( UIInput_IntroEdit.value );
		
		ButtonDisable = true;

		ClearTextArea();
	}
	public void Button_ClubIntroEdit_CANCEL()
	{
		Debug.Log("ClubIntroEdit -> Button_ClubIntroEdit_CANCEL");
		ClearTextArea();
		PopupMenuScript.instance.Clear();
	}

	public void ServerIntroEditComplete()
	{
		Debug.Log("ClubIntroEdit -> ServerIntroEditComplete() -> ChangedIntro[1] : " + ChangedIntroText);
		
		// The filtered text is what ClubHome shows and caches; the server received the unfiltered
		// input.
		ChangedIntroText = UtilManager.instance.FilteringBanWord(ChangedIntroText);
		
		Debug.Log("ClubIntroEdit -> ServerIntroEditComplete() -> ChangedIntro[2] : " + ChangedIntroText);
		ClubHome CH = GameObject.Find("ClubHome").transform.GetComponent<ClubHome>();
		CH.ClubIntroEdit( ChangedIntroText );
		
		PopupManager.instance.OpenPopup( Raldavik.GAME_DATA.dicIngameMessage[52] );

		ButtonDisable = false;

		PopupMenuScript.instance.Clear();
	}

	/// <summary>
	/// Shows the length against 120, then takes the bounding box of the caret vertices; with no
	/// vertices, xmax stays at float.MinValue and no scrolling happens.
	/// </summary>
	public void UpdateTextArea()
	{
		//===========================
		
		UILabel_120limit.text = string.Format("{0} / 120", UIInput_IntroEdit.value.Length);


		float xmin = float.MaxValue;
		float xmax = float.MinValue;
		float ymin = float.MaxValue;
		float ymax = float.MinValue;
		
		foreach (Vector3 t in UIInput_IntroEdit.caret.geometry.verts)
		{
			if (t.x > xmax) xmax = t.x;
			if (t.x < xmin) xmin = t.x;
			if (t.y > ymax) ymax = t.y;
			if (t.y < ymin) ymin = t.y;
		}
		
		if (xmax != float.MinValue)
		{
			float Xmin = scrollView.GetComponent<UIPanel>().clipOffset.x;
			float Xmax = Xmin + scrollView.GetComponent<UIPanel>().finalClipRegion.z;
			
			
			
			// The clip top is clipOffset.y, and its bottom lies one clip height below.
			float Ymax = scrollView.GetComponent<UIPanel>().clipOffset.y;
			float Ymin = Ymax + (scrollView.GetComponent<UIPanel>().finalClipRegion.w * -1.0f);
			
			if (xmax > Xmin && xmax < Xmax)
			{
			}
			else if (xmax > Xmax)
			{
				// Scrolls by the overshoot so the caret's right edge meets the clip's right edge;
				// the next branch does the same for the left edge.
				scrollView.MoveRelative( new Vector3(Xmax - xmax, 0f, 0f));
			}
			else if (xmin < Xmin)
			{
				scrollView.MoveRelative( new Vector3(Xmin - xmin, 0f, 0f));
			}
			
			
			
			
			if (ymin > Ymax && ymin < Ymin)
			{
			}
			else if (ymin < Ymin)
			{
				// A caret below the bottom edge is scrolled up by the gap; one above the top is
				// scrolled down.
				scrollView.MoveRelative(new Vector3(0f, Ymin - ymin, 0f));
			}
			else if (ymax > Ymax)
			{
				scrollView.MoveRelative(new Vector3(0f, Ymax - ymax, 0f));
				
			}
			
			
			
			
		}
		
		scrollView.UpdateScrollbars(true);
	}
	public void ClearTextArea()
	{
		UIInput_IntroEdit.value = string.Empty;
		
	}


}
