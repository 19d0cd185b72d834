/*
 * Request extending CtoS_Base with an integer item_code and a long order_id.
 */
using UnityEngine;

public class CtoS_StoreDiamondBuyFail : CtoS_Base {
	public int item_code;
	public long order_id;

	public CtoS_StoreDiamondBuyFail () {}
}
