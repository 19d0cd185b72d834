/*
 * Response extending StoC_Base with an enter_key, notesymbols and their timestamp, point, diamond,
 * medal and exp totals, utc_date, card data, and four integer gauge fields.
 */
using UnityEngine;

public class StoC_GameStart : StoC_Base {
	public string enter_key;
	public int notesymbols;
	public long notesymbols_utc;
	public int point;
	public int diamond;
	public int medal;
	public long exp;
	public long utc_date;
	public string CardData;
	public int CardDataExp;
	public int HpKeeper;
	public int GuardGage;
	public int ComboGuard;
	public int FeverGage;
}
