/*
 * Request extending CtoS_Base with item_code, a long order_id and a receipt_data string.
 */
using UnityEngine;

public class CtoS_StoreDiamondSupply : CtoS_Base {
	public int item_code;
	public long order_id;
	public string receipt_data;
	
	public CtoS_StoreDiamondSupply () {}
}
