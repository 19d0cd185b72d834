using System.Text.RegularExpressions;
using Xunit;

// Rankings: the ranking scene's tabs, each list as the server ranks its players or clubs.
public class RankTests {
	// The rows of the shown list in row order, each its labels by name.
	static Dictionary<string, string>[] Rows(GameRun g) => g.Screen().Split('\n').Select(l => Regex.Match(l, @"objScrollView/(\d+)/(\w+): (.*)"))
		.Where(m => m.Success).GroupBy(m => int.Parse(m.Groups[1].Value)).OrderBy(r => r.Key)
		.Select(r => r.ToDictionary(m => m.Groups[2].Value, m => m.Groups[3].Value.Trim())).ToArray();

	[Fact]
	public void TotalTabRanksAllPlayersByScoreAndClubTabsRankClubs() {
		GameRun g = Players.NewPlayer("RaRanked");
		g.Run("call SideMenuManager.ClickRanking");
		var best = Players.Server.Users.Values.Where(u => u.nick != null && !u.gone).OrderByDescending(u => u.Score).ThenBy(u => u.uid).First();
		Phones.See(g, "objScrollView/0/Label_UserName: " + best.nick, "objScrollView/0/Label_Score: " + best.Score);
		var rows = Rows(g);
		Assert.Equal(Enumerable.Range(1, rows.Length), rows.Select(r => int.Parse(r["Label_Rank"])));
		var scores = rows.Select(r => long.Parse(r["Label_Score"])).ToList();
		Assert.Equal(scores.OrderByDescending(s => s), scores);
		// the player's own rank on the top bar
		Phones.See(g, "UILabel_MyRanking_Rank: " + Raldavik.GAME_DATA.gamerank);
		Assert.True(Raldavik.GAME_DATA.gamerank > 0);

		// two tab changes through the top bar: the bar stays on every rank page
		g.Run("call RankSubMenuTap.Click_ClubTap_FriendRank");
		g.Run("call RankSubMenuTap.Click_ClubTap_VsClub");
		Phones.See(g, "T4_Label_UserName: Official Singers");
		g.Run("call RankHome.LeftTopTab_2Button");
		Phones.See(g, "T4_Label_UserName: Night Owls");
		Assert.DoesNotContain("Official Singers", g.Screen());
	}
}
