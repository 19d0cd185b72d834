/*
 * Response extending StoC_Base with an integer item_code and a long order_id.
 */
using UnityEngine;

public class StoC_StoreDiamondBuy : StoC_Base {
	public int item_code;
	public long order_id;
}
