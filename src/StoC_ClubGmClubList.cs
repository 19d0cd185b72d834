/*
 * Response extending StoC_Base with a long user_club_id and a ClubListData string array.
 */
using UnityEngine;

public class StoC_ClubGmClubList : StoC_Base {
	public long user_club_id;
	public string[] ClubListData;
}
