/*
 * Drives a new player's home vote popup by script calls and reads vote counts from the screen
 * dump. Each test uses a fresh player.
 */
using Raldavik;
using Xunit;

// Singer vote: the vote popup of the home screen lists the singers with their votes; the first
// vote is free, each further one costs 20 diamonds.
public class VoteTests {
	/// <summary>
	/// Returns the text after ': ' on the slot's label line; Single fails the test if that line is
	/// missing or repeated.
	/// </summary>
	static string Votes(GameRun g, int slot) => g.Screen().Split('\n').Single(l => l.StartsWith("PopupMenu/objSingerVote/" + slot + "/Label: ")).Split(": ")[1].Trim();

	static GameRun Voter(string nick) {
		GameRun g = Players.NewPlayer(nick);
		g.Run("call HomeScript.ClickVoteSinger");
		// Waiting for a singer name makes sure the list is built before any vote.
		Phones.See(g, "PopupMenu/objSingerVote/1/Singer'sName: Zhou Ming");
		return g;
	}

	static void Vote(GameRun g, int slot) {
		g.Run("call SingerVoteScript.SelectVoteSinger " + slot);
		g.Run("call SingerVoteScript.ClickVote");
	}

	[Fact]
	public void FirstVoteCountsForTheSingerAndIsFree() {
		GameRun g = Voter("VoVoter");
		int before = int.Parse(Votes(g, 1)), diamonds = GAME_DATA.diamond;
		Vote(g, 1);
		Phones.See(g, "Popup/Window/Text: " + GAME_DATA.dicIngameMessage[42], "PopupMenu/objSingerVote/1/Label: " + (before + 1));
		Assert.Equal(diamonds, GAME_DATA.diamond);
	}

	[Fact]
	public void FurtherVotePaysTwentyDiamondsAndIsRefusedWithoutThem() {
		GameRun g = Voter("VoVoter2");
		Vote(g, 0);
		g.Run("tap Popup/Window/OK");
		int before = int.Parse(Votes(g, 0)), diamonds = GAME_DATA.diamond;
		Vote(g, 0);
		// A paid vote first asks for confirmation with its price, and the count changes only after
		// OK.
		Phones.See(g, "Popup/Window/payment/lblPrice: 20");
		g.Run("tap Popup/Window/OK");
		Phones.See(g, "PopupMenu/objSingerVote/0/Label: " + (before + 1));
		Assert.Equal(diamonds - 20, GAME_DATA.diamond);
		g.Run("tap Popup/Window/OK");
		// fewer than 20 diamonds are left: the vote is refused
		Assert.True(GAME_DATA.diamond < 20);
		Vote(g, 0);
		g.Run("tap Popup/Window/OK");
		Phones.See(g, "Popup/Window/Text: " + GAME_DATA.dicIngameMessage[25]);
		Assert.Equal(before + 1, int.Parse(Votes(g, 0)));
		// Checking the server balance too shows the refused vote charged nothing there.
		Assert.Equal(diamonds - 20, Players.Server.Users[ACCOUNT_DATA.user_uid].diamond);
	}
}
