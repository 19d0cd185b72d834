using Raldavik;
using UnityEngine;
using Xunit;

// Clubs: made, listed, searched, joined and left through the club scene, against the server stand-in.
public class ClubTests {
	[Fact]
	public void MadeClubIsListedFoundAndJoined() {
		GameRun g = Players.NewPlayer("ClJoiner");
		string joiner = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		g = Phones.Veteran("ClMaster", ACCOUNT_DATA.user_uid);
		g.Run("call HomeScript.ClickCreateClub");
		g.Run("type Club/ClubCreat/Input_ClubName ClClub");
		g.Run("type Club/ClubCreat/Input_ClubIntro Songs at dawn");
		g.Run("call CreatController.Button_Confirm");
		g.Run("tap Popup/Window/OK");
		Phones.See(g, "Club/ClubHome/ClubMainNumber0: ClClub", "Club/ClubHome/ClubMainNumber1: Songs at dawn", "Club/ClubHome/ClubMainNumber2: 1 名");
		// the master changes the introduction
		g.Run("call ClubHome.Button_ClubIntroEdit");
		g.Run("type PopupMenu/objClubIntro/UIInput_IntroEdit Songs at dusk");
		g.Run("call ClubIntroEdit.Button_ClubIntroEdit_OK");
		Phones.See(g, "Club/ClubHome/ClubMainNumber1: Songs at dusk", "Popup/Window/Text: " + GAME_DATA.dicIngameMessage[52]);
		g.Run("tap Popup/Window/OK");
		// and gives the club his one medal
		g.Run("call ClubUIButton.ClubDonateClick");
		g.Run("call ClubMedalDonateButton.MedalDonateConfirm");
		Phones.See(g, "Club/ClubHome/ClubMainNumber4: 1", "Popup/Window/Text: " + GAME_DATA.dicIngameMessage[54]);
		Assert.Equal(0, GAME_DATA.medal);
		// a club photo uploaded ends with the notice that it is saved, not with the upload asked again
		g.Run("tap Popup/Window/OK");
		g.Run("call ClubHome.PhotoUpLoadCompleted ClClub.jpg");
		Phones.See(g, "Popup/Window/Text: " + GAME_DATA.dicIngameMessage[16]);

		Phones.Again(g, joiner);
		g.Run("call HomeScript.ClickRegisterClub");
		// a club searched from the official listing is shown in its row
		Phones.See(g, "objScrollView/0/T2_Label_ClubName: Official Singers");
		g.Run("type Club/ClubJoin/ClubSearchInput ClClub");
		g.Run("call ClubUIManager.Button_ClubSearch");
		Phones.See(g, "objScrollView/0/T1_Label_ClubName: ClClub");
		g.Run("call ClubSubJoinMenuTap.Click_ClubTap_JoinCommon");
		Phones.See(g, "/T1_Label_ClubName: ClClub");
		g.Run("type Club/ClubJoin/ClubSearchInput ClClub");
		g.Run("call ClubUIManager.Button_ClubSearch");
		Phones.See(g, "objScrollView/0/T1_Label_ClubName: ClClub");
		Assert.DoesNotContain("objScrollView/1/", g.Screen());
		g.Run("call JoinCellList.Button_GuildJoin");
		g.Run("tap Popup/Window/OK");
		Phones.See(g, "Club/ClubHome/ClubMainNumber0: ClClub", "Club/ClubHome/ClubMainNumber2: 2 名");
		g.Run("call ClubSubMenuTap.Click_ClubTap_Member");
		Phones.See(g, "Club/UserList/objScrollView/0/Label_UserName: [ff3480]ClMaster", "Club/UserList/objScrollView/1/Label_UserName: [ff3480]ClJoiner");
	}

	[Fact]
	public void TakenClubNameIsRefused() {
		Players.NewPlayer("ClFriend");
		GameRun g = Phones.Veteran("ClNamer", ACCOUNT_DATA.user_uid);
		g.Run("call HomeScript.ClickCreateClub");
		g.Run("type Club/ClubCreat/Input_ClubName Night Owls");
		g.Run("call CreatController.Button_Confirm");
		Phones.See(g, "Popup/Window/Text: That club name is already taken.");
		Assert.Equal(ClubUIManager.PageID.CREATE, ClubUIManager.instance.GetCurPageID());
		Assert.Equal(0, GAME_DATA.club_id);
	}

	// A club that asks its master's approval: the request waits, and the player is no member yet.
	[Fact]
	public void JoinOfApprovalClubWaits() {
		GameRun g = Players.NewPlayer("ClAsker");
		g.Run("call HomeScript.ClickRegisterClub");
		g.Run("call ClubSubJoinMenuTap.Click_ClubTap_JoinCommon");
		g.Run("type Club/ClubJoin/ClubSearchInput Night Owls");
		g.Run("call ClubUIManager.Button_ClubSearch");
		Phones.See(g, "objScrollView/0/T1_Label_ClubName: Night Owls");
		g.Run("call JoinCellList.Button_GuildJoin");
		g.Run("tap Popup/Window/OK");
		Phones.See(g, "Popup/Window/Text: " + GAME_DATA.dicIngameMessage[41]);
		Assert.Equal(0L, GAME_DATA.club_id);
		Assert.Equal(0L, Players.Server.Users[ACCOUNT_DATA.user_uid].club);
	}

