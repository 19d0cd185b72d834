/*
 * Request extending CtoS_Base with the long recv_user_uid of the receiving user.
 */
using UnityEngine;

public class CtoS_ProfileHeartSend : CtoS_Base {
	public long recv_user_uid;

	public CtoS_ProfileHeartSend () {}
}
