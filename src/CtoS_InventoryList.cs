/*
 * Request extending CtoS_Base with a single integer cate category field.
 */
using UnityEngine;

public class CtoS_InventoryList : CtoS_Base {
	public int cate;

	public CtoS_InventoryList () {}
}
