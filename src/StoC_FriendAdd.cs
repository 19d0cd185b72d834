/*
 * Response extending StoC_Base with a single friend_list string field.
 */
using UnityEngine;

public class StoC_FriendAdd : StoC_Base {
	public string friend_list;
}
