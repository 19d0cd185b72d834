/*
 * Response extending StoC_Base with the integer totals point and diamond.
 */
using UnityEngine;

public class StoC_ClubRejoinItemBuy : StoC_Base {
	public int point;
	public int diamond;
}
