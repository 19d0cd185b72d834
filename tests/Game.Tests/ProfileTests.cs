/*
 * A new player's profile is edited through the edit popups, with change vouchers and exp first
 * written into the server record. A second photo slot is then bought and filled from a JPEG file
 * passed to the native crop callback, and a heart goes to a recommended user. Another test makes
 * the server answer the photo upload with an empty body and checks the failure popup. A third
 * shows that a fresh player is sent to the shop when it has no voucher, and cannot send a heart.
 * The failure settings on the shared server are put back in finally.
 */
using Raldavik;
using Xunit;

// Profiles: the own profile edited, a photo slot bought and filled, a heart sent to another,
// whose profile shows only his own photo slot.
public class ProfileTests {
	[Fact]
	public void OwnProfileEditedSlotBoughtPhotoSetAndHeartSent() {
		GameRun g = Players.NewPlayer("PrProf");
		// This is the server's record of the logged-in account, and its inventory and exp are set
		// before the profile is opened so that the requests that follow see them.
		var me = Players.Server.Users[ACCOUNT_DATA.user_uid];
		// Bought before: one change voucher each; played before: level 3, which sending a heart needs.
		me.inv[701001] = me.inv[702001] = me.inv[703001] = 1;
		me.exp = 300;
		g.Run("call HomeScript.ClickProfileInTab");
		g.Run("call ProfileScript.ClickEditProfile");
		g.Run("call ProfileEditScript.ClickEditNickname");
		g.Run("type PopupMenu/objProfileEdit/objEditNickname/inputNickname PrRenamed");
		g.Run("call ProfileEditScript.ClickNicknameOK");
		g.Run("tap Popup/Window/OK");
		g.Run("call ProfileEditScript.ClickEditBirthday");
		foreach(string pick in new[] { "year 1990", "month 12", "day 25", "blood AB" }) g.Run("call ProfileEditScript.SelectPopupLabel " + pick);
		g.Run("call ProfileEditScript.ClickBirthOK");
		g.Run("tap Popup/Window/OK");
		g.Run("call ProfileEditScript.ClickEditInroduce");
		g.Run("type PopupMenu/objProfileEdit/objEditIntroduce/uiInput Hello from me");
		g.Run("call ProfileEditScript.ClickIntroduceOK");
		g.Run("tap Popup/Window/OK");
		g.Run("call ProfileEditScript.ClickMenuClose");
		Assert.Equal("PrRenamed", ProfileScript.instance.lblNick.text);
		Assert.Equal("Hello from me", ProfileScript.instance.lblIntro.text);
		// The birth date is kept as yyyymmdd, so year 1990, month 12 and day 25 become 19901225.
		Assert.Equal((19901225, "AB", 12), (GAME_DATA.birth, GAME_DATA.blood_type, GAME_DATA.constellation));

		int diamond = GAME_DATA.diamond;
		g.Run("call ProfileScript.ClickPhotoSlotBuy");
		// The first OK confirms the purchase and the second closes its result; the slot count must
		// then be 2 and the price 10 diamonds.
		g.Run("tap Popup/Window/OK");
		g.Run("tap Popup/Window/OK");
		Assert.Equal((2, diamond - 10), (GAME_DATA.photo_slot_count, GAME_DATA.diamond));
		string picked = Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR"), "picked.jpg");
		byte[] jpg = { 0xFF, 0xD8, 0xFF, 0xC0, 0, 17, 8, 0, 16, 0, 16, 3 }; // a 16x16 JPEG's head
		// The photo file sits in the phone's data folder, and its path is handed to the crop
		// callback below.
		File.WriteAllBytes(picked, jpg);
		g.Run("call ProfileScript.ClickEditPhoto Main/objProfile/objGridPhoto/2");
		g.Run("tap Popup/Window/OK");
		g.Run("call NativeManager.MyPhotoCropDone_FromAndroid " + picked); // the phone's gallery gives the picked photo
		UITexture slot2 = ProfileScript.instance.objGridPhoto.transform.Find("2").GetComponent<UITexture>();
		// The slot's texture, encoded back to JPEG, must equal the bytes written to the file.
		g.Until(() => (slot2.mainTexture as UnityEngine.Texture2D)?.EncodeToJPG().SequenceEqual(jpg) == true, "picked photo in slot 2");
		// The client and the server must hold the same value for the second photo.
		Assert.Equal(me.photo2, GAME_DATA.photo2);
		g.Run("tap Popup/Window/OK");

		g.Run("back");
		string other = RecommendedUsersScript.instance.objRUI.transform.Find("Nickname").GetComponent<UILabel>().text;
		g.Run("call RecommendedUsersScript.ClickRUI");
		g.Until(() => ProfileScript.instance.lblNick.text == other, "profile of " + other);
		// A visitor sees only the first cell, because only the visited player's own slot is shown.
		Assert.Equal(new[] { true, false, false, false }, Cells());
		int popularity = int.Parse(ProfileScript.instance.lblPopularity.text), hearts = GAME_DATA.dailyHeart;
		g.Run("call ProfileScript.ClickHeart");
		g.Run("tap Popup/Window/OK");
		Assert.Equal(popularity + 1, int.Parse(ProfileScript.instance.lblPopularity.text));
		Assert.Equal(hearts - 1, GAME_DATA.dailyHeart);
		g.Run("back");
		g.Run("call HomeScript.ClickProfileInTab");
		// On the own profile all four cells show again.
		Assert.Equal(new[] { true, true, true, true }, Cells());
	}

