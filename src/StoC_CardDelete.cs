/*
 * Response extending StoC_Base with a long card_idx and an integer point total.
 */
using UnityEngine;

public class StoC_CardDelete : StoC_Base {
	public long card_idx;
	public int point;
}
