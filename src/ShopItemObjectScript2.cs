/*
 * Fills a simpler shop item cell than ShopItemObjectScript: a name with an optional count suffix,
 * an optional description, a badge, an icon and a price. The cell has no separate count label and
 * no voucher path. Both shorter SetObject overloads forward to the full one with an empty
 * description, and the first also passes count 1. The full method rebinds the buy button each time
 * so that it calls ClickShopItem on the caller's target with this cell.
 */
using UnityEngine;

public class ShopItemObjectScript2 : MonoBehaviour
{
	public GameObject objName;
	public GameObject objPrice;
	public GameObject objPriceType;
	public GameObject objDescription;
	
	public GameObject objIcon;
	public GameObject objFlag;
	
	public UIButton btnBuy;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// With count 1, the name is shown without a count suffix.
	/// </summary>
	public void SetObject(string name, int price, int price_type, string icon_name, int flag, MonoBehaviour callbackTarget)
	{
		SetObject(name, 1, price, price_type, icon_name, flag, string.Empty, callbackTarget);
	}

	public void SetObject(string name, int count, int price, int price_type, string icon_name, int flag, MonoBehaviour callbackTarget)
	{
		SetObject(name, count, price, price_type, icon_name, flag, string.Empty, callbackTarget);
	}
	
	public void SetObject(string name, int count, int price, int price_type, string icon_name, int flag, string desc, MonoBehaviour callbackTarget)
	{
		// The count is appended to the name only when it exceeds 1, so "Gem" with count 5 shows
		// "Gem 5", while 0, 1 or a negative count shows "Gem".
		if (count > 1) {
			objName.GetComponent<UILabel>().text = string.Format("{0} {1}", name, count);
		}
		else {
			objName.GetComponent<UILabel>().text = name;
		}
		
		if (!string.IsNullOrEmpty(desc)) {
			NGUITools.SetActive(objDescription, true);
			
			objDescription.GetComponent<UILabel>().text = desc;
		}
		else {
			NGUITools.SetActive(objDescription, false);
		}
	 
		// Only flags 1 to 4 show a badge here, and any other value hides it. The badge sprite is
		// not resized after its name changes.
		if (flag == 1) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "new";
		}
		else if (flag == 2) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "sale";
		}
		else if (flag == 3) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "event";
		}
		else if (flag == 4) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "hot";
		}
		else {
			NGUITools.SetActive(objFlag, false);
		}
		
		var icon = objIcon.GetComponent<UISprite>();
		icon.spriteName = icon_name;
		icon.MakePixelPerfect();
		
		// This cell has no voucher branch, so every item shows a price.
		SetPrice(price, price_type);
		
		// Clearing before adding keeps a single click handler when the cell is filled again; the
		// target needs a ClickShopItem method whose first parameter receives this cell's
		// GameObject.
		var delegateClickShopItem = new EventDelegate();
		delegateClickShopItem.Set(callbackTarget, "ClickShopItem");
		delegateClickShopItem.parameters[0].obj = gameObject;
		btnBuy.onClick.Clear();
		btnBuy.onClick.Add(delegateClickShopItem);
	}
	
	/// <summary>
	/// Any price_type other than cash, diamond or point leaves the price label and the currency
	/// sprite unchanged.
	/// </summary>
	void SetPrice(int price, int price_type)
	{
		// 1=cash, 2=gold, 3=point
		if (price_type == (int)ShopUIManager.MoneyTypeID.CASH) {
			NGUITools.SetActive(objPriceType, false);
			
			objPrice.GetComponent<UILabel>().text = string.Format("{0} 元", price);
			
			// This fixed position also overrides any x offset left by an earlier diamond or point
			// layout on this cell.
			objPrice.transform.localPosition = new Vector3(0, -275, 0);
		}
		else if (price_type == (int)ShopUIManager.MoneyTypeID.DIAMOND) {
			NGUITools.SetActive(objPriceType, true);
			
			var priceLabel = objPrice.GetComponent<UILabel>();
			priceLabel.text = price.ToString();
			
			var priceTypeSprite = objPriceType.GetComponent<UISprite>();
			priceTypeSprite.spriteName = "price_diamond";
			priceTypeSprite.MakePixelPerfect();
			
	        // Worked example: a label 50 wide and a sprite 20 wide give center_x_1 = 10, so the
	        // label goes to x 10 and the sprite to -(25 + 10 + 4) + 10 = -29, keeping a 4-unit gap
	        // between them with centred pivots.
	        priceLabel.AssumeNaturalSize();
			float width_0 = priceLabel.width;
			var local_pos_0 = objPriceType.transform.localPosition;
			float width_1 = objPriceType.GetComponent<UISprite>().width;
			var local_pos_1 = priceLabel.transform.localPosition;
			float center_x_1 = width_1 / 2.0f;
			priceLabel.transform.localPosition = new Vector3(center_x_1, local_pos_1.y, local_pos_1.z);
			objPriceType.transform.localPosition = new Vector3(- (width_0/2.0f + width_1/2.0f + 4) + center_x_1, 
					local_pos_0.y, local_pos_0.z);
		}
		else if (price_type == (int)ShopUIManager.MoneyTypeID.POINT) {
			NGUITools.SetActive(objPriceType, true);
			
			var priceLabel = objPrice.GetComponent<UILabel>();
			priceLabel.text = price.ToString();
			
			var priceTypeSprite = objPriceType.GetComponent<UISprite>();
			priceTypeSprite.spriteName = "price_point";
			priceTypeSprite.MakePixelPerfect();
			
	        priceLabel.AssumeNaturalSize();
			float width_0 = priceLabel.width;
			var local_pos_0 = objPriceType.transform.localPosition;
			float width_1 = objPriceType.GetComponent<UISprite>().width;
			var local_pos_1 = priceLabel.transform.localPosition;
			float center_x_1 = width_1 / 2.0f;
			priceLabel.transform.localPosition = new Vector3(center_x_1, local_pos_1.y, local_pos_1.z);
			objPriceType.transform.localPosition = new Vector3(- (width_0/2.0f + width_1/2.0f + 4) + center_x_1, 
					local_pos_0.y, local_pos_0.z);
		}
	}
}
