using Raldavik;
using UnityEngine;
using Xunit;

// The title and data refresh, guest login and profile creation, and the options and account.
public class AccountTests {
	static string Popup(GameRun g) {
		return g.Screen().Split('\n').FirstOrDefault(l => l.StartsWith("Popup/Window/Text: "))?.Substring(19);
	}

	static void Press(GameRun g, string call, int times) {
		for(int i = 0; i < times; i++) g.Run("call GameOptionMaster." + call);
	}

	[Fact]
	public void TitleLoadsTheFourTablesAndOffersTouch() {
		GameRun g = new GameRun();
		g.Until(() => TitleManager.instance != null && TitleManager.instance.objTouchScreen.activeInHierarchy, "touch to start", 9000);
		GameServer.Server s = Players.Server;
		Assert.Equal(s.Songs.Select(m => m.MusicName), GAME_DATA.dicMusicList.Values.Select(m => m.MusicName));
		Assert.Equal(new[] { s.Sp.cards.Length, s.Sp.skills.Length, s.Sp.stars.Length },
			new[] { GAME_DATA.listSpiritCardInfo.Count, GAME_DATA.listSpiritSkillIndex.Count, GAME_DATA.listStarGrade.Count });
		Assert.Equal(4, Directory.GetFiles(Application.persistentDataPath + "/musicdata").Length);
		Assert.Contains("Title/lblGameVersion: Version " + GAME_DATA.version_display, g.Screen());
	}

	// servercheck.txt: status 1 shows its message and lets play go on; 2 shows it, keeps the title
	// and quits on OK.
	[Fact]
	public void ServerCheckNoticeGoesOnAndClosedQuits() {
		GameServer.Server s = Players.Server;
		try {
			s.CheckStatus = 1;
			s.CheckMessage = "Server notice";
			GameRun g = new GameRun();
			g.Until(() => Popup(g) == "Server notice", "notice");
			g.Run("tap Popup/Window/OK");
			Players.Restart(g);
			g.Run("tap Popup/Window/OK");
			g.Run("tap Title/objTouchScreen");
			Assert.Equal(SceneManager.SceneID.LOGIN, SceneManager.instance.GetCurSceneID());

			s.CheckStatus = 2;
			s.CheckMessage = "Server closed";
			g = new GameRun();
			g.Until(() => TitleManager.instance != null && TitleManager.instance.objTouchScreen.activeInHierarchy, "touch to start", 9000);
			Assert.Equal("Server closed", Popup(g));
			g.Run("tap Title/objTouchScreen");
			Assert.Equal(SceneManager.SceneID.TITLE, SceneManager.instance.GetCurSceneID());
			g.Run("tap Popup/Window/OK");
			Assert.True(Engine.quit);
		} finally {
			s.CheckStatus = 0;
		}
	}

	// The version file answered with a server error is asked again; a bundle list that cannot be had
	// (patching on, the stand-in serves no bundles) still leads to touch to start.
	[Fact]
	public void FailedVersionFilesStillLeadToTouch() {
		GameRun g = new GameRun();
		GameServer.Server s = Players.Server;
		try {
			s.Fail = "0000/version.txt";
			s.FailStatus = 500;
			g.Until(() => TitleManager.instance != null && TitleManager.instance.Label_JasonRefresh.text.StartsWith("VERSION FILE CHECK 100"), "failed version file");
			s.Fail = null;
			g.Until(() => TitleManager.instance.objTouchScreen.activeInHierarchy, "touch to start", 9000);

			g = new GameRun();
			SYSTEM_CONFIG.patch_enable = true;
			g.Until(() => TitleManager.instance != null && TitleManager.instance.objTouchScreen.activeInHierarchy, "touch to start with patching", 9000);
		} finally {
			s.Fail = null;
			s.FailStatus = 0;
			SYSTEM_CONFIG.patch_enable = false;
		}
	}

	[Fact]
	public void GuestProfileIsCreatedAndKeptForTheNextStart() {
		GameRun g = Players.NewPlayer("AcMina");
		Assert.Contains("Main/objHome/lblNick: AcMina", g.Screen());
		// The form's values, as the server keeps them.
		Assert.Equal((19950704, 2, 1, "B", 6), (GAME_DATA.birth, GAME_DATA.gender, GAME_DATA.areano, GAME_DATA.blood_type, GAME_DATA.constellation));
		long uid = ACCOUNT_DATA.user_uid;
		Players.Restart(g);
		g.Run("tap Title/objTouchScreen");
		Players.Home(g);
		Assert.Contains("Main/objHome/lblNick: AcMina", g.Screen());
		Assert.Equal(uid, ACCOUNT_DATA.user_uid);
	}

	// An empty name is not sent; a banned or taken one is refused with the server's message, and
	// then OK creates nothing, even after an earlier name was accepted.
	[Fact]
	public void RefusedNicknameIsNotCreated() {
		GameRun g = new GameRun();
		Players.Guest(g);
		g.Run("call NewProfileScript.ClickNicknameCheck");
		Assert.Equal(GAME_DATA.dicIngameMessage[3], Popup(g));
		g.Run("tap Popup/Window/OK");
		Assert.False(Players.Profile(g, "Acshit"));
		Assert.Equal("The nickname contains a word that cannot be used.", Popup(g));
		g.Run("tap Popup/Window/OK");
		Assert.True(Players.Profile(g, "AcFree"));
		Assert.False(Players.Profile(g, "Dawei"));
		Assert.Equal("That nickname is already taken. [2320]", Popup(g));
		g.Run("tap Popup/Window/OK");
		g.Run("call NewProfileScript.ClickOK");
		Assert.Equal(GAME_DATA.dicIngameMessage[4], Popup(g));
		Assert.Null(Players.Server.Accounts[ACCOUNT_DATA.GetSnsId()].nick);
	}

