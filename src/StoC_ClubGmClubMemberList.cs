/*
 * Response extending StoC_Base with a long totalcount and a UserListData string array.
 */
using UnityEngine;

public class StoC_ClubGmClubMemberList : StoC_Base {
	public long totalcount;
	public string[] UserListData;
}
