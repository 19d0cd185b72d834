/*
 * Response extending StoC_Base with item_code, point, diamond, notesymbols, and two long
 * timestamps.
 */
using UnityEngine;

public class StoC_StoreNotesymbolsBuy : StoC_Base {
	public int item_code;
	public int point;
	public int diamond;
	public int notesymbols;
	public long notesymbols_utc;
	public long utc_date;
}
