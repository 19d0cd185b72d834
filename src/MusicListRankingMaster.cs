/*
 * Slides the ranking panel between a closed x of -923.5 and an open x of 340, with TargetMinus
 * choosing the direction. The open and close buttons set the direction and reset the step to 130.
 * Update then moves the panel by the step each frame, clamps it at the end point and shrinks the
 * step by 10 percent. Opening needs a selected song; it asks for that song's top rankers, hides
 * the music list, clears old rows and collapses the sort menu.
 */
using UnityEngine;


public class MusicListRankingMaster : MonoBehaviour {

	public static MusicListRankingMaster instance = null;

	public GameObject Object_TapOpen;
	public GameObject Object_TapClose;

	private float TargetX = -923.5f;
	private bool TargetMinus = true;
	private float AddX = 130;
	
	// Use this for initialization
	void Awake () {

		if( instance == null )
		{
			instance = this;
		}

		Object_TapOpen.SetActive(true);
		Object_TapClose.SetActive(false);
	}
	
	void Start () {
	
	}

	/// <summary>
	/// Open state is read from the direction flag, so this is true as soon as the open button is
	/// pressed, before the slide has finished.
	/// </summary>
	public bool NowOpenSlide()
	{

		if(TargetMinus == false){
			return true;
		}

		return false;
	}

	public void Initialize(){
		Object_TapOpen.SetActive(true);
		Object_TapClose.SetActive(false);
		
		TargetX = -923.5f;
		TargetMinus = true;
		AddX = 130;
		
		// Snaps straight to the closed x with no slide.
		this.transform.localPosition = new Vector3(-923.5f, this.transform.localPosition.y, 0);
	}

	void Update () {

		if(TargetMinus == true){
			if(this.transform.localPosition.x > -923.5f)
			{
				this.transform.localPosition = new Vector3(this.transform.localPosition.x - AddX, this.transform.localPosition.y, 0);
			}
			
			// Clamp so an overshooting step stops exactly at the closed x.
			if(this.transform.localPosition.x < -923.5f)
			{
				this.transform.localPosition = new Vector3(-923.5f, this.transform.localPosition.y, 0);
			}
		}

		if(TargetMinus == false){
			if(this.transform.localPosition.x < 340)
			{
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + AddX, this.transform.localPosition.y, 0);
			}
			
			if(this.transform.localPosition.x > 340)
			{
				this.transform.localPosition = new Vector3(340, this.transform.localPosition.y, 0);
			}
		}
		
		// Steps run 130, 117, 105.3 and so on, so the total travel is bounded by 1300; the full
		// 1263.5 slide from -923.5 to 340 still ends after about 34 frames.
		if(AddX > 0)
		{
			AddX *= 0.9f;
		}
		
		if(TargetMinus == true){
			
			// Runs every frame while the panel rests closed, not only on the frame it arrives.
			if( this.transform.localPosition.x <= -923.5f) {

				SubMenuScript.instance.objMusicList.SetActive(true);
			}

			
		}
	}
	
	public void Button_Slide_Open(){

		// Index 0 or below means no song is selected; SetSorting sets it to 0 when the filter
		// changes.
		if(Raldavik.PLAY_DATA.song_idx <= 0){
			return;
		}

		Object_TapOpen.SetActive(false);
		Object_TapClose.SetActive(true);
		
		TargetX = 340;
		TargetMinus = false;
		AddX = 130;


		NetworkManager.instance.GetMusicTopRanker(Raldavik.PLAY_DATA.song_idx);

		SubMenuScript.instance.objMusicList.SetActive(false);

		// Old rows are removed before the new ranking request, so the previous song's rankers are
		// not shown.
		MusicListRankingCellMaster.instance.ClearList();

		if (MusicListScript.instance != null) {
			MusicListScript.instance.ClickMusicRankTab();
		}
		
	}

	public void Button_Slide_Close(){
		Object_TapOpen.SetActive(true);
		Object_TapClose.SetActive(false);
		
		TargetX = -923.5f;
		TargetMinus = true;
		AddX = 130;
	}


}
