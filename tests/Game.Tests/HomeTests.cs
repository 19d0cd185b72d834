using Raldavik;
using Xunit;

// The home screen after login, as the lobby replies fill it, and the popups that follow it.
public class HomeTests {
	[Fact]
	public void HomeShowsLobbyThenNoticeEventAndDailyReward() {
		GameRun g = Players.NewPlayer("HoFirst");
		GameServer.Server s = Players.Server;
		GameServer.User me = s.Accounts[ACCOUNT_DATA.GetSnsId()];
		string screen = g.Screen();
		Assert.Contains("Main/objHome/lblNick: HoFirst", screen);
		Assert.Contains("Main/objHome/lblLocal: Beijing", screen);
		Assert.Contains("Main/objBase/objPoint/Label: " + me.point.ToString("N0"), screen);
		Assert.Contains("Main/objBase/objDiamond/Label: " + me.diamond, screen);
		Assert.Contains(s.Users.Values, u => u != me && screen.Contains("Main/objRecommendedUsers/objRUI/Nickname: " + u.nick + "\n"));
		// The free songs of the day are the ones marked Today in the song table.
		Assert.Equal(s.W.free_count, GAME_DATA.listFreeSong.Count);
		Assert.Equal(GAME_DATA.listFreeSong, GAME_DATA.dicMusicList.Values.Where(m => m.Today == 1).Select(m => m.Index));

		// The notice, then on its close the event, then the daily reward list with today's reward.
		Assert.Contains("PopupMenu/objNotice/lblNoticeText: " + s.W.notices[0].content, screen);
		g.Run("call PopupMenuScript.ClosePopupMenu");
		Assert.Contains("PopupMenu/objEvent/lblContent: " + s.W.events[0].content, g.Screen());
		g.Run("call PopupMenuScript.ClosePopupMenu");
		g.Until(() => g.Screen().Contains("Popup/Window/Text: " + GAME_DATA.dicIngameMessage[130]), "today's reward");
		Assert.Equal(1, new[] { me.daily.day1, me.daily.day2, me.daily.day3, me.daily.day4, me.daily.day5, me.daily.day6, me.daily.day7 }.Count(d => d == "1"));
		g.Run("tap Popup/Window/OK");

		// A missed day of this week is bought back for 20 diamonds (none is missed on a Monday).
		if(me.daily.day1 == "0") {
			int diamond = GAME_DATA.diamond;
			g.Run("call DailyRewardMaster.Button_PayCheck_1");
			g.Run("tap Popup/Window/OK");
			Assert.Equal("1", me.daily.day1);
			Assert.Equal(diamond - 20, me.diamond);
			Assert.Contains("Main/objBase/objDiamond/Label: " + me.diamond, g.Screen());
		}
	}
}
