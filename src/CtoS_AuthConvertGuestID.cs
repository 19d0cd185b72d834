/*
 * Standalone request, not derived from CtoS_Base: cmd plus three SNS id strings.
 */
using UnityEngine;

public class CtoS_AuthConvertGuestID {
	public string cmd;
	public string guest_sns_id;
	public string guest_sns_type;
	public string sns_id;
	
	public CtoS_AuthConvertGuestID () {}
}
