using UnityEngine;

/// <summary>
/// The shop's ids. PageID and TabID are the seven categories in SubMenuScript's tab order, the
/// client category that ShopScript indexes by (the server's item_cate is this + 1). MoneyTypeID
/// is a shop item's money_type, the price types that ShopItemObjectScript draws.
/// </summary>
public class ShopUIManager : MonoBehaviour {
	public enum PageID {
		SHOP_DIAMOND = 0,
		SHOP_POINT,
		SHOP_CARD,
		SHOP_NOTE,
		SHOP_PACKAGE,
		SHOP_GACHA,
		SHOP_VOUCHER,
	}

	public enum TabID {
		DIAMOND = 0,
		POINT,
		CARD,
		NOTE,
		PACKAGE,
		GACHA,
		VOUCHER,
	}

	public enum MoneyTypeID {
		CASH = 1,	// real money, no price icon
		DIAMOND = 2,
		POINT = 3,
	}
}
