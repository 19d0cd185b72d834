/*
 * Response extending StoC_Base with a single integer diamond total.
 */
using UnityEngine;

public class StoC_SongBuy : StoC_Base {
	public int diamond;
}
