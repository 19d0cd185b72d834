/*
 * Response extending StoC_Base with a single integer item_code field.
 */
using UnityEngine;

public class StoC_StoreDiamondBuyFail : StoC_Base {
	public int item_code;
}
