/*
 * Request extending CtoS_Base with the integers item_cate, store_type and iap_display.
 */
using UnityEngine;

public class CtoS_StoreItemList : CtoS_Base {
	public int item_cate;
	public int store_type;
	public int iap_display;

	public CtoS_StoreItemList () {}
}
