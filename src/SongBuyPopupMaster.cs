/*
 * Drives the song purchase popup. SetDisplayData loads one song's details from dicMusicList into
 * the labels, season icon, thumbnail and difficulty stars, and remembers its index. Button presses
 * are rate-limited by a one-second cooldown that Update counts down. A purchase compares the
 * diamond balance with the song's cost and then either offers the diamond shop or sends the buy
 * request. The buy request blocks the go-to-shop button until CallBack unlocks the song and closes
 * the popup.
 */
using UnityEngine;

public class SongBuyPopupMaster : MonoBehaviour {
	public GameObject ThisObject;
	
	public UISprite		Sprite_Season;
	public UILabel 		Label_MusicName;
	public UILabel		Label_Singer;
	public UILabel		Label_Infomation;
	public UILabel		Label_Genre;
	public UILabel		Label_Time;
	
	public GameObject	Object_NM;
	public GameObject	Object_HD;
	public GameObject	Object_EX;
	
	public GameObject[]	Object_NM_star = new GameObject [9];
	public GameObject[]	Object_HD_star = new GameObject [9];
	public GameObject[]	Object_EX_star = new GameObject [9];
	
	public UITexture	Texture_Thumbnail;
	
	public UILabel 		Label_Text;
	public UILabel		Label_Cost;
	
	/// <summary>
	/// Key into dicMusicList for the song on show, set by SetDisplayData and used by the buy and
	/// callback paths.
	/// </summary>
	private	int			SONG_IDX;
	/// <summary>
	/// Seconds left before the buttons respond again; any value above zero makes them return at
	/// once.
	/// </summary>
	private float		ButtonCoolTime;
	
	/// <summary>
	/// Stays false from sending a buy request until CallBack; only Button_GoToShop checks it.
	/// </summary>
	private bool		ClosePossible = true;
	
	public static SongBuyPopupMaster instance = null;
	void Awake(){
		if(instance == null) instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		Label_Text.text = "购买自由券, 可以 \n免费使用所有歌曲！";
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(ButtonCoolTime > 0.0f) ButtonCoolTime -= Time.deltaTime;
	}
	
	public void SetDisplayData(int _songIndex){
		SONG_IDX = _songIndex;
		// Clearing the cooldown makes the buttons usable at once each time the popup is filled.
		ButtonCoolTime = 0.0f;

		Label_MusicName.text = Raldavik.GAME_DATA.dicMusicList[SONG_IDX].MusicName;
		Label_Singer.text = Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Artist;
		
		// PlayTime is split into minutes and zero-padded seconds, so 185 shows as "3:05".
		Label_Time.text = string.Format("{0}:{1:D2}", (Raldavik.GAME_DATA.dicMusicList[SONG_IDX].PlayTime/60), 
				Raldavik.GAME_DATA.dicMusicList[SONG_IDX].PlayTime%60);
		
		// Seasons 1 to 3 get their own icons; any other season falls back to an original or
		// popular icon depending on whether Type is positive.
		switch(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Season){
		case 1: Sprite_Season.spriteName = "season1"; break;	// Season 아이콘 변경
		case 2: Sprite_Season.spriteName = "season2"; break;	// Season 아이콘 변경
		case 3: Sprite_Season.spriteName = "season3"; break;	// Season 아이콘 변경
		default:
			if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Type > 0)
					Sprite_Season.spriteName = "original_songs";
			else Sprite_Season.spriteName = "popular_songs";
			break;
		}
		
		Sprite_Season.MakePixelPerfect();
		
