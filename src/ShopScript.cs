/*
 * Builds and switches seven shop category pages and runs the purchase flow. Each page is a scroll
 * view with a grid of ShopItemObject cells filled from GAME_DATA.listShopItemList[category].
 * ShowItemList requests the category's items from the network and shows only that page. When items
 * are already cached, it builds the grid on first use, and later reuses and resizes it.
 * ClickShopItem stores the item code, and the confirmation callback checks the balance against
 * dicShopItemList before sending the buy request that matches curCategory. Awake caches each
 * category's scroll view and grid transforms, which every other method relies on.
 */
using UnityEngine;

using System.Linq;
using System;
using System.Text;

public class ShopScript : MonoBehaviour
{
	public static ShopScript instance = null;
    private void Awake()
    {
        if(instance == null) instance = this;

        curCategory = -1;
        // All seven entries load the same prefab.
        for(int i = 0; i < 7; i++) objShopObject[i] = Resources.Load("prefabs/ShopItemObject") as GameObject;
        // Each category object needs a child "Scroll View" with a child "Grid". If either is
        // missing, FindChild returns null and the next access throws.
        for(int i = 0; i < 7; i++)
        {
            tfScrollView[i] = objCategory[i].transform.FindChild("Scroll View");
            tfGrid[i] = tfScrollView[i].FindChild("Grid");
        }
    }
	
	private GameObject[] objShopObject = new GameObject[7];
	public GameObject[] objCategory = new GameObject[7];
    private Transform[] tfScrollView = new Transform[7];
    private Transform[] tfGrid = new Transform[7];
	
	/// <summary>
	/// -1 until ShowItemList first runs. It selects both the shown page and the buy request sent.
	/// </summary>
	private int curCategory;
	/// <summary>
	/// Set by ClickShopItem from the cell name and read by the purchase callbacks.
	/// </summary>
	private int buyItemCode;
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	#region UTIL ##############################################
	public int GetCurCategory()
	{
		return curCategory;
	}
	
