using Raldavik;
using Xunit;

// Friends: a nearby user found, added, listed with the distance, a slot bought, deleted.
public class FriendTests : IDisposable {
	public void Dispose() { Environment.SetEnvironmentVariable("GAME_LOCATION", null); }

	[Fact]
	public void NearbyUserAddedListedSlotBoughtAndDeleted() {
		GameRun g = Neighbours.Player("FrB", "10.0,10.0");
		long b = ACCOUNT_DATA.user_uid;
		Neighbours.Player("FrA", "10.01,10.0"); // 1.1 km north of FrB
		Assert.Contains("1.1Km", Neighbours.Visit(g, "FrB"));
		g.Run("call ProfileScript.ClickAddFriend");
		g.Run("tap Popup/Window/OK");
		Assert.True(ProfileScript.instance.objBtnDeleteFriend.activeSelf);
		var me = Players.Server.Users[ACCOUNT_DATA.user_uid];
		me.friends.AddRange(new long[] { 1001, 1002, 1003, 1004 }); // made before: now five of five slots
		g.Run("back");
		g.Run("call SideMenuManager.ClickFriends");
		Neighbours.See(g, "0/lblUserNickname: FrB");
		Assert.Contains("0/lblUserProfile: 1.1Km", g.Screen());
		Assert.Equal(0, GAME_DATA.listFriendList[5].user_uid); // the locked slot

		int diamond = GAME_DATA.diamond;
		g.Run("call FriendListObjectScript.ClickLockSlot");
		g.Run("tap Popup/Window/OK");
		Assert.Equal((6, diamond - 5), (GAME_DATA.friends_slot_count, GAME_DATA.diamond));
		Assert.Equal(5, GAME_DATA.listFriendList.Count);
		g.Run("tap Popup/Window/OK");

		g.Run("call FriendListObjectScript.ClickFriendDelete"); // the first row, FrB
		g.Run("tap Popup/Window/OK");
		Assert.DoesNotContain("FrB", g.Screen());
		Assert.DoesNotContain(b, me.friends);
	}

	// The friend ranking lists the player with the others, with an add button: adding oneself is
	// refused (7001).
	[Fact]
	public void AddingYourselfIsRefused() {
		GameRun g = Players.NewPlayer("FrSelf");
		g.Run("call SideMenuManager.ClickRanking");
		g.Run("call RankUIManager.LoadPage FRIEND");
		Neighbours.See(g, "Label_UserName: FrSelf");
		g.Run("call RankCellList.Button_AddFriend");
		g.Run("tap Popup/Window/OK");
		Assert.Equal("You cannot add yourself as a friend.", PopupManager.instance.lblText.text); // 7001
		Assert.Empty(Players.Server.Users[ACCOUNT_DATA.user_uid].friends);
	}

	// With five friends of five slots, the server refuses a sixth (7002) even when the phone did not
	// know of them yet.
	[Fact]
	public void FullFriendListIsRefused() {
		Neighbours.Player("FrFullC", "30.0,30.0");
		long c = ACCOUNT_DATA.user_uid;
		GameRun g = Neighbours.Player("FrFullB", "30.0,30.0");
		Neighbours.Player("FrFullA", "30.0,30.0");
		var me = Players.Server.Users[ACCOUNT_DATA.user_uid];
		me.friends.AddRange(new long[] { 1001, 1002, 1003, 1004, c }); // made on another phone
		Neighbours.Visit(g, "FrFullB");
		g.Run("call ProfileScript.ClickAddFriend");
		g.Run("tap Popup/Window/OK");
		Assert.EndsWith("[7002]", PopupManager.instance.lblText.text);
		Assert.Equal(5, me.friends.Count);
		Assert.True(ProfileScript.instance.objBtnAddFriend.activeSelf);
	}

	// The row of a deleted user, which showed another friend before the list moved up, deletes the
	// deleted user.
	[Fact]
	public void DeletedUsersRowDeletesThatUser() {
		Players.NewPlayer("FrGone");
		long gone = ACCOUNT_DATA.user_uid;
		GameRun g = Players.NewPlayer("FrKeeper");
		var me = Players.Server.Users[ACCOUNT_DATA.user_uid];
		me.friends.AddRange(new long[] { 1001, 1002, gone });
		Players.Server.Users[gone].nick = null; // the user has left the game
		g.Run("call SideMenuManager.ClickFriends");
		Neighbours.See(g, "2/lblDelete: " + GAME_DATA.dicIngameMessage[63]);
		g.Run("call Message/objFriendList/objScrollView/0/FriendListObjectScript.ClickFriendDelete");
		g.Run("tap Popup/Window/OK");
		Neighbours.See(g, "1/lblDelete: " + GAME_DATA.dicIngameMessage[63]);
		g.Run("call Message/objFriendList/objScrollView/1/FriendListObjectScript.ClickFriendDelete");
		g.Run("tap Popup/Window/OK");
		Assert.Equal(new long[] { 1002 }, me.friends);
	}

	// A phone whose locale writes decimals with a comma reads the dot coordinates of others, and
	// sends its own, as the server writes them.
	[Fact]
	public void DistancesUnderACommaLocale() {
		Neighbours.Player("FrCommaB", "10.5,10.5");
		long b = ACCOUNT_DATA.user_uid;
		GameRun g = Neighbours.Player("FrCommaA", "10.51,10.5"); // 1.1 km north of FrCommaB
		Players.Server.Users[ACCOUNT_DATA.user_uid].friends.Add(b);
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		try {
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			g.Run("call SideMenuManager.ClickFriends");
			Neighbours.See(g, "0/lblUserNickname: FrCommaB");
			Assert.Contains("0/lblUserProfile: 1,1Km", g.Screen());
			g.Run("call SideMenuManager.ClickRanking");
			g.Run("call RankHome.TabChange_NEAR_2");
			Neighbours.See(g, "FrCommaB");
			Assert.Contains("1,1Km", g.Screen());
			Assert.Equal("10.51", Players.Server.Users[ACCOUNT_DATA.user_uid].lat);
		} finally {
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}
}

// The steps the profile, friend and message tests share.
static class Neighbours {
	// A player at a place of its own (GAME_LOCATION): the players of a test are each other's nearest
	// users whatever other tests made.
	public static GameRun Player(string nick, string location) {
		Environment.SetEnvironmentVariable("GAME_LOCATION", location);
		return Players.NewPlayer(nick);
	}

	// Opens a recommended user's profile from the home screen, going through the list with its arrow;
	// gives what the list showed of the user.
	public static string Visit(GameRun g, string nick) {
		for(int i = 0; i < 5 && RecommendedUsersScript.instance.objRUI.transform.Find("Nickname").GetComponent<UILabel>().text != nick; i++)
			g.Run("call RecommendedUsersScript.ClickNextRUI");
		string shown = RecommendedUsersScript.instance.objRUI.transform.Find("Profile").GetComponent<UILabel>().text;
		g.Run("call RecommendedUsersScript.ClickRUI");
		g.Until(() => ProfileScript.instance.lblNick.text == nick, "profile of " + nick);
		return shown;
	}

	public static void See(GameRun g, string text) {
		g.Until(() => g.Screen().Contains(text), text);
	}
}
