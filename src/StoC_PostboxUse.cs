/*
 * Response extending StoC_Base with post kind, type and count, the resulting totals, and
 * song_voucher_utc.
 */
using UnityEngine;

public class StoC_PostboxUse : StoC_Base {
	public int post_kind;
	public int post_type;
	public int post_cnt;
	public int diamond;
	public int point;
	public int notesymbols;
	public long song_voucher_utc;
}
