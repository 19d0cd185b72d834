/*
 * Request extending CtoS_Base with the long friend_user_uid of the target user.
 */
using UnityEngine;

public class CtoS_FriendDelete : CtoS_Base {
	public long friend_user_uid;

	public CtoS_FriendDelete () {}
}
