/*
 * Fills one shop item cell's NGUI widgets from the values passed in. It sets the name and count
 * labels, an optional description, a corner badge chosen by flag and the item icon. It then shows
 * either a voucher cost or a price, and rebinds the buy button. The two shorter SetObject
 * overloads forward to the full one with namecount 1, count 1 and an empty description, so all
 * display logic runs through that one method. SetPrice and SetVoucher share the same layout
 * arithmetic, which places the currency sprite just left of the number label.
 */
using UnityEngine;

public class ShopItemObjectScript : MonoBehaviour
{
	public GameObject objName;
	public GameObject objCount;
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
	/// With count fixed at 1 the count label is cleared and the name shows alone, and the empty
	/// description hides the description object.
	/// </summary>
	public void SetObject(string name, int price, int price_type, int voucher, int voucher_type, string icon_name, int flag, MonoBehaviour callbackTarget)
	{
		SetObject(name, 1, 1, price, price_type, voucher, voucher_type, icon_name, flag, string.Empty, callbackTarget);
	}

	public void SetObject(string name, int namecount, int count, int price, int price_type, int voucher, int voucher_type, string icon_name, int flag, MonoBehaviour callbackTarget)
	{
		SetObject(name, namecount, count, price, price_type, voucher, voucher_type, icon_name, flag, string.Empty, callbackTarget);
	}
	
	/// <summary>
	/// The count label and the name suffix appear only when count &gt; 1; for example name "Gem",
	/// namecount 10, count 3 gives "Gem 10" and "X3", while count 1 gives just "Gem" and an empty
	/// count label.
	/// </summary>
	public void SetObject(string name, int namecount, int count, int price, int price_type, int voucher, int voucher_type, string icon_name, int flag, string desc, MonoBehaviour callbackTarget)
	{
		if (count > 1) {
			objName.GetComponent<UILabel>().text = string.Format("{0} {1}", name, namecount);
			
			objCount.GetComponent<UILabel>().text = string.Format("X{0}", count);
		}
		else {
			objName.GetComponent<UILabel>().text = name;
			
			objCount.GetComponent<UILabel>().text = string.Empty;
		}
		
		// A null or empty desc hides the description object, so a cell reused for another item
		// does not keep showing an earlier description.
		if (!string.IsNullOrEmpty(desc)) {
			NGUITools.SetActive(objDescription, true);
			
			objDescription.GetComponent<UILabel>().text = desc;
		}
		else {
			NGUITools.SetActive(objDescription, false);
		}
	 
		// Flag values 1 to 5 pick the new, sale, event, hot or best badge, and any other value,
		// including 0, hides the badge; MakePixelPerfect resizes the sprite to its atlas size
		// after each change.
		if (flag == 1) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "new";
			
			objFlag.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (flag == 2) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "sale";
			
			objFlag.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (flag == 3) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "event";
			
			objFlag.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (flag == 4) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "hot";
			
			objFlag.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (flag == 5) {
			NGUITools.SetActive(objFlag, true);
			
			objFlag.GetComponent<UISprite>().spriteName = "best";
			
			objFlag.GetComponent<UISprite>().MakePixelPerfect();
		}
		else {
			NGUITools.SetActive(objFlag, false);
		}
		
		var icon = objIcon.GetComponent<UISprite>();
		icon.spriteName = icon_name;
		icon.MakePixelPerfect();
		
		// A positive voucher takes priority, and price and price_type are then ignored entirely.
		if (voucher > 0)
		{
			SetVoucher(voucher, voucher_type);
		}
		else
		{
			SetPrice(price, price_type);
		}
		
		// The click list is cleared before adding, so calling SetObject again on the same cell
		// replaces the callback instead of stacking a second one. The target must have a method
		// named ClickShopItem taking one parameter, because parameters[0] is filled with this
		// cell's GameObject.
		var delegateClickShopItem = new EventDelegate();
		delegateClickShopItem.Set(callbackTarget, "ClickShopItem");
		delegateClickShopItem.parameters[0].obj = gameObject;
		btnBuy.onClick.Clear();
		btnBuy.onClick.Add(delegateClickShopItem);
	}
	
	/// <summary>
	/// Cash hides the currency sprite, shows the amount with the yuan suffix and puts the label
	/// back at a fixed position, undoing any shift from an earlier diamond or point call. Any other
	/// price_type value leaves the label and sprite as they were.
	/// </summary>
	void SetPrice(int price, int price_type)
	{
		// 1=cash, 2=gold, 3=point
		if (price_type == (int)ShopUIManager.MoneyTypeID.CASH) {
			NGUITools.SetActive(objPriceType, false);
			
			objPrice.GetComponent<UILabel>().text = string.Format("{0} 元", price);
			
			objPrice.transform.localPosition = new Vector3(0, -288, 0);
		}
		else if (price_type == (int)ShopUIManager.MoneyTypeID.DIAMOND) {
			NGUITools.SetActive(objPriceType, true);
			
			var priceLabel = objPrice.GetComponent<UILabel>();
			priceLabel.text = price.ToString();
			
			var priceTypeSprite = objPriceType.GetComponent<UISprite>();
			priceTypeSprite.spriteName = "price_diamond";
			priceTypeSprite.MakePixelPerfect();
			
	        // The label is sized to its text before measuring. For a label 40 wide and a sprite 30
	        // wide, center_x_1 is 15, the label moves to x 15 and the sprite to -(20 + 15 + 4) +
	        // 15 = -24. With centred pivots that leaves a 4-unit gap between them, and longer
	        // numbers push only the sprite further left.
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
	
	/// <summary>
	/// Same layout as the diamond and point prices, with the sprite chosen by voucher_type 1 to 3.
	/// </summary>
	void SetVoucher(int voucher, int voucher_type)
	{
		// voucher_type 1 2 3 => low medium high
		string voucherSprite = string.Empty;
		if (voucher_type == 1) voucherSprite = "spirit_voucher_low";
		else if (voucher_type == 2) voucherSprite = "spirit_voucher_medium";
		else if (voucher_type == 3) voucherSprite = "spirit_voucher_high";
		
		NGUITools.SetActive(objPriceType, true);
		
		var voucherLabel = objPrice.GetComponent<UILabel>();
		voucherLabel.text = string.Format("{0}", voucher);
		
		var priceTypeSprite = objPriceType.GetComponent<UISprite>();
		priceTypeSprite.spriteName = voucherSprite;
		priceTypeSprite.MakePixelPerfect();
		
        voucherLabel.AssumeNaturalSize();
		float width_0 = voucherLabel.width;
		var local_pos_0 = objPriceType.transform.localPosition;
		float width_1 = objPriceType.GetComponent<UISprite>().width;
		var local_pos_1 = voucherLabel.transform.localPosition;
		float center_x_1 = width_1 / 2.0f;
		voucherLabel.transform.localPosition = new Vector3(center_x_1, local_pos_1.y, local_pos_1.z);
		objPriceType.transform.localPosition = new Vector3(- (width_0/2.0f + width_1/2.0f + 4) + center_x_1, 
				local_pos_0.y, local_pos_0.z);
	}
}
