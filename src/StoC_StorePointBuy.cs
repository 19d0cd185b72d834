/*
 * Response extending StoC_Base with item_code and the integer point and diamond totals.
 */
using UnityEngine;

public class StoC_StorePointBuy : StoC_Base {
	public int item_code;
	public int point;
	public int diamond;
}
