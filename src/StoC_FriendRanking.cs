/*
 * Response extending StoC_Base with an integer this_weekno and a UserListData string array.
 */
using UnityEngine;

public class StoC_FriendRanking : StoC_Base {
	public int this_weekno;
	public string[] UserListData;
}
