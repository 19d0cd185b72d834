/*
 * Request extending CtoS_Base with the integers item_code and store_type.
 */
using UnityEngine;

public class CtoS_StoreDiamondBuy : CtoS_Base {
	public int item_code;
	public int store_type;

	public CtoS_StoreDiamondBuy () {}
}