	// The photo cells shown: a visitor sees the purchased ones, the owner all four.
	static bool[] Cells() => Enumerable.Range(0, 4).Select(i => ProfileScript.instance.objGridPhoto.transform.GetChild(i).gameObject.activeSelf).ToArray();

	// An upload answered with an empty body: the failure popup, and the screen is free again.
	[Fact]
	public void FailedPhotoUploadIsShownAndFreesTheScreen() {
		GameRun g = Players.NewPlayer("PrUpload");
		GameServer.Server s = Players.Server;
		string picked = Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR"), "picked.jpg");
		File.WriteAllBytes(picked, new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 17, 8, 0, 16, 0, 16, 3 });
		g.Run("call HomeScript.ClickProfileInTab");
		try {
			// The upload path is answered with status 200 and an empty body; both settings are
			// reset in finally because the server is shared by the tests.
			s.Fail = "photo/upload";
			s.FailStatus = 200;
			g.Run("call ProfileScript.ClickEditPhoto Main/objProfile/objGridPhoto/1");
			g.Run("tap Popup/Window/OK");
			g.Run("call NativeManager.MyPhotoCropDone_FromAndroid " + picked);
			g.Until(() => PopupManager.instance.popupWindow.activeSelf && PopupManager.instance.lblText.text == GAME_DATA.dicIngameMessage[17], "upload failure");
			// After the failure popup the touch block is hidden, so the screen takes input again.
			Assert.False(PopupManager.instance.objTouchBlock.activeSelf);
		} finally {
			s.Fail = null;
			s.FailStatus = 0;
		}
	}

	// A change needs its voucher (without one the shop is offered, and nothing is sent), and a heart
	// needs level 3.
	[Fact]
	public void EditNeedsAVoucherAndHeartNeedsLevel3() {
		GameRun g = Players.NewPlayer("PrRules");
		g.Run("call HomeScript.ClickProfileInTab");
		g.Run("call ProfileScript.ClickEditProfile");
		g.Run("call ProfileEditScript.ClickEditNickname");
		// With no voucher the nickname panel stays closed and message 35 is shown; its OK moves to
		// the shop page.
		Assert.False(ProfileEditScript.instance.objEditNickname.activeSelf);
		Assert.Equal(GAME_DATA.dicIngameMessage[35], PopupManager.instance.lblText.text);
		g.Run("tap Popup/Window/OK");
		Assert.Equal(MainUIManager.PageID.SHOP, MainUIManager.instance.GetCurPageID());

		g.Run("call MainUIManager.LoadPage HOME");
		string other = RecommendedUsersScript.instance.objRUI.transform.Find("Nickname").GetComponent<UILabel>().text;
		g.Run("call RecommendedUsersScript.ClickRUI");
		g.Until(() => ProfileScript.instance.lblNick.text == other, "profile of " + other);
		string popularity = ProfileScript.instance.lblPopularity.text;
		int hearts = GAME_DATA.dailyHeart;
		g.Run("call ProfileScript.ClickHeart");
		g.Run("tap Popup/Window/OK");
		Assert.Equal(GAME_DATA.dicIngameMessage[59], PopupManager.instance.lblText.text);
		g.Run("tap Popup/Window/OK");
		// The profile is read again, so the unchanged popularity comes from a fresh reply and not
		// from the label left on screen.
		g.Run("call ProfileScript.RefreshProfileInfo");
		Assert.Equal((popularity, hearts), (ProfileScript.instance.lblPopularity.text, GAME_DATA.dailyHeart));
	}
}
