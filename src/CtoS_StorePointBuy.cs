/*
 * Request extending CtoS_Base with a single integer item_code field.
 */
using UnityEngine;

public class CtoS_StorePointBuy : CtoS_Base {
	public int item_code;
	
	public CtoS_StorePointBuy () {}
}
