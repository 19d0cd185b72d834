/*
 * Response extending StoC_Base with a single RankListData string array.
 */
using UnityEngine;

public class StoC_MyPlayRank : StoC_Base {
	public string[] RankListData;
}
