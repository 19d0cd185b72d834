/*
 * Response extending StoC_Base with two string arrays: myRankDataInfo and UserListData.
 */
using UnityEngine;

public class StoC_AllGameScoreRanking : StoC_Base {
	public string[] myRankDataInfo;
	public string[] UserListData;
}