	// The official club lets anyone in; who leaves a club cannot join one again the same day.
	[Fact]
	public void LeaverOfOfficialClubWaitsToRejoin() {
		GameRun g = Players.NewPlayer("ClLeaver");
		g.Run("call HomeScript.ClickRegisterClub");
		Phones.See(g, "objScrollView/0/T2_Label_ClubName: Official Singers");
		g.Run("call JoinCellList.Button_GuildJoin");
		g.Run("tap Popup/Window/OK");
		Phones.See(g, "Club/ClubHome/ClubMainNumber0: Official Singers");
		g.Run("call StatusBarScript.ClickHome");
		g.Run("call HomeScript.ClickProfileInTab");
		g.Run("call ProfileScript.ClickExitClub");
		g.Run("tap Popup/Window/OK");
		g.Until(() => GAME_DATA.club_id == 0, "left the club");
		g.Run("call StatusBarScript.ClickHome");
		g.Run("call HomeScript.ClickRegisterClub");
		Phones.See(g, "objScrollView/0/T2_Label_ClubName: Official Singers");
		g.Run("call JoinCellList.Button_GuildJoin");
		Phones.See(g, "Popup/Window/Text: " + GAME_DATA.dicIngameMessage[60].Split('{')[0]);
		Assert.Equal(0, GAME_DATA.club_id);
	}

	// An official club of 22 members: its second page comes through the official list too, and a row
	// scrolled from the previous-page cell to a member takes touches again.
	[Fact]
	public void OfficialClubMemberListPages() {
		GameRun g = Players.NewPlayer("ClPaged");
		var club = new GameServer.Club { id = 17000000, name = "Fan Officials", gm = 1, join_type = 1 };
		var fans = Enumerable.Range(1, 21).Select(i => new GameServer.User { uid = 17000000 + i, nick = "ClFan" + i, gender = 1, birth = 19900101,
			areano = 1, cons = 1, blood = "A", club = club.id }).ToList();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		try {
			fans.ForEach(u => { Players.Server.Users[u.uid] = u; club.members.Add(u.uid); });
			Players.Server.W.clubs.Add(club);
			g.Run("call HomeScript.ClickRegisterClub");
			Phones.See(g, "objScrollView/1/T2_Label_ClubName: Fan Officials");
			g.Run("call Club/ClubJoin/JoinList/objScrollView/1/JoinCellList.Button_GuildJoin");
			g.Run("tap Popup/Window/OK");
			g.Run("call ClubSubMenuTap.Click_ClubTap_Member");
			Phones.See(g, "Club/UserList/objScrollView/0/Label_UserName: [25a5ff]ClFan1");
			Console.SetOut(TextWriter.Synchronized(log));
			g.Run("call ClubMemberListButton.MemberListNextClick");
			Console.SetOut(console);
			Assert.Contains("200 club_gm_club_member_list", log.ToString());
			Assert.DoesNotContain("200 club_member_list", log.ToString());
			// row 0 is the previous-page cell; scrolled down, its row shows a member
			UIScrollView2 view = ClubMemberListMaster.instance.objScrollView.GetComponent<UIScrollView2>();
			GameObject first = view.transform.Find("0").gameObject;
			view.MoveRelative(new Vector3(0f, 300f, 0f));
			Assert.Equal("8", first.name);
			Assert.True(first.GetComponent<ClubMemberListCell>().boxCollider.enabled);
		} finally {
			Console.SetOut(console);
			Players.Server.W.clubs.Remove(club);
			fans.ForEach(u => Players.Server.Users.Remove(u.uid));
		}
	}
}

// The phones and players of the club, rank, spirit and vote tests.
static class Phones {
	// The game started again on the phone whose data folder is dir: its kept account logs in.
	public static GameRun Again(GameRun g, string dir) {
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Players.Restart(g);
		g.Run("tap Title/objTouchScreen");
		Players.Home(g);
		return g;
	}

	// A new player whose account the server has brought to what making a club asks (HomeScript.ClickCreateClub):
	// level 5, five friends (the four seeded players and friend) and 100 diamonds; and a medal won.
	public static GameRun Veteran(string nick, long friend) {
		GameRun g = new GameRun();
		Players.Guest(g);
		Players.Profile(g, nick);
		g.Run("call NewProfileScript.ClickOK");
		var u = Players.Server.Users[ACCOUNT_DATA.user_uid];
		u.exp = 1000;
		u.diamond = 100;
		u.medal = 1;
		u.friends.AddRange(new[] { 1001L, 1002, 1003, 1004, friend });
		g.Run("tap Popup/Window/OK");
		Players.Home(g);
		return g;
	}

	// Frames pass until the screen shows every part.
	public static void See(GameRun g, params string[] parts) {
		g.Until(() => parts.All(g.Screen().Contains), string.Join(" | ", parts));
	}
}
