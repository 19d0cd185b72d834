/*
 * Standalone response, not derived from StoC_Base, with error_code, emsg and a guest_sns_id
 * string.
 */
using UnityEngine;

public class StoC_GetGuestAccount {
	public int error_code;
	public bool emsg;
	public string guest_sns_id;
}
