/*
 * Fills one row of a music list from a Raldavik.MUSIC_OBJECT: thumbnail, category sprite, titles,
 * play time, difficulty, score, ownership badges and rank. It then rewires the row's click to
 * MusicListScript.ClickMusicObject. SetData stores the item's Index, which the download and buy
 * buttons use afterwards, so they act on the last item set. Download asks for confirmation through
 * PopupManager. On result 0 it opens the download menu and starts the request.
 */
using System.Text;
using UnityEngine;

public class MusicListObjectScript : cUIScrollListBase
{
	public UITexture	texThumbnail;
	public UISprite		sprSeason;
	public UILabel		lblRound;
	public UILabel		lblMusicName;
	public UILabel		lblArtistName;
	public UILabel		lblPlayTime;
	public UILabel		lblScore;
	public UISprite		sprLevel;
	public UISprite		sprRank;
	public UISprite		sprSelect;
	public GameObject	objNormalDot;
	public GameObject	objHardDot;
	public GameObject	objExpertDot;
	public GameObject	objLock;
	public GameObject	objTodayFree;
	public GameObject	objDownload;
	public GameObject	objFree;
	
	/// <summary>
	/// Index of the last item set. It stays 0 until SetData runs with a non-null item, and while it
	/// is 0 Button_DownloadMusic does nothing.
	/// </summary>
	private	int			MusicIndex4DownLoad;

