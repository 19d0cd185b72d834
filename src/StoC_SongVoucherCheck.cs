/*
 * Response extending StoC_Base with a single long song_voucher_utc timestamp.
 */
using UnityEngine;

public class StoC_SongVoucherCheck : StoC_Base {
	public long song_voucher_utc;
}
