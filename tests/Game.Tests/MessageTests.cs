/*
 * Two players made at the same location trade a heart and a chat message. The run is then
 * restarted on the receiver's data folder to check what arrived: the new-message flag, the chat
 * line, the gift post that adds note symbols, and the chat deleted afterwards. Two shorter tests
 * send into a conversation saved while empty, and use a coupon's post once before asking for it
 * again by its id.
 */
using Raldavik;
using Xunit;

// Messages: what one player sends reaches another player's chat and postbox.
public class MessageTests : IDisposable {
	/// <summary>
	/// xUnit disposes each test's instance after its test, so clearing the location here keeps one
	/// test's location from reaching the next.
	/// </summary>
	public void Dispose() { Environment.SetEnvironmentVariable("GAME_LOCATION", null); }

	[Fact]
	public void MessageAndHeartReachTheReceiversChatAndPostbox() {
		GameRun g = Neighbours.Player("MeMsgB", "20.0,20.0");
		// B's data folder is kept so that the run can later be pointed back at B's phone.
		string phoneB = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		Neighbours.Player("MeMsgA", "20.0,20.0");
		// The exp is set on the server record of the account now logged in, which is A.
		Players.Server.Users[ACCOUNT_DATA.user_uid].exp = 300; // level 3, which sending a heart needs
		g.Run("call HomeScript.ClickProfileInTab"); // the own profile brings the level to the phone
		g.Run("back");
		Neighbours.Visit(g, "MeMsgB");
		g.Run("call ProfileScript.ClickHeart");
		g.Run("tap Popup/Window/OK");
		g.Run("call ProfileScript.ClickMessage");
		g.Until(() => ChatContentsListScript.instance?.GetProfile() != null, "conversation with MeMsgB");
		g.Run("call ChatContentsListScript.SendChatMessage Hello B, from A");
		Assert.Contains("lblMyMessage: Hello B, from A", g.Screen());

		// The data folder is pointed back at B before the restart, so the restarted game reaches
		// MeMsgB's home screen.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", phoneB);
		Players.Restart(g);
		g.Run("tap Title/objTouchScreen");
		Players.Home(g);
		Assert.True(GAME_DATA.isNewMessage);
		g.Run("call SideMenuManager.ClickMessage");
		Neighbours.See(g, "lblUserNickname: MeMsgA");
		g.Run("call ChatListObjectScript.ClickChatting");
		Assert.Contains("lblYourMessage: Hello B, from A", g.Screen());

		g.Run("call MessageUIManager.LoadPage POSTBOX");
		Assert.Contains("MeMsgA[-][000000] sent you a gift", g.Screen());
		int notes = GAME_DATA.notesymbols;
		g.Run("call PostboxListObjectScript.ClickUse");
		// Using the heart's gift adds 5 note symbols and leaves the postbox empty.
		Assert.Equal(notes + 5, GAME_DATA.notesymbols);
		Assert.Empty(GAME_DATA.listPostboxList);

		g.Run("tap Popup/Window/OK");
		g.Run("call MessageUIManager.LoadPage CHATLIST");
		// The only chat box is deleted and the list reloaded, so no row with A's nickname may
		// remain.
		g.Run("call ChatListObjectScript.ClickDeleteChatBox");
		g.Run("call MessageUIManager.LoadPage CHATLIST");
		Assert.DoesNotContain("MeMsgA", g.Screen());
	}

	// A conversation saved while empty takes a new message and opens again.
	[Fact]
	public void EmptySavedConversationTakesAMessage() {
		GameRun g = Players.NewPlayer("MeSaver");
		g.Run("call RecommendedUsersScript.ClickRUI");
		g.Run("call ProfileScript.ClickMessage");
		g.Until(() => ChatContentsListScript.instance?.GetProfile() != null, "conversation");
		// The conversation is saved while it has no messages, and the message sent after that must
		// show when the chat is reopened.
		g.Run("call ChatContentsListScript.SaveChatMessageAll");
		g.Run("call ChatContentsListScript.SendChatMessage Saved and sent");
		g.Run("call SideMenuManager.ClickMessage");
		g.Run("call ChatListObjectScript.ClickChatting");
		Neighbours.See(g, "lblMyMessage: Saved and sent");
	}

	// A post is received once: asked again, the server refuses it (6001) and gives nothing more.
	[Fact]
	public void APostIsReceivedOnce() {
		GameRun g = Players.NewPlayer("MePost");
		g.Run("call StatusBarScript.ClickSetting");
		g.Run("call GameOptionMaster.Button_Info_3");
		g.Run("type PopupMenu/objGameOption/Coupon_Input SPRING2014");
		g.Run("call GameOptionMaster.Button_Coupon_OK");
		g.Run("tap Popup/Window/OK");
		g.Run("call SideMenuManager.ClickMessage");
		g.Run("call MessageUIManager.LoadPage POSTBOX");
		// The coupon put exactly one post in the postbox, and its id is kept so the same post can
		// be asked for again directly.
		long post = GAME_DATA.listPostboxList.Single().post_id;
		int diamond = GAME_DATA.diamond;
		g.Run("call PostboxListObjectScript.ClickUse");
		g.Run("tap Popup/Window/OK");
		Assert.Equal(diamond + 50, GAME_DATA.diamond);
		g.Run("call PostboxListScript.ClickPostboxUse " + post);
		Assert.EndsWith("[6001]", PopupManager.instance.lblText.text);
		Assert.Equal(diamond + 50, GAME_DATA.diamond);
	}
}
