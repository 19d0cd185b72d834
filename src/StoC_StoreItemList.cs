/*
 * Response extending StoC_Base with an integer item_cate and an ItemListData string array.
 */
using UnityEngine;

public class StoC_StoreItemList : StoC_Base {
	public int item_cate;
	public string[] ItemListData;
}
