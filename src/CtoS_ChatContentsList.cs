/*
 * Request extending CtoS_Base with a long sender_user_uid naming the other user.
 */
using UnityEngine;

public class CtoS_ChatContentsList : CtoS_Base {
	public long sender_user_uid;

	public CtoS_ChatContentsList () {}
}
