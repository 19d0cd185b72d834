/*
 * Response extending StoC_Base with user and waiting club ids, totalcount and a ClubListData
 * array.
 */
using UnityEngine;

public class StoC_ClubList : StoC_Base {
	public long user_club_id;
	public long waiting_club_id;
	public long totalcount;
	public string[] ClubListData;
}
