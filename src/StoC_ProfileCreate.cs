/*
 * Standalone response, not derived from StoC_Base, with error_code, emsg, user_uid and dbno.
 */
using UnityEngine;

public class StoC_ProfileCreate {
	public int error_code;
	public bool emsg;
	public long user_uid;
	public int dbno;
}
