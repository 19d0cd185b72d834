/*
 * Standalone response, not derived from StoC_Base, holding only error_code and a boolean emsg.
 */
using UnityEngine;

public class StoC_AuthConvertGuestID {
	public int error_code;
	public bool emsg;
}
