/*
 * Drives the post-play result screen. It reads the finished run from the static PLAY_DATA and the
 * song data from GAME_DATA, then animates both onto NGUI labels, sprites and tweens. Awake zeroes
 * the counters, picks the rank sprite and starts two coroutines: one fades the rank flare and then
 * reveals the next button and right panel, the other counts the judgement numbers up.
 * SetResultInfo fills a second layout, raises the stored best rank and score, and plays its
 * tweens; ScoreCountUp then arms a per-frame score count in Update. Buttons lead to page loads, a
 * paid EXP boost through PopupManager and NetworkManager, and social posts that follow a JPG
 * screenshot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using Raldavik;

public class ResultScript : MonoBehaviour {
	public	UILabel[]	UILabel_Judgement	= new UILabel[6];	//UI에 표시되는 각종 판정 라벨	표시 순서는 Perfect, Perfect, Good, Bad, Miss, Combo
	public	UILabel[]	UILabel_PoHaMe  	= new UILabel[6];	//UI에 표시되는 획득 포/하/메 정보 라벨 표시 순서는	Point, Point, Heart, Heart, Medal, Medal
	public	UILabel		UILabel_EXP;						//화면 상단에 표시되는 경험치 라벨
	public	UILabel		UILabel_SCORE;						//화면 좌측에 표시되는 Score값 라벨

	public	GameObject		objMusicInfoObject;	//선택된 곡의 MUSIC_OBJECT 데이터 Object
	private	MUSIC_OBJECT	selectedMusic;		//선택된 곡의 MUSIC_OBJECT 데이터

	public	AnimatedAlpha	UIAlpha_Rank;		//뒤집어지는 랭크 플레어
	public	AnimatedAlpha	UIAlpha_NextFlare;	//next버튼의 플레어먼트
	public	GameObject		GOJ_NextButton;		//다음버튼 버튼 오브젝트
	public	GameObject		GOJ_RightPannel;	//우측 패널 오브젝트

	public	UISprite	UISprite_RankBackPannel;	//Rank S,SS 달성시 색이 바뀌는 랭크 배경
	public	UISprite	UISprite_Rank;							//화면 중앙에 표시되는 Rank값 AtlasSprite
	public	UISprite	UISprite_Difficulty;				//난이도 표시 AtlasSprite

	public	GameObject[]	GOJ_OrderView = new GameObject[9];	//커스텀 기프의 현재 서버 순위를 표시하는 순위 오브젝트 1~3위 평범,1위골드,2위은색,3위동색

	// 결과 게임 포스팅 UI
	public	GameObject	objPostMenu;
	public	UIButton	btnWeiboPost;
	public	UIButton	btnWeChatPost;

	// Music Info ( 곡 목록 페이지 정보 )
	public	UITexture	texMusicThumbnail;
	public	UISprite	sprMusicSeason;
	public	UISprite	sprMusicLevel;
	public	UILabel		lblMusicRound;
	public	UILabel		lblMusicName;
	public	UILabel		lblMusicArtist;
	public	UILabel		lblMusicTime;

	// Result Info ( 결과 정보 )
	public	UISprite	sprPerfect;
	public	UILabel		lblScore;
	public	UILabel		lblPerfect;
	public	UILabel		lblPerfect2;
	public	UILabel		lblGood;
	public	UILabel		lblBad;
	public	UILabel		lblMiss;
	public	UILabel		lblMaxCombo;
	public	UILabel		lblPoint;
	public	UILabel		lblMedal;
	public	UILabel		lblHeart;
	public	UILabel		lblExp;

	public	UISprite	sprRank;
	public	UISprite	sprDifficulty;

	public	GameObject	objMusic;
	public	GameObject	objInfo;
	public	GameObject	objMenu;
	public	GameObject	objRankValue;
	public	GameObject	objDifficulty;
	public	GameObject	objSplash;
	public	GameObject	objRankFlare;

	/// <summary>
	/// Index into colors for the cycling Perfect sprite; Update wraps it back to 0 once it passes
	/// 7.
	/// </summary>
	private	int						colorIndex;
	private Color[]					colors = new Color[8];
	/// <summary>
	/// Last tweenInfoPos entry started by TweenInfo; the coroutine advances it before each play.
	/// </summary>
	private	int						tweenInfoIndex;
	private TweenPosition[]			tweenInfoPos;
	
	/// <summary>
	/// Current alpha of the rank flare and the next-button flare; both fall from 1 by 0.025 per
	/// step.
	/// </summary>
	float	Ani_RankFlare_N = 0;
	float	Ani_NextButto_N = 0;

	/// <summary>
	/// Count-up progress from 0 to 1; Ani_NumberPlus multiplies every total by it, so 0.5 with 200
	/// perfects shows "200 × 0.5" = "100".
	/// </summary>
	float	NumberBaesu = 0;

	/// <summary>
	/// Per-frame score count state: Update moves scoreCur toward scoreMax by scoreCount while
	/// isCountUp is set.
	/// </summary>
	private	int			scoreMax;
	private	int			scoreCount;
	private	int			scoreCur;
	private	bool		isCountUp;
	private	GameObject	Right_Button_EXP50;

	public static ResultScript instance = null;

	void Awake()
	{
		Debug.Log("여기서부터 리절트다!! ( ResultScript.cs )");
		
		// Only the first instance becomes the static instance; later ones do not replace it.
		if (instance == null){
						instance = this;
		}

		scoreMax = 0;
		scoreCount = 0;
		scoreCur = 0;
		isCountUp = false;

		// 일단 ZERO로 초기화; 숫자가 올라가는 연출을 하면서 수치 입력.
		UILabel_Judgement[0].text = "0";
		UILabel_Judgement[1].text = "0";
		UILabel_Judgement[2].text = "0";
		UILabel_Judgement[3].text = "0";
		UILabel_Judgement[4].text = "0";
		UILabel_Judgement[5].text = "0";

		UIAlpha_Rank.alpha = 0;

		StartCoroutine("Ani_RankFlare");
		StartCoroutine("Ani_NumberPlus");
		
		UILabel_PoHaMe[0].text = PLAY_DATA.get_point. ToString("n0");
		UILabel_PoHaMe[1].text = "0";
		UILabel_PoHaMe[2].text = PLAY_DATA.get_heart. ToString("n0");
		UILabel_PoHaMe[3].text = "0";
		UILabel_PoHaMe[4].text = PLAY_DATA.get_medal. ToString("n0");
		UILabel_PoHaMe[5].text = "0";
		UILabel_EXP.text =  PLAY_DATA.get_exp.ToString();
		UILabel_SCORE.text =  "0";
		
		GOJ_NextButton.SetActive(false);
		GOJ_RightPannel.SetActive(false);

		// 포스팅 기능 UI 초기화
		NGUITools.SetActive(objPostMenu, false);

		Debug.Log("PLAY_DATA.clear_rank : " + PLAY_DATA.clear_rank);
		// Ranks run 1 (F) to 8 (SS); all share height 272 and differ in width to fit each glyph.
		// Any other value leaves the sprite as the scene set it.
		if(PLAY_DATA.clear_rank == 8){
			UISprite_Rank.spriteName = "SS";
			UISprite_Rank.width = 441;
			UISprite_Rank.height = 272;
		}
		if(PLAY_DATA.clear_rank == 7){
			UISprite_Rank.spriteName = "s";
			UISprite_Rank.width = 255;
			UISprite_Rank.height = 272;
		}
		if(PLAY_DATA.clear_rank == 6){
			UISprite_Rank.spriteName = "a";
			UISprite_Rank.width = 274;
			UISprite_Rank.height = 272;
		}
		if(PLAY_DATA.clear_rank == 5){
			UISprite_Rank.spriteName = "b";
			UISprite_Rank.width = 274;
			UISprite_Rank.height = 272;
		}
		if(PLAY_DATA.clear_rank == 4){
			UISprite_Rank.spriteName = "c";
			UISprite_Rank.width = 266;
			UISprite_Rank.height = 272;
		}
		if(PLAY_DATA.clear_rank == 3){
			UISprite_Rank.spriteName = "d";
			UISprite_Rank.width = 285;
			UISprite_Rank.height = 272;
		}
		if(PLAY_DATA.clear_rank == 2){
			UISprite_Rank.spriteName = "e";
			UISprite_Rank.width = 255;
			UISprite_Rank.height = 272;
		}
		if(PLAY_DATA.clear_rank == 1){
			UISprite_Rank.spriteName = "f";
			UISprite_Rank.width = 253;
			UISprite_Rank.height = 272;
		}
	}
	//랭크가 뜨는 부분에서 쳐지는 화면 연출.
	IEnumerator Ani_RankFlare()
	{
		Color col;
		col.a = 1.0f;
		col.r = 1.0f;
		col.g = 1.0f;
		col.b = 1.0f;

		UIAlpha_NextFlare.alpha = 0;
		
		yield return new WaitForSeconds(0.7f);
		Ani_RankFlare_N = 1;
		UIAlpha_Rank.alpha = Ani_RankFlare_N;
		// The loop sets the alpha before it subtracts, so the last alpha shown is about 0.125.
		// That takes about 36 steps of roughly 1/60 s, a little over half a second.
		while(Ani_RankFlare_N > 0.1100f)
		{
			yield return new WaitForSeconds(0.01666f);	
			UIAlpha_Rank.alpha = Ani_RankFlare_N;
			Ani_RankFlare_N = Ani_RankFlare_N - 0.025f;
		}
		
		GOJ_NextButton.SetActive(true);
		GOJ_RightPannel.SetActive(true);

		Ani_NextButto_N = 1;

		// The second flare runs only after the rank fade, which is why the next button and right
		// panel appear at the same moment.
		while(Ani_NextButto_N > 0.1100f)
		{
			yield return new WaitForSeconds(0.01666f);	
			UIAlpha_NextFlare.alpha = Ani_NextButto_N;
			
			// For S and SS the blue channel rises as 1 - N. The panel starts yellow (1,1,0) at N=1
			// and moves toward near white, about (1,1,0.875).
			if(PLAY_DATA.clear_rank == 8 || PLAY_DATA.clear_rank == 7){
				col.b = 1.0f - Ani_NextButto_N;
				UISprite_RankBackPannel.color = col;
			}
			
			Ani_NextButto_N = Ani_NextButto_N - 0.025f;
		}
		
		
		
	}

	//숫자가 + 되는 연출.
	IEnumerator Ani_NumberPlus()
	{
		yield return new WaitForSeconds(0.8f);	
		// Each step adds 0.025, so it takes about 40 frames to reach 1.
		while(NumberBaesu < 1)
		{
			yield return new WaitForSeconds(0.01666f);	
			
			UILabel_Judgement[0].text = (PLAY_DATA.perfect * NumberBaesu).ToString ("n0");
			UILabel_Judgement[1].text = (PLAY_DATA.perfect2 * NumberBaesu).ToString ("n0");
			UILabel_Judgement[2].text = (PLAY_DATA.good * NumberBaesu).ToString ("n0");
			UILabel_Judgement[3].text = (PLAY_DATA.bad * NumberBaesu).ToString ("n0");
			UILabel_Judgement[4].text = (PLAY_DATA.miss * NumberBaesu).ToString ("n0");
			UILabel_Judgement[5].text = (PLAY_DATA.maxcombo * NumberBaesu).ToString ("n0");
			// The shown score is score plus get_score, padded to seven digits: 12345 becomes
			// "0012345".
			UILabel_SCORE.text = ((PLAY_DATA.score + PLAY_DATA.get_score) * NumberBaesu).ToString ("0000000");
			
			NumberBaesu = NumberBaesu + 0.02500f;
		}
		
		// Float steps can stop the loop just short of or past 1. Forcing 1 and redrawing makes the
		// final labels show the exact totals.
		if(NumberBaesu >= 1){
			NumberBaesu = 1;
			UILabel_Judgement[0].text = (PLAY_DATA.perfect * NumberBaesu).ToString ("n0");
			UILabel_Judgement[1].text = (PLAY_DATA.perfect2 * NumberBaesu).ToString ("n0");
			UILabel_Judgement[2].text = (PLAY_DATA.good * NumberBaesu).ToString ("n0");
			UILabel_Judgement[3].text = (PLAY_DATA.bad * NumberBaesu).ToString ("n0");
			UILabel_Judgement[4].text = (PLAY_DATA.miss * NumberBaesu).ToString ("n0");
			UILabel_Judgement[5].text = (PLAY_DATA.maxcombo * NumberBaesu).ToString ("n0");
			UILabel_SCORE.text = ((PLAY_DATA.score + PLAY_DATA.get_score) * NumberBaesu).ToString ("0000000");
		}
	}
	// 퍼펙트 표시 색상 배열 초기화
	void Start () {
		// Eight colors, white then a rainbow, that Update steps through one per frame on
		// sprPerfect.
		colors[0] = new Color(1f, 1f, 1f);
		colors[1] = new Color(1f, 0f, 0f);
		colors[2] = new Color(1f, 0.5f, 0f);
		colors[3] = new Color(1f, 1f, 0f);
		colors[4] = new Color(0f, 1f, 0f);
		colors[5] = new Color(0f, 1f, 1f);
		colors[6] = new Color(0.7f, 0f, 1f);
		colors[7] = new Color(1f, 1f, 0.7f);
	}
	
	// 퍼펙트 색상 순환 및 점수 카운트업 처리
	void Update () {
		if(colorIndex > 7) colorIndex = 0;
		sprPerfect.color = colors[colorIndex];
		colorIndex++;

		// The count starts once ScoreCountUp sets isCountUp. The step is clamped with Math.Min, so
		// the score never overshoots. On the frame after it reaches scoreMax, the else branch
		// stops the count and starts the rank and difficulty tweens.
		if(isCountUp)
		{
			if(scoreCur < scoreMax) 
				scoreCur = Math.Min(scoreCur + scoreCount, scoreMax);
			else
			{
				scoreCur = scoreMax;
				isCountUp = false;

				// Rank & Difficulty Tween
				objRankValue.GetComponent<TweenAlpha>().PlayForward();
				objRankValue.GetComponent<TweenScale>().PlayForward();

				objDifficulty.GetComponent<TweenAlpha>().PlayForward();
				objDifficulty.GetComponent<TweenPosition>().PlayForward();
			}

			lblScore.text = scoreCur.ToString("n0");
		}
	}

	// 곡 목록 이동
	public void GoToMusicList()
	{
		// Does nothing when no MainUIManager instance exists.
		if(MainUIManager.instance != null)
		{
			MainUIManager.instance.LoadPage(MainUIManager.PageID.MUSICLIST);
		}
	}

	private void ResetTweenAll()
	{
		// Tween Info Position (0, 30)
		tweenInfoPos = objInfo.GetComponentsInChildren<TweenPosition>();
		for(int i=0; i<tweenInfoPos.Length; i++)
		{
			tweenInfoPos[i].ResetToBeginning();
		}

		// Menu Tween
		objMenu.GetComponent<TweenAlpha>().ResetToBeginning();

		// Rank & Difficulty Tween
		objRankValue.GetComponent<TweenAlpha>().ResetToBeginning();
		objRankValue.GetComponent<TweenScale>().ResetToBeginning();
		objDifficulty.GetComponent<TweenAlpha>().ResetToBeginning();
		objDifficulty.GetComponent<TweenPosition>().ResetToBeginning();

		// Splash Image Tween
		objSplash.GetComponent<TweenAlpha>().ResetToBeginning();
	}

	private void PlayTweenAll()
	{
		// Tween Score
		objInfo.transform.FindChild("Score").GetComponent<TweenPosition>().PlayForward();

		// Menu Tween
		objMenu.GetComponent<TweenAlpha>().PlayForward();

		// Splash Image Tween
		objSplash.GetComponent<TweenAlpha>().PlayForward();
	}

	public void TweenInfoStart()
	{
		tweenInfoIndex = 0;
		tweenInfoPos = objInfo.GetComponentsInChildren<TweenPosition>();
		StartCoroutine(TweenInfo());
	}

	private IEnumerator TweenInfo()
	{
		// The index is raised before each play, so element 0 is not started here. PlayTweenAll
		// starts the tween on the Score child by name. The others start 0.1 s apart.
		while(tweenInfoIndex < tweenInfoPos.Length-1)
		{
			tweenInfoIndex++;
			tweenInfoPos[tweenInfoIndex].PlayForward();
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void SetResultInfo()
	{
		ResetTweenAll();

		// song_idx must be a key in dicMusicList here, because the indexer throws for a missing
		// key.
		selectedMusic = Raldavik.GAME_DATA.dicMusicList[Raldavik.PLAY_DATA.song_idx];

		System.Text.StringBuilder builder = new System.Text.StringBuilder();

		// Thumbnail
		builder.AppendFormat("{0}/{1}", selectedMusic.Index.ToString(), selectedMusic.Thumbnail);

		// 기본 이미지 추가
		texMusicThumbnail.mainTexture = PhotoManager.instance.GetDefaultMusicThumbnail();

		PhotoManager.instance.GetPhoto(builder.ToString(), texMusicThumbnail, (int)PhotoManager.TYPE.MUSIC_THUMBNAIL);

		builder.Remove(0, builder.Length);

		// Season
		int season = selectedMusic.Season;
		// A positive season picks "season<N>" (season 2 gives "season2"). Otherwise Type > 0 picks
		// the original-songs banner and anything else picks the popular-songs banner.
		if(season > 0)
		{
			builder.AppendFormat("season{0}", selectedMusic.Season);
			sprMusicSeason.spriteName = builder.ToString();
		}
		else
		{
			if(selectedMusic.Type > 0)
			{
				// 오리지널 곡
				sprMusicSeason.spriteName = "original_songs";
			}
			else
			{
				// 대인기 라인업
				sprMusicSeason.spriteName = "popular_songs";
			}
		}
		sprMusicSeason.MakePixelPerfect();

		builder.Remove(0, builder.Length);

		// Round
		int round = selectedMusic.Round;
		// Only a positive round is written, for example round 3 gives "第3期"; otherwise the label
		// keeps its previous text.
		if(round > 0)
		{
			builder.AppendFormat("第{0}期", round);
			lblMusicRound.text = builder.ToString();
		}

		// Name, Artist
		lblMusicName.text = selectedMusic.MusicName;
		lblMusicArtist.text = selectedMusic.Artist;

		// PlayTime
		builder.Remove(0, builder.Length);
		// PlayTime is in seconds: 125 gives "2:05".
		builder.AppendFormat("{0}:{1:D2}", selectedMusic.PlayTime / 60, selectedMusic.PlayTime % 60);
		lblMusicTime.text = builder.ToString();

		// Level
		sprMusicLevel.width = selectedMusic.Normal * 33;

		// The rank flare shows only for clear_rank 6 and up (A, S, SS).
		if(Raldavik.PLAY_DATA.clear_rank <6)
		{
			NGUITools.SetActive(objRankFlare, false);
		}
		else
		{
			NGUITools.SetActive(objRankFlare, true);
		}

		switch(Raldavik.PLAY_DATA.clear_rank)
		{
			case 1:		// F
			{
				sprRank.spriteName = "grade_F";
				break;
			}
			case 2:		// E
			{
				sprRank.spriteName = "grade_E";
				break;
			}
			case 3:		// D
			{
				sprRank.spriteName = "grade_D";
				break;
			}
			case 4:		// C
			{
				sprRank.spriteName = "grade_C";
				break;
			}
			case 5:		// B
			{
				sprRank.spriteName = "grade_B";
				break;
			}
			case 6:		// A
			{
				sprRank.spriteName = "grade_A";
				break;
			}
			case 7:		// S
			{
				sprRank.spriteName = "grade_S";
				break;
			}
			case 8:		// SS
			{
				sprRank.spriteName = "grade_SS";
				break;
			}
			default:
			{
				// Out-of-range ranks display as F.
				sprRank.spriteName = "grade_F";
				break;
			}
		}
		sprRank.MakePixelPerfect();

		switch(PLAY_DATA.song_difficulty)
		{
		case (int)MusicInfoScript.MusicDifficulty.NORMAL:
			UISprite_Difficulty.spriteName = "result_normal";
			sprDifficulty.spriteName = "normal_on";
			sprMusicLevel.width = selectedMusic.Normal * 33;
			break;
		case (int)MusicInfoScript.MusicDifficulty.HARD:
			UISprite_Difficulty.spriteName = "result_hard";
			sprDifficulty.spriteName = "hard_on";
			sprMusicLevel.width = selectedMusic.Hard * 33;
			break;
		case (int)MusicInfoScript.MusicDifficulty.EXPERT:
			UISprite_Difficulty.spriteName = "result_expert";
			sprDifficulty.spriteName = "expert_on";
			sprMusicLevel.width = selectedMusic.Expert * 33;
			break;
		default:
			sprDifficulty.spriteName = "normal_on";
			sprMusicLevel.width = selectedMusic.Normal * 33;
			break;
		}
		sprDifficulty.MakePixelPerfect();
		UISprite_Difficulty.MakePixelPerfect();

		// The score starts at "0" because ScoreCountUp and Update count it up later.
		lblScore.text = "0";
		lblPerfect.text = Raldavik.PLAY_DATA.perfect.ToString("n0");
		lblPerfect2.text = Raldavik.PLAY_DATA.perfect2.ToString("n0");
		lblGood.text = Raldavik.PLAY_DATA.good.ToString("n0");
		lblBad.text = Raldavik.PLAY_DATA.bad.ToString("n0");
		lblMiss.text = Raldavik.PLAY_DATA.miss.ToString("n0");
		lblMaxCombo.text = Raldavik.PLAY_DATA.maxcombo.ToString("n0");

		lblPoint.text = Raldavik.PLAY_DATA.get_point.ToString("n0");
		lblMedal.text = Raldavik.PLAY_DATA.get_medal.ToString("n0");
		lblHeart.text = Raldavik.PLAY_DATA.get_heart.ToString("n0");
		lblExp.text = Raldavik.PLAY_DATA.get_exp.ToString("n0");

		// play record
		if(GAME_DATA.dicMusicList.ContainsKey(PLAY_DATA.song_idx))
		{
			// The stored best only ever rises. A higher rank number is better (8 is SS), and score
			// is compared the same way.
			if(GAME_DATA.dicMusicList[PLAY_DATA.song_idx].myPlayRank < PLAY_DATA.clear_rank)
			{
				GAME_DATA.dicMusicList[PLAY_DATA.song_idx].myPlayRank = PLAY_DATA.clear_rank;
			}
			if(GAME_DATA.dicMusicList[PLAY_DATA.song_idx].myScore < PLAY_DATA.score)
			{
				GAME_DATA.dicMusicList[PLAY_DATA.song_idx].myScore = PLAY_DATA.score;
			}
		}

		PlayTweenAll();
	}

	public void ScoreCountUp()
	{
		TweenInfoStart();

		// The step is about 1/85 of the score, so the count takes about 85 frames. For 1,000,000
		// the step is 11,764, and frame 86 clamps to the total. A score below 85 gives a step of
		// 1; a score of 0 ends on the first frame.
		scoreMax = PLAY_DATA.score;
		scoreCount = scoreMax/85;
		if(scoreCount < 1) scoreCount = 1;
		scoreCur = 0;
		isCountUp = true;
	}

	// 메뉴 버튼 PingPong 연출
	public void MenuPingPong(GameObject obj)
	{
		TweenScale[] tweener;//타임라인 설정이 들어간 트윈이라서 이녀석을 호출하네.
		tweener = obj.GetComponents<TweenScale>();
		for(int i=0; i<tweener.Length; i++)
		{
			// Only scale tweens in group 2 run, so other TweenScale components on the same object
			// are not played.
			if(tweener[i].tweenGroup == 2)
				tweener[i].PlayForward();
		}
	}

	// 결과 자랑
	public void ClickBoast()	//Boast 버튼을 누르면 여기로 들어옴.
	{
		//스크린샷 추가.
		DebugScreenShot();
	}

	// 재시도
	public void ClickRetry()	//리트라이 버튼을 누르면 여기로 들어옴.
	{
		MainUIManager.instance.LoadPage(MainUIManager.PageID.MUSICINFO);
	}

	// 경험치 상승
	public void ClickExpUp()
	{
		// The 20 passed here matches the diamond check in ExpUpConfirm.
		PopupManager.instance.OpenPopupForPayment(GAME_DATA.dicIngameMessage[48], 1, 20, ExpUpConfirm);
	}

	private void ExpUpConfirm(int res)
	{
		// A result of 0 means confirm. With fewer than 20 diamonds an info popup opens instead of
		// the purchase request.
		if (res == 0)
		{
			if(Raldavik.GAME_DATA.diamond < 20){
				PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[125]);
			}else{
				Debug.Log("ResultScript -> ExpUpConfirm() : EXP 50% 구매 시도.");
				NetworkManager.instance.GetExp50ProItemBuy(PLAY_DATA.song_idx);
				// The button is looked up by name and stored so ExpUpConfirmCallback can hide it
				// after the server replies.
				Right_Button_EXP50 = GameObject.Find("Right_Button_EXP50");
			}
		}
	}

	private void NotEnoughDiamond(int res)
	{
		if (res == 0)
		{
			// Inside the main scene the shop's diamond page opens directly; from any other scene
			// the main scene loads first with that page.
			if(SceneManager.instance.sceneID == SceneManager.SceneID.MAIN)
			{
				MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
			}
			else
			{
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
			}
		}
	}

	//경험치 통신 완료 후 해당 연출부분으로 이동 처리.
	public void ExpUpConfirmCallback()
	{
		//실행후 사라짐.
		Debug.Log("ResultScript -> ExpUpConfirmCallback()");
		
		UILabel_EXP.text =  PLAY_DATA.get_exp.ToString();

		// Restarting Ani_RankFlare replays the rank flare and next-button flare for the raised
		// EXP.
		StartCoroutine("Ani_RankFlare");
		
		UILabel_EXP.text =  PLAY_DATA.get_exp.ToString();
		// Right_Button_EXP50 is set only in ExpUpConfirm, so this callback depends on that
		// purchase path having run first.
		Right_Button_EXP50.SetActive(false);
		// The main card gains a third of get_exp, for example 33 of 99.
		GAME_DATA.dicSpiritCardlist[GAME_DATA.main_card_id].exp += PLAY_DATA.get_exp/3;
	}

	//결과 페이지 UI 포스팅 기능 제공화면의 등장
	private void OpenPostMenu()
	{
		NGUITools.SetActive(objPostMenu, true);
	}
	
	public void ClosePostMenu()
	{
		NGUITools.SetActive(objPostMenu, false);
	}

	//포스팅 메시지.
	public void ClickWeiboPost()
	{
		// Each post sends in-game message 119 and then hides the post menu.
		NativeManager.instance.UMSocialWeiboPost(GAME_DATA.dicIngameMessage[119]);
		this.ClosePostMenu();
	}

	//포스팅 메시지.
	public void ClickWeChatPost()
	{
		NativeManager.instance.UMSocialWeChatPost(GAME_DATA.dicIngameMessage[119]);
		this.ClosePostMenu();
	}

	//스크린 샷 처리.
    public void DebugScreenShot()
    {
		// Captures the whole screen from the origin at the current resolution.
		StartCoroutine("ScreenshotEncodeJpg", new Rect(0f, 0f, Screen.width, Screen.height));
    }
	
	private IEnumerator ScreenshotEncodeJpg(Rect _rt)
	{
		// Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
		// finished frame.
		yield return new WaitForEndOfFrame();
		
		// RGB24 with no mipmaps: the texture is only read back and encoded, never drawn.
		var texture = new Texture2D((int)_rt.width,(int)_rt.height,TextureFormat.RGB24,false);
		texture.ReadPixels(_rt, 0, 0);
		texture.Apply(false, false);
		
		var fullPath = Application.persistentDataPath + "/screenshot.jpg";
		
		byte[] imageByte = texture.EncodeToJPG();
		
		// The texture is destroyed right after encoding because only the JPG bytes are kept.
		DestroyImmediate (texture);
		
		// The same fixed path is overwritten on every capture.
		System.IO.File.WriteAllBytes(fullPath,imageByte);
		
		
		Debug.Log("ScreenshotEncodePng -> Screendump saved at : " + fullPath);
		
		Debug.Log("ScreenshotEncodePng -> Done encoding and bytes ready for use. e.g. send over network, write to disk");
		
		Debug.Log("ScreenshotEncodePng -> Size: " + imageByte.Length + " bytes");
		
		NativeManager.instance.UMSocialMultiPost(GAME_DATA.dicIngameMessage[119]);
	}
}
