/*
 * Response extending StoC_Base with item_code, the point and diamond totals, status and cash_exp.
 */
using UnityEngine;

public class StoC_StoreDiamondBuyCheck : StoC_Base {
	public int item_code;
	public int point;
	public int diamond;
	public int status;
	public int cash_exp;
}
