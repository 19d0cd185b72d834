/*
 * Response extending StoC_Base with a single ItemListData string array.
 */
using UnityEngine;

public class StoC_InventoryList : StoC_Base {
	public string[] ItemListData;
}
