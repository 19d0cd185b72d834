/*
 * Response extending StoC_Base with a single BuySongListData string array.
 */
using UnityEngine;

public class StoC_BuySongList : StoC_Base {
	public string[] BuySongListData;
}
