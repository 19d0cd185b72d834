/*
 * Response extending StoC_Base with item_code, point, diamond and a song_voucher_utc timestamp.
 */
using UnityEngine;

public class StoC_StoreVoucherBuy : StoC_Base {
	public int item_code;
	public int point;
	public int diamond;
	public long song_voucher_utc;
}