	void Start()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	// 음악 다운로드
	public void Button_DownloadMusic()
	{
		Debug.Log("~ DownloadMusic ~ in MusicList");
		if(MusicIndex4DownLoad==0)	return;
		PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[127],PopupManager.PopupType.OK_CANCEL,MusicDownloadComfirm);
	}
	public void MusicDownloadComfirm(int result)
	{
		if(result==0)
		{
			PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.DOWNLOAD_MUSIC);
			CsMusicDownLoader.instance.DownLoadRequest(MusicIndex4DownLoad, false);
		}
	}
	
	// 구매
	public void Button_MusicBuy()
	{
		Debug.Log("~ MusicBuy ~ in MusicList");
		PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.SONG_BUY);
		SongBuyPopupMaster.instance.SetDisplayData(MusicIndex4DownLoad);
	}
	
	public void SetData(Raldavik.MUSIC_OBJECT item)
	{
		// A null item returns before anything is touched, leaving the previous contents and click
		// handler in place.
		if(item==null)
		{
			return;
		}
		
		
		MusicIndex4DownLoad	=item.Index;
		
		StringBuilder 		sb		= new StringBuilder();
		
		// The photo key is "Index/Thumbnail". For example, index 12 with thumbnail "a.png" gives
		// "12/a.png".
		sb.AppendFormat("{0}/{1}", item.Index.ToString(), item.Thumbnail);

		// The default is set first so that an empty or "0" thumbnail still replaces any earlier
		// image.
		texThumbnail.mainTexture = PhotoManager.instance.GetDefaultMusicThumbnail();
		if( !string.IsNullOrEmpty(item.Thumbnail) && item.Thumbnail != "0")
		{
			PhotoManager.instance.GetPhoto(sb.ToString(), texThumbnail, (int)PhotoManager.TYPE.MUSIC_THUMBNAIL);
		}
		
		
		sb.Remove(0, sb.Length);
		// Season 3 shows sprite "season3". Without a season, a Type above 0 picks original_songs
		// and anything else picks popular_songs.
		if( item.Season > 0 )
		{
			sb.AppendFormat("season{0}", item.Season);
			sprSeason.spriteName	= sb.ToString();
			
		}
		else
		{
		    if( item.Type > 0 )
			{
				sprSeason.spriteName = "original_songs";
			}
			else
			{
				sprSeason.spriteName = "popular_songs";
			}
		}
		sprSeason.MakePixelPerfect();
		
		// Round 텍스트
		sb.Remove(0, sb.Length);
		if( item.Round > 0 )
		{
			// Round 5 shows "第5期". A round of 0 or less clears the label.
			sb.AppendFormat("第{0}期",item.Round);
			lblRound.text = sb.ToString();
		} 
		else
		{
			lblRound.text	= string.Empty;
			
		}
		
		lblMusicName.text	=item.MusicName;
		lblArtistName.text	=item.Artist;
		
		
		// 재생 시간
		sb.Remove(0, sb.Length);
		// Minutes and zero-padded seconds. For example, 125 gives "2:05".
		sb.AppendFormat("{0}:{1:D2}",item.PlayTime/60,item.PlayTime%60);
		lblPlayTime.text = sb.ToString();
		
		
		// 난이도
		sprLevel.width	=item.Normal*33;
		
		if( item.Normal > 0)
		{
			NGUITools.SetActive(objNormalDot, true);
		}
		else
		{
			NGUITools.SetActive(objNormalDot, false);
		}
		
		if( item.Hard > 0)
		{
			NGUITools.SetActive(objHardDot, true);
		}
		else
		{
			NGUITools.SetActive(objHardDot, false);
		}
		
		if( item.Expert > 0)
		{
			NGUITools.SetActive(objExpertDot, true);
		}
		else
		{
			NGUITools.SetActive(objExpertDot, false);
		}
		
		// 내 점수
		lblScore.text = item.myScore.ToString("0000000");
		if(item.myScore>0)
			lblScore.alpha = 1.0f;
		else
			lblScore.alpha = 0.5f;
		
		// 구매 여부
		if(item.isDownloaded)
		{
			NGUITools.SetActive(objDownload, false);
		}
		else
		{
			NGUITools.SetActive(objDownload, true);
		}
		// 구매형 음원이 다음(?) 사용할 수 없는 이슈가 발생,
		if(item.Today > 0)
		{
			// Today-free items skip the cost checks entirely and show neither the lock nor the
			// free badge.
			NGUITools.SetActive(objTodayFree, true);
			NGUITools.SetActive(objLock, false);
			NGUITools.SetActive(objFree, false);
		}
		else
		{
			NGUITools.SetActive(objTodayFree, false);
			// A paid song is unlocked if it was bought (buyID above 0) or while song voucher time
			// remains. Otherwise the lock shows and the download icon set above is hidden again,
			// so this block must stay after the isDownloaded step.
			if(item.Cost>0)
			{
				if(item.buyID > 0 || UtilManager.instance.GetRemainTimeFromNow(Raldavik.GAME_DATA.song_voucher_utc) > 0)
				{
					NGUITools.SetActive(objLock, false);
				}
				else
				{
					NGUITools.SetActive(objLock, true);
					NGUITools.SetActive(objDownload, false);
				}
				NGUITools.SetActive(objFree, false);
			}
			else
			{
				NGUITools.SetActive(objLock, false);
				NGUITools.SetActive(objFree, true);
			}
		}
	
		if(item.isSelected)
			sprSelect.alpha = 1.0f;
		else
			sprSelect.alpha = 0.0f;
	
		// Play rank
		sprRank.alpha = 1.0f;
		// Ranks 1 to 8 map to F through SS, and any other value hides the sprite. That is why
		// alpha is reset to 1 just above before the switch.
		switch( item.myPlayRank )
		{
		case 1: 
			sprRank.spriteName = "grade_F";
			break;
		case 2: 
			sprRank.spriteName = "grade_E";
			break;
		case 3: 
			sprRank.spriteName = "grade_D";
			break;
		case 4: 
			sprRank.spriteName = "grade_C";
			break;
		case 5: 
			sprRank.spriteName = "grade_B";
			break;
		case 6: 
			sprRank.spriteName = "grade_A";
			break;
		case 7: 
			sprRank.spriteName = "grade_S";
			break;
		case 8: 
			sprRank.spriteName = "grade_SS";
			break;
		default:
			sprRank.alpha = 0.0f;
			break;
		}
		sprRank.MakePixelPerfect();
		
		// 클릭이벤트
		GetComponent<UIButton>().onClick.Clear();
		
		// The old onClick handlers are cleared first, so repeated SetData calls do not stack
		// clicks. The delegate binds ClickMusicObject by name and passes this row's GameObject as
		// its first parameter, so that method must take one.
		EventDelegate	eventMusicObjectClick	=new EventDelegate();
		eventMusicObjectClick.Set(MusicListScript.instance, "ClickMusicObject");
		eventMusicObjectClick.parameters[0].obj	=this.gameObject;
		GetComponent<UIButton>().onClick.Add(eventMusicObjectClick);
	}	
}
