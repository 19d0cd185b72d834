/*
 * Response extending StoC_Base with a single UserListData string array.
 */
using UnityEngine;

public class StoC_FriendNearbyEqualGender : StoC_Base {
	public string[] UserListData;
}
