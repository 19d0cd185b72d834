/*
 * Common response fields, inherited by most StoC_ classes: error_code, emsg, ids and seq.
 */
using UnityEngine;

public class StoC_Base {
	public int error_code;
	public bool emsg;
	public long user_uid;
	public string session_id;
	public int seq;
}
