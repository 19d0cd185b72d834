/*
 * Drives a new player's game through script calls and taps, then checks the screen and GAME_DATA.
 * The first test must keep its order: buying adds a second card, which is made main so the first
 * card can be sold. The second test checks that selling the main card is refused.
 */
using Raldavik;
using Xunit;

// Spirit cards: the card list of the spirit scene, a card bought in the shop and opened, the main
// card and the resale.
public class SpiritTests {
	/// <summary>
	/// Goes home first so the slide to the card list always starts from the same screen.
	/// </summary>
	static void Spirits(GameRun g) {
		g.Run("call StatusBarScript.ClickHome");
		g.Run("call HomeScript.Button_Slide_SpiritChange");
	}

	[Fact]
	public void BoughtCardIsOpenedListedMadeMainAndTheOldOneResold() {
		GameRun g = Players.NewPlayer("SpCards");
		Spirits(g);
		// A new player owns one card, so row 0 is waited for and row 1 must be absent.
		Phones.See(g, "objScrollView/0/Label_SpiritName");
		Assert.DoesNotContain("objScrollView/1/", g.Screen());
		long first = GAME_DATA.main_card_id;
		int points = GAME_DATA.point;
		g.Run("call SpiritUIManager.Button_SpiritBuy");
		g.Run("call ShopScript.ClickShopItem Main/objShop/objCategory2/Scroll View/Grid/301001");
		g.Run("tap Popup/Window/OK");
		// the opening shows the new card, paid with its 5000 points
		Phones.See(g, "Main/SpiritOpenAnimation/SPR/Label_SpiritName: ");
		string name = GAME_DATA.listSpiritCardInfo[(int)GAME_DATA.listMyCardIndex.Last() - 1].name;
		Phones.See(g, "Main/SpiritOpenAnimation/SPR/Label_SpiritName: " + name);
		Assert.Equal(points - 5000, GAME_DATA.point);

		Spirits(g);
		Phones.See(g, "objScrollView/1/Label_SpiritName: " + name);
		// With two cards owned, index 1 is the bought card, the same one the name above came from.
		long bought = GAME_DATA.listMyCardIndex[1];
		g.Run("call SpiritCellListMaster.SetSelectedIDX " + bought);
		g.Run("call SpiritUIManager.Button_SpiritUse");
		g.Run("tap Popup/Window/OK");
		g.Until(() => GAME_DATA.main_card_id == bought, "main card");
		g.Run("tap Popup/Window/OK");
		// the old card sells for its grade's points
		int price = GAME_DATA.listCardReselling[GAME_DATA.dicSpiritCardlist[first].grade - 1].point;
		g.Run("call SpiritCellListMaster.SetSelectedIDX " + first);
		g.Run("call SpiritUIManager.Button_SpiritDecomp");
		g.Run("tap Popup/Window/OK");
		Phones.See(g, "objScrollView/0/Label_SpiritName: " + name, "Spirit/objBase/objPoint/Label: " + (points - 5000 + price).ToString("N0"));
		Assert.DoesNotContain("objScrollView/1/", g.Screen());
	}

	[Fact]
	public void MainCardIsNotSold() {
		GameRun g = Players.NewPlayer("SpKeeper");
		Spirits(g);
		Phones.See(g, "objScrollView/0/Label_SpiritName");
		g.Run("call SpiritCellListMaster.SetSelectedIDX " + GAME_DATA.main_card_id);
		g.Run("call SpiritUIManager.Button_SpiritDecomp");
		Phones.See(g, "Popup/Window/Text: " + GAME_DATA.dicIngameMessage[76]);
		g.Run("tap Popup/Window/OK");
		Assert.True(GAME_DATA.dicSpiritCardlist.ContainsKey(GAME_DATA.main_card_id));
		Assert.Single(Players.Server.Users[ACCOUNT_DATA.user_uid].cards);
	}
}
