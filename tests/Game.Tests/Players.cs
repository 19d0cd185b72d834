using System.Reflection;
using Xunit;

// A new player as a player makes one: the title, touch to start, a guest account, the new profile
// form filled and sent, then the home screen of the MAIN scene.
public static class Players {
	public static GameRun NewPlayer(string nickname) {
		GameRun g = new GameRun();
		Guest(g);
		Assert.True(Profile(g, nickname), "nickname check refused: " + nickname);
		g.Run("call NewProfileScript.ClickOK");
		g.Run("tap Popup/Window/OK");
		Home(g);
		return g;
	}

	// From the title to the new profile form of a fresh guest.
	public static void Guest(GameRun g) {
		g.Until(() => TitleManager.instance != null && TitleManager.instance.objTouchScreen.activeInHierarchy, "touch to start", 9000);
		g.Run("tap Title/objTouchScreen");
		g.Run("tap Login/objLoginMenu/objBtnGuestLogin");
		g.Run("tap Popup/Window/OK");
		g.Until(() => NewProfileScript.instance != null && NewProfileScript.instance.gameObject.activeInHierarchy, "new profile form");
	}

	// Fills the form and checks the nickname; true when the server accepted it.
	public static bool Profile(GameRun g, string nickname) {
		g.Run("type Login/objNewProfile/inputNickname " + nickname);
		g.Run("call NewProfileScript.ClickNicknameCheck");
		g.Run("call NewProfileScript.ClickGender 2");
		g.Run("call NewProfileScript.SelectPopupLabel year 1995");
		g.Run("call NewProfileScript.SelectPopupLabel month 7");
		g.Run("call NewProfileScript.SelectPopupLabel day 4");
		g.Run("call NewProfileScript.SelectPopupLabel area Beijing");
		g.Run("call NewProfileScript.SelectPopupLabel blood B");
		return LoginManager.instance.isNicknameOK;
	}

	// The server stand-in that GameRun started.
	public static GameServer.Server Server => GameRun.server;

	// The game started again (a new process) on the same phone, its data folder kept, up to touch to start.
	public static void Restart(GameRun g) {
		string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		new GameRun();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		g.Until(() => TitleManager.instance != null && TitleManager.instance.objTouchScreen.activeInHierarchy, "touch to start", 9000);
	}

	public static void Home(GameRun g) {
		g.Until(() => HomeScript.instance != null && HomeScript.instance.gameObject.activeInHierarchy, "home screen");
		// The lobby replies end with the day's notice, shown over the home screen.
		g.Until(() => PopupMenuScript.instance.GetCurMenuID() != PopupMenuScript.MenuID.NONE, "home replies and notice");
		g.Run("show");	// waits until the requests still queued have their replies
	}
}
