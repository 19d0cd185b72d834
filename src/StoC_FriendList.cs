/*
 * Response extending StoC_Base with friends_slot_count and a UserListData string array.
 */
using UnityEngine;

public class StoC_FriendList : StoC_Base {
	public int friends_slot_count;
	public string[] UserListData;
}
