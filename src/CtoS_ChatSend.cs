/*
 * Request extending CtoS_Base with a long receiver_user_uid and a chatmessage text string.
 */
using UnityEngine;

public class CtoS_ChatSend : CtoS_Base {
	public long receiver_user_uid;
	public string chatmessage;

	public CtoS_ChatSend () {}
}
