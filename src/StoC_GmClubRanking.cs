/*
 * Response extending StoC_Base with a single ClubListData string array.
 */
using UnityEngine;

public class StoC_GmClubRanking : StoC_Base {
	public string[] ClubListData;
}
