/*
 * Runs an options screen whose four tabs change fields of Raldavik.OPTION_DATA in place and then
 * redraw their widgets from that data. Each button handler toggles, steps or clamps one value and
 * calls the matching refresh method: SlideBarSetting, SoundSetting or NetworkSetting. The display
 * is rebuilt from the stored options each time, never tracked on its own. ChangeTap picks the
 * visible tab from NowTap, which starts at 0, so Start opens the game tab. Closing saves play
 * data, pushes the push-notification flag to the native layer and hides every popup menu through
 * PopupMenuScript.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Options screen with four tabs (game, sound, network, info); every change writes straight into
/// Raldavik.OPTION_DATA and is saved only when the screen is closed.
/// </summary>
public class GameOptionMaster : MonoBehaviour
{
	/// <summary>
	/// Tab header pieces. ChangeTap hides all eight and then shows a fixed set of four for the
	/// chosen tab, so adding a tab means touching every case.
	/// </summary>
	public GameObject[]	GO_TopTap				= new GameObject[8];
	/// <summary>
	/// One button per tab. Only the selected tab's button gets the "submenu2_on" sprite.
	/// </summary>
	public UIButton[]	UB_TopTap				= new UIButton[4];
	
	/// <summary>
	/// Selected tab, 0 to 3. ChangeTap has no default case, so any other value leaves every panel
	/// hidden.
	/// </summary>
	private int NowTap;

	public GameObject	GO_Option_Game;
	/// <summary>
	/// Toggle knobs for PushOn, SpiritDisplay, MissEffect and TouchEffect, in that order.
	/// </summary>
	public GameObject[]	GO_Option_Bar			= new GameObject[4];

	public UILabel		UL_Sync;
	/// <summary>
	/// Quality markers. SlideBarSetting shows three of these six for each quality level.
	/// </summary>
	public GameObject[]	GO_Visual_Quality		= new GameObject[6];

	public GameObject	GO_Option_Sound;
	public GameObject	GO_BGM_Button;
	public GameObject	GO_FX_Button;

	public GameObject	GO_Option_Network;
	public GameObject	GO_NetSlide;

	public GameObject	GO_Option_Info;
	public UILabel		Lavel_GameVersion;
	public GameObject	DoublePop_GameGuide;
	public UITexture	DoublePop_Texture;
	public UILabel		DoublePop_Label;

	public GameObject	Coupon_Object;
	public UIInput		Coupon_Input;
	
	public GameObject	Question_Object;

	/// <summary>
	/// Current guide page. It is kept between 1 and 7, and it is not reset when the guide closes,
	/// so reopening shows the last page viewed.
	/// </summary>
	private int			GameGuideNumber			=1;

	/// <summary>
	/// The sub-popups start hidden however they were left in the scene, and the version label is
	/// filled before the first tab is drawn.
	/// </summary>
	void Awake()
	{
		DoublePop_GameGuide.SetActive(false);
		Coupon_Object.SetActive(false);
		Question_Object.SetActive(false);
		Lavel_GameVersion.text	=Raldavik.GAME_DATA.version_display;
	}
	void Start()
	{
		ChangeTap();
		SlideBarSetting();
	}

	// Update is called once per frame
	void Update () 
	{
	}
	/// <summary>
	/// Hides all four panels and clears every tab highlight, then shows one panel with its four
	/// header pieces and highlight. The sound and network tabs also redraw their controls on each
	/// entry; for sound this reclamps the volumes and applies them to the audio managers again.
	/// </summary>
	private void ChangeTap()
	{
		GO_Option_Game.SetActive(false);
		GO_Option_Sound.SetActive(false);
		GO_Option_Network.SetActive(false);
		GO_Option_Info.SetActive(false);
		for(int i=0;i<GO_TopTap.Length;i++)
		{
			GO_TopTap[i].SetActive(false);
		}
		for(int i=0;i<UB_TopTap.Length;i++)
		{
			UB_TopTap[i].normalSprite	="submenu2_off";
		}
		switch(NowTap)
		{
		case 0:
			GO_Option_Game.SetActive(true);
			GO_TopTap[0].SetActive(true);
			GO_TopTap[3].SetActive(true);
			GO_TopTap[5].SetActive(true);
			GO_TopTap[7].SetActive(true);
			UB_TopTap[0].normalSprite	="submenu2_on";
			break;
		case 1:
			GO_Option_Sound.SetActive(true);
			GO_TopTap[1].SetActive(true);
			GO_TopTap[2].SetActive(true);
			GO_TopTap[5].SetActive(true);
			GO_TopTap[7].SetActive(true);
			UB_TopTap[1].normalSprite	="submenu2_on";
			SoundSetting();
			break;
		case 2:
			GO_Option_Network.SetActive(true);
			GO_TopTap[1].SetActive(true);
			GO_TopTap[3].SetActive(true);
			GO_TopTap[4].SetActive(true);
			GO_TopTap[7].SetActive(true);
			UB_TopTap[2].normalSprite	="submenu2_on";
			NetworkSetting();
			break;
		case 3:
			GO_Option_Info.SetActive(true);
			GO_TopTap[1].SetActive(true);
			GO_TopTap[3].SetActive(true);
			GO_TopTap[5].SetActive(true);
			GO_TopTap[6].SetActive(true);
			UB_TopTap[3].normalSprite	="submenu2_on";
			Lavel_GameVersion.text 	=Raldavik.GAME_DATA.version_display;
			break;
		}
	}
	/// <summary>
	/// Option edits live only in memory until this point, so every path that leaves the screen
	/// needs to come through here for them to persist.
	/// </summary>
	public void Button_GameOptionClose()
	{
		UtilManager.instance.SavePlayData();
		NativeManager.instance.PushSetting(Raldavik.OPTION_DATA.PushOn);
		PopupMenuScript.instance.Clear();	// 팝업메뉴 클리어
	}
	/// <summary>
	/// Redraws the game tab. Each toggle knob sits at x 369 when its flag is true and at x 286 when
	/// it is false, and the sync label reads, for example, "40ms". Quality 3, 2 or 1 shows marker
	/// sets {0,3,5}, {1,2,5} or {1,3,4}; any other value leaves all six hidden.
	/// </summary>
	private void SlideBarSetting()
	{
		int		posX	=286;
		if(Raldavik.OPTION_DATA.PushOn==true) posX	=369;
		else posX	=286;
		GO_Option_Bar[0].transform.localPosition	=new Vector3(posX,0,0);
		
		if(Raldavik.OPTION_DATA.SpiritDisplay==true) posX	=369;
		else posX	=286;
		GO_Option_Bar[1].transform.localPosition	=new Vector3(posX,0,0);
		
		if(Raldavik.OPTION_DATA.MissEffect==true) posX	=369;
		else posX	=286;
		GO_Option_Bar[2].transform.localPosition	=new Vector3(posX,0,0);
		
		if(Raldavik.OPTION_DATA.TouchEffect==true) posX	=369;
		else posX	=286;
		GO_Option_Bar[3].transform.localPosition	=new Vector3(posX,0,0);
		
		UL_Sync.text	=string.Format("{0}ms",Raldavik.OPTION_DATA.SyncValue);
		
		for(int i=0;i<GO_Visual_Quality.Length;i++)
		{
			GO_Visual_Quality[i].SetActive(false);
		}
		
		if(Raldavik.OPTION_DATA.GraphicQuality==3)
		{
			GO_Visual_Quality[0].SetActive(true);
			GO_Visual_Quality[3].SetActive(true);
			GO_Visual_Quality[5].SetActive(true);
		}
		if(Raldavik.OPTION_DATA.GraphicQuality==2)
		{
			GO_Visual_Quality[1].SetActive(true);
			GO_Visual_Quality[2].SetActive(true);
			GO_Visual_Quality[5].SetActive(true);
		}
		if(Raldavik.OPTION_DATA.GraphicQuality==1)
		{
			GO_Visual_Quality[1].SetActive(true);
			GO_Visual_Quality[3].SetActive(true);
			GO_Visual_Quality[4].SetActive(true);
		}
	}
	public void Button_GameOptionTap_0()
	{	NowTap	=0;	ChangeTap();	}
	public void Button_GameOptionTap_1()
	{	NowTap	=1;	ChangeTap();	}
	public void Button_GameOptionTap_2()
	{	NowTap	=2;	ChangeTap();	}
	public void Button_GameOptionTap_3()
	{	NowTap	=3;	ChangeTap();	}
	
	/// <summary>
	/// Each slide bar flips one flag and then redraws the whole game tab, not just its own knob.
	/// </summary>
	public void Button_SlideBar_1()
	{	Raldavik.OPTION_DATA.PushOn			=(Raldavik.OPTION_DATA.PushOn==true)? false:true;		SlideBarSetting();	}
	public void Button_SlideBar_2()
	{	Raldavik.OPTION_DATA.SpiritDisplay	=(Raldavik.OPTION_DATA.SpiritDisplay==true)? false:true;	SlideBarSetting();	}
	public void Button_SlideBar_3()
	{	Raldavik.OPTION_DATA.MissEffect		=(Raldavik.OPTION_DATA.MissEffect==true)? false:true;		SlideBarSetting();	}
	public void Button_SlideBar_4()
	{	Raldavik.OPTION_DATA.TouchEffect	=(Raldavik.OPTION_DATA.TouchEffect==true)? false:true;		SlideBarSetting();	}
	
	/// <summary>
	/// Steps by 20 and caps at 300. For example, 290 becomes 310 and is clamped to 300.
	/// </summary>
	public void Button_SyncPlus()
	{	
		Raldavik.OPTION_DATA.SyncValue+=20;	
		if(Raldavik.OPTION_DATA.SyncValue>300)	Raldavik.OPTION_DATA.SyncValue	=300;
		UL_Sync.text	=string.Format("{0}ms",Raldavik.OPTION_DATA.SyncValue);
	}
	/// <summary>
	/// The floor is -100. For example, -90 becomes -110 and is clamped to -100.
	/// </summary>
	public void Button_SyncMinus()
	{
		Raldavik.OPTION_DATA.SyncValue-=20;	
		if(Raldavik.OPTION_DATA.SyncValue<-100)	Raldavik.OPTION_DATA.SyncValue	=-100;
		UL_Sync.text	=string.Format("{0}ms",Raldavik.OPTION_DATA.SyncValue);
	}
	public void Button_VisualSetting_1()
	{	Raldavik.OPTION_DATA.GraphicQuality=3;	SlideBarSetting();	}	//HIGH
	public void Button_VisualSetting_2()
	{	Raldavik.OPTION_DATA.GraphicQuality=2;	SlideBarSetting();	}	//MID
	public void Button_VisualSetting_3()
	{	Raldavik.OPTION_DATA.GraphicQuality=1;	SlideBarSetting();	}	//LOW
	
	
	/// <summary>
	/// Clamps both volumes to 0..1, applies BGM through SceneManager and effects through
	/// SoundManager, then places each knob at x = -394 + 788*volume. So 0 gives -394, 0.5 gives 0
	/// and 1 gives 394.
	/// </summary>
	private void SoundSetting()
	{
		if(Raldavik.OPTION_DATA.Volume_BGM<0)		Raldavik.OPTION_DATA.Volume_BGM	=0;
		if(Raldavik.OPTION_DATA.Volume_BGM>1)		Raldavik.OPTION_DATA.Volume_BGM	=1;
		if(Raldavik.OPTION_DATA.Volume_FX<0)		Raldavik.OPTION_DATA.Volume_FX	=0;
		if(Raldavik.OPTION_DATA.Volume_FX>1)		Raldavik.OPTION_DATA.Volume_FX	=1;
		
		SceneManager.instance.SetVolume(Raldavik.OPTION_DATA.Volume_BGM);
		SoundManager.instance.SetVolume(Raldavik.OPTION_DATA.Volume_FX);
		
		GO_BGM_Button.transform.localPosition	=new Vector3(-394+(788*Raldavik.OPTION_DATA.Volume_BGM),0,0);
		GO_FX_Button.transform.localPosition	=new Vector3(-394+(788*Raldavik.OPTION_DATA.Volume_FX),0,0);
	}
	/// <summary>
	/// Lowering BGM pulls FX down with it, so FX stays at or below BGM. The clamp runs afterwards:
	/// with both at 0.05, both become -0.05 and are then clamped to 0.
	/// </summary>
	public void Button_BGM_Minis()
	{	Raldavik.OPTION_DATA.Volume_BGM-=0.1f;	
		if(Raldavik.OPTION_DATA.Volume_BGM<Raldavik.OPTION_DATA.Volume_FX)	Raldavik.OPTION_DATA.Volume_FX=Raldavik.OPTION_DATA.Volume_BGM;
		SoundSetting();	}
	public void Button_BGM_Plus()
	{	Raldavik.OPTION_DATA.Volume_BGM+=0.1f;	SoundSetting();	}
	public void Button_EffectSound_Minis()
	{	Raldavik.OPTION_DATA.Volume_FX-=0.1f;	SoundSetting();	}
	public void Button_EffectSound_Plus()
	{	
		Raldavik.OPTION_DATA.Volume_FX+=0.1f;	
		// This mirrors the BGM rule from the other side, by raising BGM to meet FX. At FX 1.0 both
		// become 1.1, and SoundSetting clamps both back to 1.
		if(Raldavik.OPTION_DATA.Volume_BGM<Raldavik.OPTION_DATA.Volume_FX)	Raldavik.OPTION_DATA.Volume_BGM=Raldavik.OPTION_DATA.Volume_FX;
		SoundSetting();	
	}
	
	/// <summary>
	/// The network knob sits at x 412 when NetImageDown is true and at x 328 otherwise.
	/// </summary>
	private void NetworkSetting()
	{
		int		posX	=328;
		if(Raldavik.OPTION_DATA.NetImageDown==true) posX	=412;
		GO_NetSlide.transform.localPosition	=new Vector3(posX,2,0);
	}
	public void Button_NetworkSlide()
	{	Raldavik.OPTION_DATA.NetImageDown=(Raldavik.OPTION_DATA.NetImageDown==true)? false:true;	NetworkSetting();	}
	
	/// <summary>
	/// PopupMenuScript returns to this screen when a notice or event popup that opened straight
	/// from GAME_OPTION is closed. The flags set here and in Info_4 mark the same origin in
	/// Raldavik.FLAG.
	/// </summary>
	public void Button_Info_1() {Raldavik.FLAG.NoticeFromOption=true;NetworkManager.instance.GetPopupNotice();}		//공지사항 보기
	/// <summary>
	/// Opens at whatever page was last viewed, because GameGuideNumber is kept between opens.
	/// </summary>
	public void Button_Info_2() {DoublePop_GameGuide.SetActive(true);GuideTextureDisplay();}		//게임진행방법
	public void Button_Info_3() {Coupon_Object.SetActive(true);}		//쿠폰입력
	public void Button_Info_4() {Raldavik.FLAG.EventFromOption = true;NetworkManager.instance.GetPopupEvent();}	//이벤트 보기
	public void Button_Info_5() {NetworkManager.instance.GetDailyRewardList();}		//출석체크
	public void Button_Info_6() {Question_Object.SetActive(true);}		//자주 묻는 질문
	public void Button_Info_Withdrawal(){}		//회원탈퇴
	
	public void Button_Guide_Close()	{	DoublePop_GameGuide.SetActive(false);									}
	/// <summary>
	/// Both arrows clamp instead of wrapping. Pressing left on page 1 stays on 1, and pressing
	/// right on page 7 stays on 7.
	/// </summary>
	public void Button_Guide_Left()		{	GameGuideNumber--;	if(GameGuideNumber<1)	GameGuideNumber=1;		GuideTextureDisplay();	}
	public void Button_Guide_Right()	{	GameGuideNumber++;	if(GameGuideNumber>7)	GameGuideNumber=7;		GuideTextureDisplay();	}
	/// <summary>
	/// Loads gameguide_N from Resources and labels it "N/7"; page 3, for example, shows gameguide_3
	/// with "3/7". The texture becomes null if the asset is missing or is not a Texture.
	/// </summary>
	private void GuideTextureDisplay()
	{
		string	textureAdress	=string.Empty;
		switch(GameGuideNumber)
		{
		case 1:	textureAdress	="Images/GameGuide/gameguide_1";	break;
		case 2:	textureAdress	="Images/GameGuide/gameguide_2";	break;
		case 3:	textureAdress	="Images/GameGuide/gameguide_3";	break;
		case 4:	textureAdress	="Images/GameGuide/gameguide_4";	break;
		case 5:	textureAdress	="Images/GameGuide/gameguide_5";	break;
		case 6:	textureAdress	="Images/GameGuide/gameguide_6";	break;
		case 7:	textureAdress	="Images/GameGuide/gameguide_7";	break;
		}
		DoublePop_Texture.mainTexture	=Resources.Load(textureAdress)		as Texture;
		DoublePop_Label.text			=string.Format("{0}/7",GameGuideNumber);
	}
	
	public void Button_Coupon_Close()		{Coupon_Object.SetActive(false);}
	/// <summary>
	/// Sends the typed text as it is and hides the popup straight away, without waiting for a
	/// reply.
	/// </summary>
	public void Button_Coupon_OK()			{
		Debug.Log("GameOptionMaster -> Button_Coupon_OK() -> Coupon_Input.value : "+Coupon_Input.value);
		NetworkManager.instance.GetCouponInsert(Coupon_Input.value);
		Coupon_Object.SetActive(false);
	}
	
	public void Button_Question_Close()		{Question_Object.SetActive(false);}
	public void Button_Question_Call()		{Debug.Log("Button_Question_Call");}
	public void Button_Question_EMail()		{Debug.Log("Button_Question_EMail");}
}
