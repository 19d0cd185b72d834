// The shop from the side menu: its lists by category, purchases and the coupon.
using System.Linq;
using Raldavik;
using Xunit;

public class ShopTests {
	/// <summary>
	/// Formatted with the category number and the item code, this gives the path of a row; the
	/// caller appends the label or button name.
	/// </summary>
	const string Grid = "Main/objShop/objCategory{0}/Scroll View/Grid/{1}/";

	/// <summary>
	/// Read from the status bar labels, parsed with thousands separators allowed.
	/// </summary>
	static int Points(GameRun g) => SongTests.Number(g, "Main/objBase/objPoint/Label");
	static int Diamonds(GameRun g) => SongTests.Number(g, "Main/objBase/objDiamond/Label");

	// The item's buy button in its category, and the popup asking to buy it.
	static string Buy(GameRun g, int category, int item) {
		g.Run("call ShopScript.MoveCategory " + category);
		g.Run("tap " + string.Format(Grid, category, item) + "btnBuy");
		return SongTests.Label(g, "Popup/Window/Text");
	}

	[Fact]
	public void ItemsListedAndBoughtWithPointsAndDiamondsButDiamondsStayUnpaid() {
		GameRun g = Players.NewPlayer("ShShopper");
		g.Run("call SideMenuManager.ClickShop");
		Assert.Equal("Diamond 60", SongTests.Label(g, string.Format(Grid, 0, 101001) + "ItemName"));
		int points = Points(g), diamonds = Diamonds(g), notes = GAME_DATA.notesymbols;

		// The first buy pays 10 diamonds for 10000 points. The later buys are paid in points: 1000
		// for a note symbol (10000 to 9000), then 2000 (to 7000), then 5000 (to 2000).
		Assert.Equal(string.Format(GAME_DATA.dicIngameMessage[9], "Point 10000"), Buy(g, 1, 201001));
		g.Run("tap Popup/Window/OK");
		Assert.Equal(new[] { points + 10000, diamonds - 10 }, new[] { Points(g), Diamonds(g) });
		g.Run("tap Popup/Window/OK");
		Buy(g, 3, 401001);
		g.Run("tap Popup/Window/OK");
		Assert.Equal(new[] { points + 9000, notes + 1 }, new[] { Points(g), GAME_DATA.notesymbols });
		g.Run("tap Popup/Window/OK");
		Buy(g, 6, 703001);
		g.Run("tap Popup/Window/OK");
		Assert.Equal(points + 7000, Points(g));
		g.Run("tap Popup/Window/OK");
		Buy(g, 2, 301001);
		Assert.Equal(1, GAME_DATA.edit_introduce_voucher);
		g.Run("tap Popup/Window/OK");
		Assert.Equal(points + 2000, Points(g));
		// The last buy opens a spirit animation with its name label filled.
		Assert.NotEmpty(SongTests.Label(g, "Main/SpiritOpenAnimation/SPR/Label_SpiritName"));

		diamonds = Diamonds(g);
		// The diamond item is asked for and confirmed, yet after 300 frames neither the bar nor
		// GAME_DATA shows any more diamonds.
		Buy(g, 0, 101001);
		g.Run("tap Popup/Window/OK");
		g.Frames(300);
		Assert.Equal(diamonds, Diamonds(g));
		Assert.Equal(diamonds, GAME_DATA.diamond);
	}

	[Fact]
	public void TooLittleMoneyRefusesThePurchaseAndTakesNothing() {
		GameRun g = Players.NewPlayer("ShPoor");
		g.Run("call SideMenuManager.ClickShop");
		int points = Points(g), diamonds = Diamonds(g);
		// The refusal depends on a new player holding fewer than 50 diamonds.
		Assert.True(diamonds < 50);
		Buy(g, 1, 201002);
		g.Run("tap Popup/Window/OK");
		Assert.Equal(GAME_DATA.dicIngameMessage[25], SongTests.Label(g, "Popup/Window/Text"));
		g.Run("tap Popup/Window/Cancel");
		Assert.Equal(new[] { points, diamonds }, new[] { Points(g), Diamonds(g) });
		// The server record is checked as well, so nothing may have been taken there either.
		Assert.Equal(diamonds, Players.Server.Users.Values.First(u => u.nick == "ShPoor").diamond);
	}

	// A category refreshed after the server added eight items to it shows them all.
	[Fact]
	public void RefreshedCategoryShowsEightNewItems() {
		GameRun g = Players.NewPlayer("ShGrown");
		g.Run("call SideMenuManager.ClickShop");
		g.Run("call ShopScript.MoveCategory 1");
		SHOP_ITEM[] seeded = Players.Server.Shop[1];
		try {
			// Eight point items with codes 201101 to 201108 are appended to category 1 on the
			// server, item i counting i and costing i. The array is restored in finally because
			// the server is shared.
			Players.Server.Shop[1] = seeded.Concat(Enumerable.Range(1, 8).Select(i => new SHOP_ITEM { item_code = 201100 + i, item_name = "Point", money_type = 2, item_count = i, display_item_count = i, item_price = i })).ToArray();
			// The client's call times are reset before the category is opened a second time.
			NetworkManager.instance.ResetCallTimeAll();
			g.Run("call ShopScript.MoveCategory 1");
			// The last appended item, 201108 with a count of 8, must show as Point 8.
			Assert.Equal("Point 8", SongTests.Label(g, string.Format(Grid, 1, 201108) + "ItemName"));
		} finally {
			Players.Server.Shop[1] = seeded;
		}
	}

	// A wrong number and an expired coupon are refused; a good one is taken once.
	[Fact]
	public void CouponIsCheckedByTheServer() {
		GameRun g = Players.NewPlayer("ShCoupon");
		g.Run("call StatusBarScript.ClickSetting");
		// Opens the coupon field, sends the code, closes the popup and returns the text it showed.
		string Enter(string code) {
			g.Run("call GameOptionMaster.Button_Info_3");
			g.Run("type PopupMenu/objGameOption/Coupon_Input " + code);
			g.Run("call GameOptionMaster.Button_Coupon_OK");
			string shown = SongTests.Label(g, "Popup/Window/Text");
			g.Run("tap Popup/Window/OK");
			return shown;
		}
		Assert.Equal("The coupon number is not valid.", Enter("NOSUCHCODE"));
		Assert.Equal("The coupon has expired.", Enter("OLDCODE"));
		Assert.Equal(GAME_DATA.dicIngameMessage[106], Enter("SPRING2014"));
		// The same code sent a second time is refused with code 8403.
		Assert.Equal("The coupon has already been used. [8403]", Enter("SPRING2014"));
	}
}