	// The options are saved on close and read back at the next start; sync stays in -100..300 ms
	// and the effects volume never above the music's.
	[Fact]
	public void OptionsAreKeptForTheNextStart() {
		GameRun g = Players.NewPlayer("AcOpt");
		g.Run("call StatusBarScript.ClickSetting");
		Press(g, "Button_SyncMinus", 6);
		Press(g, "Button_SyncPlus", 2);
		Assert.Contains("PopupMenu/objGameOption/UL_Sync: -60ms", g.Screen());
		g.Run("call GameOptionMaster.Button_VisualSetting_3");
		bool push = OPTION_DATA.PushOn;
		g.Run("call GameOptionMaster.Button_SlideBar_1");
		g.Run("call GameOptionMaster.Button_GameOptionTap_1");
		Press(g, "Button_EffectSound_Plus", 11);
		Press(g, "Button_BGM_Minis", 3);
		g.Run("call GameOptionMaster.Button_GameOptionTap_2");
		bool net = OPTION_DATA.NetImageDown;
		g.Run("call GameOptionMaster.Button_NetworkSlide");
		g.Run("call GameOptionMaster.Button_GameOptionClose");

		Players.Restart(g);
		g.Run("tap Title/objTouchScreen");
		Players.Home(g);
		Assert.Equal((-60, 1, !push, !net), (OPTION_DATA.SyncValue, OPTION_DATA.GraphicQuality, OPTION_DATA.PushOn, OPTION_DATA.NetImageDown));
		Assert.Equal(0.7f, OPTION_DATA.Volume_BGM, 3);
		Assert.Equal(0.7f, OPTION_DATA.Volume_FX, 3);
		g.Run("call StatusBarScript.ClickSetting");
		Assert.Contains("PopupMenu/objGameOption/UL_Sync: -60ms", g.Screen());
	}

	// The notice and the event asked again from the options close back into the options.
	[Fact]
	public void NoticeAndEventFromOptionsReturnToThem() {
		GameRun g = Players.NewPlayer("AcAgain");
		g.Run("call StatusBarScript.ClickSetting");
		g.Run("call GameOptionMaster.Button_GameOptionTap_3");
		g.Run("call GameOptionMaster.Button_Info_1");
		Assert.Contains("PopupMenu/objNotice/lblNoticeText: " + Players.Server.W.notices[0].content, g.Screen());
		g.Run("call PopupMenuScript.ClosePopupMenu");
		Assert.Equal(PopupMenuScript.MenuID.GAME_OPTION, PopupMenuScript.instance.GetCurMenuID());
		g.Run("call GameOptionMaster.Button_Info_4");
		Assert.Contains("PopupMenu/objEvent/lblContent: " + Players.Server.W.events[0].content, g.Screen());
		g.Run("call PopupMenuScript.ClosePopupMenu");
		Assert.Equal(PopupMenuScript.MenuID.GAME_OPTION, PopupMenuScript.instance.GetCurMenuID());
	}

	// A guest account linked to a Weibo id (the SDK's sign-in answer set by the test, as the stand-in
	// gives none): the server account moves to that id and the phone keeps it.
	[Fact]
	public void GuestAccountIsConverted() {
		GameRun g = Players.NewPlayer("AcConv");
		long uid = ACCOUNT_DATA.user_uid;
		ACCOUNT_DATA.sns_id = "Acweibo" + uid;
		g.Run("call NetworkManager.GetConvertAuthLogin");
		g.Until(() => Popup(g) == GAME_DATA.dicIngameMessage[121], "linked");
		Assert.Equal(uid, Players.Server.Accounts["Acweibo" + uid].uid);
		Assert.Equal(("Acweibo" + uid, 2), (PlayerPrefs.GetString("sns_id"), PlayerPrefs.GetInt("guest_type")));
	}

	// A withdrawn account is offered its cancel at the next start; OK cancels and logs in.
	[Fact]
	public void WithdrawalQuitsAndIsCancelledAtTheNextStart() {
		GameRun g = Players.NewPlayer("AcGone");
		g.Run("call NetworkManager.GetAuthWithdrawal");
		g.Run("tap Popup/Window/OK");
		Assert.True(Engine.quit);
		Players.Restart(g);
		g.Run("tap Title/objTouchScreen");
		g.Until(() => Popup(g) == "This account has been withdrawn.", "withdrawn");
		g.Run("tap Popup/Window/OK");
		Players.Home(g);
		Assert.Contains("Main/objHome/lblNick: AcGone", g.Screen());
	}

	// The back key at home asks before quitting: cancel stays, OK quits.
	[Fact]
	public void BackKeyAtHomeAsksBeforeQuitting() {
		GameRun g = Players.NewPlayer("AcBack");
		g.Run("back");
		Assert.Equal(GAME_DATA.dicIngameMessage[1], Popup(g));
		g.Run("tap Popup/Window/Cancel");
		Assert.False(Engine.quit);
		g.Run("back");
		g.Run("tap Popup/Window/OK");
		Assert.True(Engine.quit);
	}
}