		if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Round > 0)
		{
			Label_Infomation.text = string.Format("第{0}期", Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Round);
		}
		else
		{
			Label_Infomation.text = string.Empty;
		}
		
		// Load Texture_Thumbnail
		Texture_Thumbnail.mainTexture = PhotoManager.instance.GetDefaultMusicThumbnail();
		// The thumbnail is requested only when the name is non-empty and not "0", using the path
		// "Index/Thumbnail"; otherwise the default thumbnail set just above stays.
		if(!string.IsNullOrEmpty(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Thumbnail))
			if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Thumbnail != "0")
				PhotoManager.instance.GetPhoto(string.Format("{0}/{1}", Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Index.ToString(),
						Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Thumbnail), Texture_Thumbnail, (int)PhotoManager.TYPE.MUSIC_THUMBNAIL);
						
		// A rating n lights the first n of the nine stars, so Hard = 4 lights stars 0 to 3, and
		// ratings above 9 light all nine. A rating of 0 or less hides the whole row.
		if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Normal > 0)
		{
			Object_NM.SetActive(true);
			for(int i = 0; i < 9; i++) Object_NM_star[i].SetActive(false);
			for(int i = 1; i < 10; i++) if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Normal >= i) Object_NM_star[i-1].SetActive(true);
		}
		else
		{
			Object_NM.SetActive(false);
		}
		
		if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Hard > 0)
		{
			Object_HD.SetActive(true);
			for(int i = 0; i < 9; i++) Object_HD_star[i].SetActive(false);
			for(int i = 1; i < 10; i++) if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Hard >= i) Object_HD_star[i-1].SetActive(true);
		}
		else
		{
			Object_HD.SetActive(false);
		}
		
		if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Expert > 0)
		{
			Object_EX.SetActive(true);
			for(int i = 0; i < 9; i++) Object_EX_star[i].SetActive(false);
			for(int i = 1; i < 10; i++) if(Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Expert >= i) Object_EX_star[i-1].SetActive(true);
		}
		else
		{
			Object_EX.SetActive(false);
		}
		
		Label_Cost.text = Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Cost.ToString();
	}
	
	/// <summary>
	/// Completes a purchase: it re-enables the shop button, shows the message, unlocks the song in
	/// the music list, then hides the popup.
	/// </summary>
	public void CallBack()
	{
		Debug.Log("SongBuyPopupMaster -> CallBack()");
		
		ClosePossible = true;
		
		PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[10]);// '购买完成'
		
		MusicListScript.instance.UnlockMusic(SONG_IDX);
		
		Button_Close();
	}
	
	// 닫기
	public void Button_Close()
	{
		Debug.Log("SongBuyPopupMaster -> Button_Close()");
		
		ThisObject.SetActive(false);
	}
	
	// 캐시충전하러가기
	public void Button_GoToShop()
	{
		// The cooldown starts before the ClosePossible check, so a press blocked by a pending
		// purchase still starts the one-second wait.
		if(ButtonCoolTime > 0.0f) return;
		ButtonCoolTime = 1.0f;
		
		Debug.Log("SongBuyPopupMaster -> Button_GoToShop()");
		
		if(!ClosePossible) return;
		
		SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_VOUCHER);
	}
	
	// 곡을 구매한다.
	public void Button_SongBuy()
	{
		if(ButtonCoolTime > 0.0f) return;
		ButtonCoolTime = 1.0f;
		
		Debug.Log("SongBuyPopupMaster -> Button_SongBuy() SONG_IDX : " + SONG_IDX);
		
		// The song's Cost is compared against the diamond balance; the request is sent only when
		// the balance covers it.
		if(Raldavik.GAME_DATA.diamond < Raldavik.GAME_DATA.dicMusicList[SONG_IDX].Cost)
		{
			PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[25], PopupManager.PopupType.OK_CANCEL, NotEnoughDiamond);
		}
		else
		{
			NetworkManager.instance.GetSongBuy(SONG_IDX);
			ClosePossible = false;
		}
	}
	
	/// <summary>
	/// Only a result of 0 navigates to the diamond shop and hides this popup; any other result
	/// leaves the popup open.
	/// </summary>
	void NotEnoughDiamond(int res)
	{
		if(res == 0)
		{
			if(SceneManager.instance.sceneID == SceneManager.SceneID.MAIN)
			{
				MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
			}
			else
			{
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
			}
			
			ThisObject.SetActive(false);
		}
	}
}
