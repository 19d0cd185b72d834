/*
 * Common request fields, inherited by most CtoS_ classes: cmd, ids, session and seq.
 */
using UnityEngine;

public class CtoS_Base {
	public string cmd;
	public string sns_id;
	public long user_uid;
	public string session_id;
	public int seq;
	
	
	public CtoS_Base() {}
}