	/// <summary>
	/// Creates one cell per cached item, names it by its item code, and passes the item's fields to
	/// SetObject.
	/// </summary>
	void CreateShopObject(int category)
	{
		GameObject go;
		int size = Raldavik.GAME_DATA.listShopItemList[category].Count;
		for(int i = 0; i < size; i++)
		{
			go = Instantiate(objShopObject[category]) as GameObject;
			go.layer = tfGrid[category].gameObject.layer;
			go.name = Raldavik.GAME_DATA.listShopItemList[category][i].item_code.ToString();
            
            int display_count = 0, voucher_type = 0;
            // The three card voucher codes get the owned low, mid or high voucher count with
            // voucher type 1, 2 or 3. Every other item passes 0 and 0.
            if(go.name == "301001") { display_count = Raldavik.GAME_DATA.card_voucher_low; voucher_type = 1; }
            else if(go.name == "302001") { display_count = Raldavik.GAME_DATA.card_voucher_mid; voucher_type = 2; }
            else if(go.name == "303001") { display_count = Raldavik.GAME_DATA.card_voucher_high; voucher_type = 3; }
            
			go.GetComponent<ShopItemObjectScript>().SetObject(Raldavik.GAME_DATA.listShopItemList[category][i].item_name,
			                                                  Raldavik.GAME_DATA.listShopItemList[category][i].display_item_count,
			                                                  Raldavik.GAME_DATA.listShopItemList[category][i].item_count,
			                                                  Raldavik.GAME_DATA.listShopItemList[category][i].item_price,
			                                                  Raldavik.GAME_DATA.listShopItemList[category][i].money_type,
			                                                  display_count, voucher_type,
			                                                  Raldavik.GAME_DATA.listShopItemList[category][i].image, 
			                                                  Raldavik.GAME_DATA.listShopItemList[category][i].icon_type, 
			                                                  Raldavik.GAME_DATA.listShopItemList[category][i].description, this);
			// AddChild parents the cell to the grid, and position and scale are reset afterwards
			// so the grid can place it.
			tfGrid[category].GetComponent<UIGrid>().AddChild(go.transform);
			go.transform.localPosition = new Vector3(0, 0, 0);
			go.transform.localScale = new Vector3(1, 1, 1);
		}
        // Reposition lays the cells out, then the scroll view returns to the top.
        tfGrid[category].GetComponent<UIGrid>().Reposition();
        tfScrollView[category].GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// A grid that already has children means this category was built before.
	/// </summary>
	bool IsUpdate(int category)
	{
		return tfGrid[category].childCount > 0 ? true : false;
	}

	/// <summary>
	/// Reuses the existing cells. It adds cells when the list grew and destroys cells from the
	/// front when it shrank, then rewrites every cell from the list in order. Example: 5 cells and
	/// 3 items give Diff -2, so the first two cells are destroyed and the remaining three are
	/// refilled.
	/// </summary>
	void UpdateShopObject(int category)
	{
		int Diff = Raldavik.GAME_DATA.listShopItemList[category].Count - tfGrid[category].childCount;
		if(Diff > 0)
		{
			for(int i = 0; i < Diff; i++)
			{
				GameObject go = Instantiate(objShopObject[category]) as GameObject;
				if(go == null) return;
				tfGrid[category].GetComponent<UIGrid>().AddChild(go.transform);
				go.transform.localPosition = new Vector3(0, 0, 0);
				go.transform.localScale = new Vector3(1, 1, 1);
			}
		}
		else if(Diff < 0)
		{
			for(int i = 0; i < -Diff; i++)
			{
				// DestroyImmediate removes the child at once, so GetChild(0) and the indexes used
				// below see the new count. Destroy would wait until the end of the frame.
				DestroyImmediate(tfGrid[category].GetChild(0).gameObject);
			}
		}
		
		int size = Raldavik.GAME_DATA.listShopItemList[category].Count;
		for(int i = 0; i < size; i++)
		{
			GameObject obj = tfGrid[category].GetChild(i).gameObject;
			obj.gameObject.layer = tfGrid[category].gameObject.layer;
			obj.name = Raldavik.GAME_DATA.listShopItemList[category][i].item_code.ToString();

            int display_count = 0, voucher_type = 0;
            // Same voucher mapping as in CreateShopObject.
            if(obj.name == "301001") { display_count = Raldavik.GAME_DATA.card_voucher_low; voucher_type = 1; }
            else if(obj.name == "302001") { display_count = Raldavik.GAME_DATA.card_voucher_mid; voucher_type = 2; }
            else if(obj.name == "303001") { display_count = Raldavik.GAME_DATA.card_voucher_high; voucher_type = 3; }
            
			obj.GetComponent<ShopItemObjectScript>().SetObject(Raldavik.GAME_DATA.listShopItemList[category][i].item_name, 
			                                                   Raldavik.GAME_DATA.listShopItemList[category][i].display_item_count,
			                                                   Raldavik.GAME_DATA.listShopItemList[category][i].item_count,
			                                                   Raldavik.GAME_DATA.listShopItemList[category][i].item_price,
			                                                   Raldavik.GAME_DATA.listShopItemList[category][i].money_type,
			                                                   display_count, voucher_type,
			                                                   Raldavik.GAME_DATA.listShopItemList[category][i].image, 
			                                                   Raldavik.GAME_DATA.listShopItemList[category][i].icon_type, 
			                                                   Raldavik.GAME_DATA.listShopItemList[category][i].description, this);
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.transform.localScale = new Vector3(1, 1, 1);
		}
        tfGrid[category].GetComponent<UIGrid>().Reposition();
        tfScrollView[category].GetComponent<UIScrollView>().ResetPosition();
	}
	
	void Clear()
	{
		for(int i = 0; i < 7; i++) NGUITools.SetActive(objCategory[i], false);
	}
	#endregion
	
	#region CLICK #############################################
	public void MoveCategory(int category)
	{
        // Opening the card category also requests inventory list 2.
        if(category == (int)ShopUIManager.PageID.SHOP_CARD) NetworkManager.instance.GetInventoryList(2);
        SubMenuScript.instance.SelectSubmenuTab(category);
		ShowItemList(category);
	}
    
	public void ShowItemList(int category)
    {
        Debug.Log(string.Format("ShowItemList : cur{0} / call{1}", curCategory, category));
        bool Check = false;
        // Check is true when the category has no cached items. It is passed to GetStoreItemList
        // along with the category.
        if(Raldavik.GAME_DATA.listShopItemList[category] == null) Check = true;
        else if(Raldavik.GAME_DATA.listShopItemList[category].Count <= 0) Check = true;
        NetworkManager.instance.GetStoreItemList(category, Check);
		
		curCategory = category;
		for(int i = 0; i < 7; i++)
		{
			if(i != category)
			{
				NGUITools.SetActive(objCategory[i], false);
			}
			else
			{
				NGUITools.SetActive(objCategory[i], true);
				// The grid is built or updated only when items are already cached. Otherwise the
				// grid is left as it is.
				if(Raldavik.GAME_DATA.listShopItemList[i] != null && Raldavik.GAME_DATA.listShopItemList[i].Count > 0)
				{
					SetItemList(category);
				}
                
                if(tfScrollView[i] != null)
                {
                    tfScrollView[i].GetComponent<UIScrollView>().ResetPosition();
                }
			}
		}
	}

	public void SetItemList(int category)
    {
		if(!IsUpdate(category)) 
		{
            Debug.Log(string.Format("create item list : {0}", category));
			CreateShopObject(category);
		}
		else
		{
            Debug.Log(string.Format("update item list : {0}", category));
            UpdateShopObject(category);
            
		}
	}
    
    /// <summary>
    /// Confirmation callback for a purchase, where 0 means OK. Outside the diamond category, the
    /// item's price is checked against the diamond or point balance according to its money type. A
    /// shortfall opens a popup that can jump to the diamond or point category. Otherwise the buy
    /// request for curCategory is sent.
    /// </summary>
    public void CallbackShopItem(int result)
    {
        if(result == 0)
        {
            if(curCategory != (int)ShopUIManager.PageID.SHOP_DIAMOND)
            {
                // dicShopItemList is indexed by category and then by item code, so it must hold
                // buyItemCode for the current category.
                int money = Raldavik.GAME_DATA.dicShopItemList[curCategory][buyItemCode].money_type;
                int price = Raldavik.GAME_DATA.dicShopItemList[curCategory][buyItemCode].item_price;
                bool isDiamond = false, isPoint = false;
                switch(money)
                {
                case (int)ShopUIManager.MoneyTypeID.DIAMOND:
                    if(price > Raldavik.GAME_DATA.diamond) isDiamond = true;
                    // A card code is never blocked by price while its matching voucher count is
                    // positive. Example: code 301001 with card_voucher_low 1 proceeds even with 0
                    // diamonds.
                    if(buyItemCode == 301001 && Raldavik.GAME_DATA.card_voucher_low > 0) isDiamond = false;
                    else if(buyItemCode == 302001 && Raldavik.GAME_DATA.card_voucher_mid > 0) isDiamond = false;
                    else if(buyItemCode == 303001 && Raldavik.GAME_DATA.card_voucher_high > 0) isDiamond = false;
                    break;
                case (int)ShopUIManager.MoneyTypeID.POINT:
                    if(price > Raldavik.GAME_DATA.point) isPoint = true;
                    if(buyItemCode == 301001 && Raldavik.GAME_DATA.card_voucher_low > 0) isPoint = false;
                    else if(buyItemCode == 302001 && Raldavik.GAME_DATA.card_voucher_mid > 0) isPoint = false;
                    else if(buyItemCode == 303001 && Raldavik.GAME_DATA.card_voucher_high > 0) isPoint = false;
                    break;
                default: break;
                }

                if(isDiamond)
                {
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[25], PopupManager.PopupType.OK_CANCEL, OnMoveDiamond);
                    return;
                }
                else if(isPoint)
                {
                    PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[26], PopupManager.PopupType.OK_CANCEL, OnMovePoint);
                    return;
                }
            }

            // A category outside these five sends no request.
            switch(curCategory)
            {
            case (int)ShopUIManager.PageID.SHOP_DIAMOND:
                NetworkManager.instance.GetStoreDiamondBuy(buyItemCode);
                break;
            case (int)ShopUIManager.PageID.SHOP_POINT:
                NetworkManager.instance.GetStorePointBuy(buyItemCode);
                break;
            case (int)ShopUIManager.PageID.SHOP_CARD:
                NetworkManager.instance.GetStoreCardBuy(buyItemCode);
                break;
            case (int)ShopUIManager.PageID.SHOP_NOTE:
                NetworkManager.instance.GetStoreNoteBuy(buyItemCode);
                break;
            case (int)ShopUIManager.PageID.SHOP_VOUCHER:
                NetworkManager.instance.GetStoreVoucherBuy(buyItemCode);
                break;
            default: break;
            }
        }
    }

	/// <summary>
	/// Sends the diamond buy for the last clicked item directly, without the balance check.
	/// </summary>
	public void AppStoreOK()
	{
		NetworkManager.instance.GetStoreDiamondBuy(buyItemCode);
	}
	
	/// <summary>
	/// OK switches to the diamond category through MoveCategory, which also selects the submenu tab
	/// and reloads the list.
	/// </summary>
	public void OnMoveDiamond(int res)
	{
		if(res == 0)
		{
			MoveCategory((int)ShopUIManager.PageID.SHOP_DIAMOND);
		}
	}
	
	public void OnMovePoint(int res)
	{
		if(res == 0)
		{
            MoveCategory((int)ShopUIManager.PageID.SHOP_POINT);
		}
	}

    public void ClickShopItem(GameObject obj)
    {
        StringBuilder msg = new StringBuilder();
        // The popup text uses the cell's displayed ItemName label.
        string itemName = obj.transform.FindChild("ItemName").GetComponent<UILabel>().text;
        msg.AppendFormat(Raldavik.GAME_DATA.dicIngameMessage[9], itemName);
        // The cell's name was set to its item code when it was filled, which is what lets
        // int.Parse read the code back.
        buyItemCode = int.Parse(obj.name);
        SoundManager.instance.PlaySound((int)SoundManager.SoundID.POPUP_BUY);
        PopupManager.instance.OpenPopup(msg.ToString(), PopupManager.PopupType.OK_CANCEL, CallbackShopItem);
    }
    
    public void ClickShopItemTease(GameObject obj)
    {
    }
    
    public void ClickShopItemGift(GameObject obj)
    {
    }
    #endregion
}
